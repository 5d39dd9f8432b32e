/*
 * Flat row for one document in a listing: identity, names resolved for manager, extension, tab,
 * template, security, retention and status, plus lock, delete and audit fields. IDs are ints and
 * dates are strings, and each row also carries row_number, TotalDocumentCount and DocumentCount
 * values beside the document data.
 */
using Cabinet.Portable;

namespace Cabinet.Portable.Models.Document
{
    public class DocumentModel
    {
        public int row_number { get; set; }
        public int CabinetID { get; set; }
        public int DocumentID { get; set; }
        public int FolderID { get; set; }
        public string Title { get; set; }
        public int ManagerID { get; set; }
        public string ManagerName { get; set; }
        public int ExtensionID { get; set; }
        public string ExtensionName { get; set; }
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int TemplateID { get; set; }
        public string TemplateName { get; set; }
        /// <summary>
        /// ParentID is a string while DocumentID is an int, so comparing ParentID with a DocumentID
        /// needs a conversion.
        /// </summary>
        public string ParentID { get; set; }
        public string ParentTitle { get; set; }
        public bool HasAttachments { get; set; }
        public bool HasVersions { get; set; }
        public int SecurityID { get; set; }
        public string SecurityName { get; set; }
        public int RetentionID { get; set; }
        public string RetentionName { get; set; }
        public int StatusID { get; set; }
        public string StatusName { get; set; }
        public int StatusUserID { get; set; }
        public string StatusUserName { get; set; }
        /// <summary>
        /// IsLocked, LockUserID, LockUserName and LockDateTime are separate fields; setting one
        /// does not change the others.
        /// </summary>
        public bool IsLocked { get; set; }
        public int LockUserID { get; set; }
        public string LockUserName { get; set; }
        public string LockDateTime { get; set; }
        public string OriginalDateTime { get; set; }
        public int CreateUserID { get; set; }
        public string CreateUserName { get; set; }
        public string CreateDateTime { get; set; }
        public int ModifyUserID { get; set; }
        public string ModifyUserName { get; set; }
        public string ModifyDateTime { get; set; }
        public string DBMSKey { get; set; }
        public bool IsDeleted { get; set; }
        public int DeleteUserID { get; set; }
        public string DeleteUserName { get; set; }
        public string DeleteDateTime { get; set; }
        public int ScRepositoryID { get; set; }
        public int ScCabinetID { get; set; }
        public int ScDocumentID { get; set; }
        public string GUID { get; set; }
        public bool IsShortCut { get; set; }
        public int BookmarkID { get; set; }
        /// <summary>
        /// FileSize is an int and FileSizeFormatted a separate display string; nothing here derives
        /// one from the other.
        /// </summary>
        public int FileSize { get; set; }
        public int TotalDocumentCount { get; set; }
        public int DocumentCount { get; set; }
        public string FileSizeFormatted { get; set; }
    }
}
