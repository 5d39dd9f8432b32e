/*
 * Carries a manager's name and ID together with one extension's name and ID.
 */
namespace Cabinet.Portable.Models.Manager
{
    public class ManagerExtensionInfoModel
    {
        public string ManagerName { get; set; }
        public int ManagerID { get; set; }
        public string ExtensionName { get; set; }
        public int ExtensionID { get; set; }
    }
}
