/*
 * One item shared with the signed-in user, and who shared it.
 */
namespace Cabinet.Portable.Models.Share
{
    public class CabinetShareModel
    {
        public int CabinetID { get; set; }
        public int DocumentID { get; set; }
        public string Title { get; set; }
        public string SharedBy { get; set; }
    }
}
