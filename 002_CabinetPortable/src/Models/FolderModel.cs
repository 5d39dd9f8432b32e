/*
 * One folder of a cabinet, as the folder lookups and the folder events hand it on.
 */
namespace Cabinet.Portable.Models
{
    public class FolderModel
    {
        public int FolderID { get; set; }
        public int CabinetID { get; set; }
        public string DefaultFolderName { get; set; }
    }
}
