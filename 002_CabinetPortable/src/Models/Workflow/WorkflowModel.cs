/*
 * Represents one workflow item: its cabinet, folder and document location, its rule and steps, the
 * users it came from, sits with and goes to, and its times, notes and status. GetDocumentImage
 * picks the picture for the item. For documents of most file types it builds a server thumbnail
 * URL from CabinetServerURL and Token; otherwise it uses a packaged icon. Token and
 * CabinetServerURL must be set before GetDocumentImage is read for a thumbnail URL to be built.
 * Only StatusValue raises PropertyChanged.
 */
using Newtonsoft.Json;
using System;
using static Cabinet.Portable.Enumerations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cabinet.Portable.Models.Workflow
{
    public class WorkflowModel : INotifyPropertyChanged
    {
        //
        // Used for IMAGE.
        //
        public string Token { get; set; }

        public string CabinetServerURL { get; set; }

        public int WorkFlowID { get; set; }

        /// <summary>
        /// Enumerations here is the class in this namespace, which name lookup finds before the
        /// Cabinet.Portable.Enumerations namespace; Status below comes from that namespace through
        /// the using directive.
        /// </summary>
        public Enumerations.WorkFlowType Type { get; set; }

        public int TypeID
        {
            get
            {
                // The number behind Type, so Document gives 1 and ExternalDocument gives 5.
                return (int)Type;
            }
        }

        public int RepositoryID { get; set; }

        public string RepositoryName { get; set; }

        public int CabinetID { get; set; }

        public string CabinetName { get; set; }

        public int FolderID { get; set; }

        public string DefaultFolderName { get; set; }

        public string UniqueFolderName { get; set; }

        public string ReferenceFolderName { get; set; }

        public string FolderUD1Value { get; set; }

        public string FolderUD2Value { get; set; }

        public string FolderUD3Value { get; set; }

        public string FolderUD4Value { get; set; }

        public string FolderUD5Value { get; set; }

        public int DocumentID { get; set; }

        public string Title { get; set; }

        public Status Status { get; set; }

        public int StatusID
        {
            get
            {
                return (int)Status;
            }
        }

        public int RuleID { get; set; }

        public string RuleName { get; set; }

        public int RuleStep { get; set; }

        public int ProcessStep { get; set; }

        public DateTime CreateDateTime { get; set; }

        public DateTime CurrentDateTime { get; set; }

        public DateTime FromDateTime { get; set; }

        public int OriginalID { get; set; }

        public string OriginalUserName { get; set; }

        public int FromID { get; set; }

        public string FromUserName { get; set; }

        public int CurrentID { get; set; }

        public string CurrentUserName { get; set; }

        public int ToID { get; set; }

        public string ToUserName { get; set; }

        public string Notes { get; set; }

        public Boolean IsGroup { get; set; }

        public string Extension { get; set; }

        public Boolean IsCheckedOut { get; set; }

        private string _StatusValue;

        public string StatusValue
        {
            get { return _StatusValue; }
            // The literal name must be updated if the property is ever renamed.
            set { _StatusValue = value; NotifyPropertyChanged("StatusValue"); }
        }

        /// <summary>
        /// Int64, so sizes beyond the Int32 range fit.
        /// </summary>
        public Int64 FileSize { get; set; }




        /// <summary>
        /// For Document or ExternalDocument with no Token, the unknown icon is used. With a Token,
        /// the server thumbnail URL is set first, and the switch then either keeps it (image,
        /// office, Visio, pdf, dmx and msg extensions) or replaces it with a packaged icon (xfm,
        /// the video group as mpeg, or unknown for any other or missing extension). Folder returns
        /// the empty-folder icon, Bundle returns the unknown icon, and every other type returns an
        /// empty string.
        /// </summary>
        public string GetDocumentImage
        {
            get
            {
                string result = string.Empty;
                string format = string.Empty;

                if (Type == Enumerations.WorkFlowType.Document || Type == Enumerations.WorkFlowType.ExternalDocument)
                {
                    if (Token != null)
                    {
                        // Token goes through Uri.EscapeDataString so characters such as +, / and =
                        // stay intact in the query. CabinetServerURL is inserted unchanged, so a
                        // trailing slash on it yields a double slash. With CabinetID 7 and
                        // DocumentID 42, the query ends
                        // CabinetID=7&DocumentID=42&PageNumber=1&ColorMode=Original&Width=150.
                        result = string.Format(@"{0}/transfer/FileTransfer.aspx?Action=getthumbnail&Token={1}&CabinetID={2}&DocumentID={3}&PageNumber={4}&ColorMode={5}&Width=150", this.CabinetServerURL, Uri.EscapeDataString(Token), this.CabinetID, this.DocumentID, 1, "Original");
                        
                        // A null Extension leaves format empty, which the switch sends to the
                        // default case and the unknown icon.
                        if(Extension != null)
                            format = Extension.Trim().ToLower();

                        switch (format)
                        {

                            // Image Extensions
                            case "tif":
                            case "tiff":
                            case "jpg":
                            case "jpeg":
                            case "bmp":
                            case "png":
                            case "gif":

                            // WORD Extensions
                            case "doc":
                            case "docx":
                            case "odt":
                            case "rtf":
                            case "html":
                            case "xhtml":
                            case "mhtml":
                            case "mht":
                            case "txt":

                            // EXCEL Extensions
                            case "xls":
                            case "xlsx":
                            case "xlsm":
                            case "xltx":
                            case "xltm":
                            case "ods":
                            case "csv":

                            // POWERPOINT Extensions
                            case "ppt":
                            case "pot":
                            case "pps":
                            case "pptx":
                            case "potx":
                            case "ppsx":
                            case "odp":

                            // VISIO Extensions
                            case "vsx":
                            case "vtx":
                            case "vdx":
                            case "vsd":
                            case "vss":
                            case "vst":

                            // PDF Extensions
                            case "pdf":
                            case "dmx":

                            // MICROSROF OUTLOOK Extensions
                            case "msg":
                                // Every label above falls through to this break, so for those
                                // extensions the result is the thumbnail URL set before the
                                // switch.
                                break;

                            // EXPRESSION Extentions
                            case "xfm":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            //MULTIMEDIA Extensions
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
                                // Reassigning format before the URI is built is what makes every
                                // video type show document_mpeg.png.
                                format = "mpeg";
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // Default
                            default:
                                format = "unknown";
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;
                        }
                    }
                    else
                    {
                        result = "ms-appx:///Assets/document/document_unknown.png";
                    }
                    return result;
                }
                else if (Type == Enumerations.WorkFlowType.Folder)
                {
                    return "ms-appx:///Assets/folder/FolderEmpty.png";
                }
                else if (Type == Enumerations.WorkFlowType.Bundle)
                {
                    result = "ms-appx:///Assets/document/document_unknown.png";
                }

                // Reached for Bundle, which returns the unknown icon, and for Distribution,
                // DistributionWithReply and Process, which return the empty string that result
                // started as.
                return result;
            }

        }


        // Basic notification.
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
