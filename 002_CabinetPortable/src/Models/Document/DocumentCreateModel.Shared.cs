/*
 * Fields for creating a document: target cabinet and folder, title, keywords as a single string,
 * and IDs for related settings, which are zero when not set.
 */
namespace Cabinet.Portable.Models.Document
{
    public class DocumentCreateModel {
        public int CabinetID { get; set; }
        public int FolderID { get; set; }
        public string Title { get; set; }
        public string Keywords { get; set; }
        public int ManagerID { get; set; }

        public int ExtensionID { get; set; }

        public int TabID { get; set; }

        public int SecurityID { get; set; }
        public int ParentID { get; set; }
        public int TemplateID { get; set; }
        public int RetentionID { get; set; }


    }
}
