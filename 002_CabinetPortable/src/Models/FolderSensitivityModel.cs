/*
 * One security class that a folder may carry.
 */
namespace Cabinet.Portable.Models
{
    public class FolderSensitivityModel
    {
        public int SecurityID { get; set; }
        public string SecurityName { get; set; }
    }
}
