/*
 * Holds one pick-list entry for a process column. ToString returns ColumnText, so a list showing
 * these entries displays that text.
 */
namespace Cabinet.Portable.Models.Process
{
    public class ProcessPickListModel
    {
        public int ProcessTypeID { get; set; }
        public int ColumnID { get; set; }
        public string ColumnText { get; set; }
        public string ValueText { get; set; }
        public int OrderID { get; set; }
        public int ProcessTemplateID { get; set; }

        public override string ToString()
        {
            return this.ColumnText;
        }

    }
}
