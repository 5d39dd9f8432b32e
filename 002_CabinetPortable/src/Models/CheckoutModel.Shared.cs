/*
 * Describes one checkout: the cabinet, folder and document IDs taken out, the user, host and path,
 * and names resolved for display such as cabinet, user, manager and tab. IsFolderCheckOut marks a
 * whole-folder checkout rather than a single document.
 */
namespace Cabinet.Portable.Models {
    public class CheckoutModel {
        public int ID { get; set; }
        public int CabinetID { get; set; }
        public int FolderID { get; set; }
        public int DocumentID { get; set; }
        /// <summary>
        /// DateCheckOut is text, so sorting or comparing checkout dates needs parsing first.
        /// </summary>
        public string DateCheckOut { get; set; }
        public int UserID { get; set; }
        public string CheckOutPath { get; set; }
        public string Remarks { get; set; }
        public string HostName { get; set; }
        public bool IsFolderCheckOut { get; set; }
        public int WorkflowStatus { get; set; }
        public string Title { get; set; }
        public string CabinetName { get; set; }
        public string UserName { get; set; }
        public int FileSize { get; set; }
        public string FileSizeFormatted { get; set; }
        public int ManagerID { get; set; }
        public string ManagerName { get; set; }
        public string RepositoryName { get; set; }
        public string DefaultFolderName { get; set; }
        public int ExtensionID { get; set; }
        public string ExtensionName { get; set; }
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int BookmarkID { get; set; }


    }
}
