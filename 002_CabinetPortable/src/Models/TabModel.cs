/*
 * One tab of a cabinet, as clsTab lists them.
 */
namespace Cabinet.Portable.Models
{
    public class TabModel
    {
        public int TabID { get; set; }
        public int CabinetID { get; set; }
        public string Name { get; set; }
        public int TabOrder { get; set; }
    }
}
