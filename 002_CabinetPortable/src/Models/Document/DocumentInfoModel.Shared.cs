/*
 * Bundles the detail view of one document as three lists: Info, workflow Trace rows, and Keywords.
 * No constructor creates the lists, so each stays null until a caller or deserializer sets it, and
 * readers must check before iterating.
 */
using System.Collections.Generic;

namespace Cabinet.Portable.Models.Document
{
    public class DocumentInfoModel {
        public List<DocumentInformationModel> Info { get; set; }
        public List<DocumentTraceModel> Trace { get; set; }
        public List<DocumentKeywordModel> Keywords { get; set; }

        /// <summary>
        /// Every member is a string, including IDs, flags such as HasChildren and IsLocked, sizes
        /// and dates, so values arrive as text and must be parsed before numeric, boolean or date
        /// use, with null or empty text handled first.
        /// </summary>
        public class DocumentInformationModel
        {
            public string CabinetID { get; set; }
            public string CabinetName { get; set; }
            public string DocumentID { get; set; }
            public string DocumentTitle { get; set; }
            public string DocumentVersionNumber { get; set; }
            public string Extension { get; set; }
            public string ExtensionID { get; set; }
            /// <summary>
            /// FileSize holds the raw value as text and FormattedFileSize a ready display string;
            /// nothing here keeps the two in step.
            /// </summary>
            public string FileSize { get; set; }
            public string FormattedFileSize { get; set; }
            public string DefaultFolderName { get; set; }
            public string FolderID { get; set; }
            public string HasChildren { get; set; }
            public string IsLocked { get; set; }
            public string ManagerID { get; set; }
            public string ManagerName { get; set; }
            public string ModifyDateTime { get; set; }
            public string OriginalDateTime { get; set; }
            public string ParentID { get; set; }
            public string ParentTitle { get; set; }
            public string RepositoryID { get; set; }
            public string RepositoryName { get; set; }
            public string ResultIndex { get; set; }
            public string RetentionID { get; set; }
            public string RetentionName { get; set; }
            public string SecurityID { get; set; }
            public string SecurityName { get; set; }
            public string StatusName { get; set; }
            public string StatusID { get; set; }
            public string StatusUserID { get; set; }
            public string StatusUserName { get; set; }
            public string Synopsis {get;set;}
            public string TabID { get; set; }
            public string TabName { get; set; }
            public string TemplateID { get; set; }
            public string TemplateName { get; set; }
            public string BookmarkID { get; set; }


            public string CreateUserName { get; set; }
            public string CreateUserID { get; set; }
            public string CreateDateTime { get; set; }

            public string ModifyUserName { get; set; }
            public string ModifyUserID { get; set; }

            public string UserRights { get; set; }
            public string RetentionExpireDate { get; set; }
        }

        /// <summary>
        /// One workflow history entry: each ID comes with its resolved name, such as SourceID with
        /// SourceName and ActionUserID with ActionUserName, so a row can be shown on its own.
        /// </summary>
        public class DocumentTraceModel {
            public string SourceName { get; set; }
            public string DestinationName { get; set; }
            public string ActionUserName { get; set; }
            public string ActionName { get; set; }
            public int ID { get; set; }
            public int WFMainID { get; set; }
            public int TypeID { get; set; }
            public int CabinetID { get; set; }
            public int ItemID { get; set; }
            public int StepID { get; set; }
            public int SourceID { get; set; }
            public int DestinationID { get; set; }
            public string TriggerValue { get; set; }
            public string Subject { get; set; }
            public string Remarks { get; set; }
            /// <summary>
            /// CreateDateTime is text here, so ordering trace rows by time needs parsing first.
            /// </summary>
            public string CreateDateTime { get; set; }
            /// <summary>
            /// Status is an int with StatusName as its text, unlike the string StatusID in the Info
            /// rows.
            /// </summary>
            public int Status { get; set; }
            public bool IsGroup { get; set; }
            public int ActionID { get; set; }
            public int ActionUserID { get; set; }
            public string StatusName { get; set; }
        }
    }
}
