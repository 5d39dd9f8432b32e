namespace Cabinet.Portable.Models.Process
{
    public class ProcessTemplate
    {
        public int ID { get; set; }
        public int ProcessTypeID { get; set; }
        public string Name { get; set; }
        public int TabID { get; set; }
        public int RuleID { get; set; }
    }
}
