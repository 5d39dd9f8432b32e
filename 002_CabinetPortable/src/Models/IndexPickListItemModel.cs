/*
 * One value of an index's pick list.
 */
namespace Cabinet.Portable.Models
{
    public class IndexPickListItemModel
    {
        public int IndexID { get; set; }
        public string Value { get; set; }
    }
}
