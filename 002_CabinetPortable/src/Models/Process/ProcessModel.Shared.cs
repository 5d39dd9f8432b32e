/*
 * Holds one workflow process item for display in bound views: identity, routing users and steps,
 * folder index values, ten typed process columns and values, and the server URL and token for its
 * thumbnail. Only IsSelected, IsGroup, Migration and StatusValue raise PropertyChanged; the rest
 * are plain properties. MigrationID exposes the nullable Migration as an int, and GetDocumentImage
 * builds a thumbnail URL or packaged icon path from FileExtension, CabinetServerURL and Token, so
 * these must be set before a view reads it.
 */
using System;
using Cabinet.Portable;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models.Process {
    public class ProcessModel : INotifyPropertyChanged
    {

        #region  Model Property

        /// <summary>
        /// Backing field for IsSelected; its setter raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        bool _IsSelected;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                NotifyPropertyChanged();
            }
        }
        public int ProcessItemID { get; set; }
        public int WorkflowID { get; set; }
        public int Type { get; set; }
        public int RepositoryID { get; set; }
        public int CabinetID { get; set; }
        public int FolderID { get; set; }
        public int DocumentID { get; set; }
        public string Title { get; set; }
        public int Status { get; set; }
        public int RuleID { get; set; }
        public int RuleStep { get; set; }
        public int ProcessStep { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime CurrentDateTime { get; set; }
        public DateTime FromDateTime { get; set; }
        public int OriginalID { get; set; }
        public int FromID { get; set; }
        public int CurrentID { get; set; }
        public int ToID { get; set; }
        public string Notes { get; set; }

        bool _IsGroup;

        public bool IsGroup
        {
            get { return _IsGroup; }
            set
            {
                _IsGroup = value;
                NotifyPropertyChanged();
            }
        }
        public string Extension { get; set; }
        public string OriginalUserName { get; set; }
        public string FromUserName { get; set; }
        public string ToUserName { get; set; }
        public string RepositoryName { get; set; }
        public string CabinetName { get; set; }
        public string RuleName { get; set; }
        /// <summary>
        /// IsCheckedOut is an int, not a bool, so tests compare it with a number.
        /// </summary>
        public int IsCheckedOut { get; set; }
        public int TotalRows { get; set; }


        /// <summary>
        /// Null means no migration status; the setter raises PropertyChanged for Migration only.
        /// </summary>
        Enumerations.enumProcessMigrationStatus? _Migration = null;
        public Enumerations.enumProcessMigrationStatus? Migration { 
            get{
            return _Migration;
        }
            set {
                _Migration = value;
                NotifyPropertyChanged();
        } }

        /// <summary>
        /// Derived from Migration with no backing field and no change event, so a binding to
        /// MigrationID is not refreshed when Migration changes. Example: WorkflowIN gives 1,
        /// PossibleDuplicate gives -2, null gives -1, and Reference, valued -1, also gives -1.
        /// </summary>
        public int MigrationID {
            get {
                if (_Migration != null) {
                    return (int)_Migration;
                }
                else {
                    return -1;
                }
            }

        }

        string _StatusValue;
        public string StatusValue
        {
            get { return _StatusValue; }
            set
            {
                _StatusValue = value;
                NotifyPropertyChanged();
            }
        }
        public string CurrentUserName { get; set; }
        public string DefaultFolderName { get; set; }
        public string UniqueFolderName { get; set; }
        public string ReferenceFolderName { get; set; }
        public string FolderUD1Value { get; set; }
        public string FolderUD2Value { get; set; }
        public string FolderUD3Value { get; set; }
        public string FolderUD4Value { get; set; }
        public string FolderUD5Value { get; set; }
        /// <summary>
        /// FileSize is a double here, while the document and checkout models use int.
        /// </summary>
        public double FileSize { get; set; }
        public int ItemStatusID { get; set; }
        public string FileExtension { get; set; }
        public int ProcessTypeID { get; set; }
        public string ProcessTypeName { get; set; }
        public int ProcessTemplateID { get; set; }
        public string ProcessTemplateName { get; set; }
        /// <summary>
        /// Ten numbered slots each for column text, column data type and value; callers match them
        /// by their number.
        /// </summary>
        public string ProcessColumn1 { get; set; }
        public string ProcessColumn2 { get; set; }
        public string ProcessColumn3 { get; set; }
        public string ProcessColumn4 { get; set; }
        public string ProcessColumn5 { get; set; }
        public string ProcessColumn6 { get; set; }
        public string ProcessColumn7 { get; set; }
        public string ProcessColumn8 { get; set; }
        public string ProcessColumn9 { get; set; }
        public string ProcessColumn10 { get; set; }
        public int ProcessColumnDataType1 { get; set; }
        public int ProcessColumnDataType2 { get; set; }
        public int ProcessColumnDataType3 { get; set; }
        public int ProcessColumnDataType4 { get; set; }
        public int ProcessColumnDataType5 { get; set; }
        public int ProcessColumnDataType6 { get; set; }
        public int ProcessColumnDataType7 { get; set; }
        public int ProcessColumnDataType8 { get; set; }
        public int ProcessColumnDataType9 { get; set; }
        public int ProcessColumnDataType10 { get; set; }
        public string ProcessValue1 { get; set; }
        public string ProcessValue2 { get; set; }
        public string ProcessValue3 { get; set; }
        public string ProcessValue4 { get; set; }
        public string ProcessValue5 { get; set; }
        public string ProcessValue6 { get; set; }
        public string ProcessValue7 { get; set; }
        public string ProcessValue8 { get; set; }
        public string ProcessValue9 { get; set; }
        public string ProcessValue10 { get; set; }
        /// <summary>
        /// Token and CabinetServerURL feed GetDocumentImage; Token is escaped there, while
        /// CabinetServerURL is inserted unchanged before /transfer/, so a trailing slash gives two
        /// slashes in the path.
        /// </summary>
        public string Token { get; set; }
        public string CabinetServerURL { get; set; }
        #endregion


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling setter's name, so setters pass no argument;
        /// nothing is raised when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Computed on every read: an empty string without a token or an extension, a packaged icon
        /// path for xfm, video and unrecognized extensions, otherwise a server thumbnail URL for page 1.
        /// </summary>
        public string GetDocumentImage
        {
            get
            {
                // Returning here happens before FileExtension is read, so an item without a token
                // or without an extension never fails on a null extension.
                if (String.IsNullOrWhiteSpace(Token) || String.IsNullOrWhiteSpace(FileExtension))
                {
                    return "";
                }

                // Page 1, color mode Original and width 150 are fixed; Token goes through
                // Uri.EscapeDataString so characters such as + or & can't break the query.
                // Example: server URL S, CabinetID 3, DocumentID 42 gives
                // S/transfer/FileTransfer.aspx?Action=getthumbnail&Token=…&CabinetID=3&DocumentID=42&PageNumber=1&ColorMode=Original&Width=150.
                string imagepath = string.Format("{0}/transfer/FileTransfer.aspx?Action=getthumbnail&Token={1}&CabinetID={2}&DocumentID={3}&PageNumber={4}&ColorMode={5}&Width=150", CabinetServerURL, System.Uri.EscapeDataString(Token), CabinetID, DocumentID, 1, "Original");

                // FileExtension must have no leading dot: it is trimmed and lowercased, so " PDF "
                // matches pdf, but ".pdf" falls to the unknown icon.
                string extType = FileExtension.Trim().ToLower();


                switch (extType)
                {
                    case "xfm":
                        imagepath = string.Format("ms-appx:///Assets/document/document_{0}.png", extType);
                        break;
                    case "flv":
                    case "avi":
                    case "mov":
                    case "mpg":
                    case "wmv":
                    case "3gp":
                    case "asf":
                    case "rm":
                    case "mp4":
                    case "swf":
                        // All video and animation types share one icon, so mp4 gives
                        // document_mpeg.png.
                        extType = "mpeg";
                        imagepath = string.Format("ms-appx:///Assets/document/document_{0}.png", extType);
                        break;
                    case "tif":
                    case "tiff":
                    case "jpg":
                    case "jpeg":
                    case "bmp":
                    case "png":
                    case "gif":
                    case "doc":
                    case "docx":
                    case "odt":
                    case "rtf":
                    case "html":
                    case "xhtml":
                    case "mhtml":
                    case "mht":
                    case "txt":
                    case "xls":
                    case "xlsx":
                    case "xlsm":
                    case "xltx":
                    case "xltm":
                    case "ods":
                    case "csv":
                    case "ppt":
                    case "pot":
                    case "pps":
                    case "pptx":
                    case "potx":
                    case "ppsx":
                    case "odp":
                    case "vsx":
                    case "vtx":
                    case "vdx":
                    case "vsd":
                    case "vss":
                    case "vst":
                    case "pdf":
                    case "dmx":
                        // These types keep the thumbnail URL built above.
                        break;
                    case "msg":
                        break;
                    // Anything else, including an empty extension, gets document_unknown.png.
                    default:
                        extType = "unknown";
                        imagepath = string.Format("ms-appx:///Assets/document/document_{0}.png", extType);
                        break;
                }

                return imagepath.Trim();

            }
        }
    }
}
