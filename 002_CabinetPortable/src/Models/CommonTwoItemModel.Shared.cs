/*
 * Generic holder pairing one name with two string values.
 */
namespace Cabinet.Portable.Models {
    public class CommonTwoItemModel {
        public string DataName { get; set; }
        public string DataValue1 { get; set; }
        public string DataValue2 { get; set; }
    }
}
