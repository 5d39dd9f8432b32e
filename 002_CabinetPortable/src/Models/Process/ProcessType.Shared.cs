using System;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessType {
        public int ID { get; set; }
        public string Name { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime ModifyDateTime { get; set; }
    }
}
