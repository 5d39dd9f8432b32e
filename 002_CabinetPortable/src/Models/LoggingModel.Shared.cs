/*
 * Log entry with two info strings, two detail strings and an AppID.
 */
namespace Cabinet.Portable.Models
{
    public class LoggingModel
    {
        public string Info1 { get; set; }
        public string Info2 { get; set; }

        public string Details1 { get; set; }

        public string Details2 { get; set; }

        public string AppID { get; set; }
    }
}
