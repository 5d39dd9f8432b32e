/*
 * One index field defined on a cabinet.
 */
namespace Cabinet.Portable.Models
{
    public class IndiciesModel
    {
        public int IndexID { get; set; }
        public int CabinetID { get; set; }
        public string Name { get; set; }
    }
}
