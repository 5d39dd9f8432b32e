/*
 * Wraps a connection target; ToString returns it for display in lists.
 */
namespace Cabinet.Portable.Models {
    public class DatabaseModel {
        public string ConnectTo { get; set; }

        public override string ToString() {
            return ConnectTo;
        }
    }
}
