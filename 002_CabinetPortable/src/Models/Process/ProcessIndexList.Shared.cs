/*
 * Defines one process column: its ID, text and OrderID within a process type and template.
 */
namespace Cabinet.Portable.Models.Process
{
    public class ProcessIndexList {
        public int ProcessTypeID { get; set; }
        public int ColumnID { get; set; }
        public string ColumnText { get; set; }
        public int OrderID { get; set; }
        public int ProcessTemplateID { get; set; }
    }
}
