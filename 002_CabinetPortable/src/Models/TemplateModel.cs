/*
 * Defines the JSON shapes that Json.NET fills for document templates and their file-type
 * extensions, and for the filing structure: repositories, cabinets, tabs, index segments with
 * their list values and masks, managers, export and workflow destinations, and template files.
 * Document and DocumentSegments are the two roots, and each holds lists of its nested record
 * types. The records hold no references to one another and relate only through matching ID values
 * such as TemplateID, CabinetID, SegmentID, MaskID, ExtensionID and ManagerID. The one piece of
 * logic, Extension.GetDocumentImage, turns an extension name into an app-package icon URI. No
 * constructor fills any list, so a list whose key is absent from the JSON stays null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Cabinet.Portable.Models
{
    /// <summary>
    /// Holds no members of its own and only scopes the Document and DocumentSegments payload types.
    /// </summary>
    public class TemplateModel
    {

        /// <summary>
        /// Root for the template payload, with one list of templates and one of extensions, each
        /// read from its own JSON array.
        /// </summary>
        public class Document
         {

            /// <summary>
            /// Nothing initializes this list, so it is null when the JSON has no Templates key, and
            /// callers must check before iterating.
            /// </summary>
            [JsonProperty]
            public List<Template> Templates { get; set; }

            [JsonProperty]
            public List<Extension> Extensions { get; set; }

            /// <summary>
            /// One template row. SecurityID, RetentionID and TypeID are plain numbers, and this
            /// type carries no names for them, unlike Extension, which adds SecurityName and
            /// RetentionName.
            /// </summary>
            public class Template
            {

                [JsonProperty]
                public int TemplateID { get; set; }

                [JsonProperty]
                public string Description { get; set; }

                [JsonProperty]
                public int SecurityID { get; set; }

                [JsonProperty]
                public int RetentionID { get; set; }

                [JsonProperty]
                public int TypeID { get; set; }

                [JsonProperty]
                public bool TitleIsReadOnly { get; set; }

                [JsonProperty]
                public bool EnableVersioning { get; set; }

                [JsonProperty]
                public string CustomCode { get; set; }

                /// <summary>
                /// These are single IDs rather than lists, and an int key missing from the JSON
                /// leaves its property at 0.
                /// </summary>
                [JsonProperty]
                public int FirstListedManagerID { get; set; }

                [JsonProperty]
                public int FirstListedExtensionID { get; set; }

                /// <summary>
                /// Parameterless constructor that Json.NET can call before setting each property;
                /// it sets nothing, so ints start at 0, bools at false and strings at null.
                /// </summary>
                public Template()
                {

                }
            }

            /// <summary>
            /// One file-type row that carries a TemplateID and a ManagerID, copies of the
            /// template-level settings, and an icon lookup.
            /// </summary>
            public class Extension
            {

                [JsonProperty]
                public int TemplateID { get; set; }

                [JsonProperty]
                public int ManagerID { get; set; }

                [JsonProperty]
                public int ExtensionID { get; set; }

                /// <summary>
                /// The JSON key is Extension, but C# does not allow a member of class Extension to
                /// be named Extension, so the property is ExtensionName and the attribute restores
                /// the wire name.
                /// </summary>
                [JsonProperty(PropertyName = "Extension")]
                public string ExtensionName { get; set; }

                [JsonProperty]
                public string Type { get; set; }

                /// <summary>
                /// Description and the template-style fields below use the same names and types as
                /// the members of Template, so the same JSON field names fill either type.
                /// </summary>
                [JsonProperty]
                public string Description { get; set; }

                // Template
                [JsonProperty]
                public int SecurityID { get; set; }

                [JsonProperty]
                public int RetentionID { get; set; }

                [JsonProperty]
                public int TypeID { get; set; }

                [JsonProperty]
                public bool TitleIsReadOnly { get; set; }

                [JsonProperty]
                public bool EnableVersioning { get; set; }

                [JsonProperty]
                public string CustomCode { get; set; }

                /// <summary>
                /// These three have no JsonProperty attribute, and nothing in this type assigns
                /// them, so they stay null unless the JSON or a caller supplies them.
                /// </summary>
                public string SecurityName { get; set; }
                public string RetentionName { get; set; }
                public string ManagerName { get; set; }

                public string GetDocumentImage
                {
                    get
                    {
                        string result = null;
                        // format and the switch key are normalized the same way, so for a listed
                        // extension the icon name is exactly the normalized extension.
                        string format = ExtensionName.Trim().ToLower();
                      
                        switch (format)
                        {

                            // Image Extensions
                            case "tif":
                            case "tiff":
                                // The case groups differ only in their labels, and every group
                                // builds the same format string. Adding an extension therefore
                                // means adding a case label, and the URI will then name
                                // document_{extension}.png.
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // Image Extensions
                            case "jpg":
                            case "jpeg":
                            case "bmp":
                            case "png":
                            case "gif":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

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
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // EXCEL Extensions
                            case "xls":
                            case "xlsx":
                            case "xlsm":
                            case "xltx":
                            case "xltm":
                            case "ods":
                            case "csv":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // POWERPOINT Extensions
                            case "ppt":
                            case "pot":
                            case "pps":
                            case "pptx":
                            case "potx":
                            case "ppsx":
                            case "odp":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;


                            // VISIO Extensions
                            case "vsx":
                            case "vtx":
                            case "vdx":
                            case "vsd":
                            case "vss":
                            case "vst":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // PDF Extensions
                            case "pdf":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // EXPRESSION Extensions
                            case "xfm":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            case "dmx":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // MICROSROF OUTLOOK Extensions
                            case "msg":
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // MULTIMEDIA Extensions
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
                                // Overwriting format after it was derived is what makes all video
                                // types share one icon; it must come before the string.Format
                                // call, which reads the new value.
                                format = "mpeg";
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;

                            // Default
                            default:
                                // Reached for any name not listed above, so the result is never
                                // null.
                                format = "unknown";
                                result = string.Format("ms-appx:///Assets/document/document_{0}.png", format);
                                break;
                        }

                        return result;
                    }
                }

                /// <summary>
                /// Parameterless constructor for Json.NET. ExtensionName stays null until it is
                /// set, so GetDocumentImage must not be read on an unfilled instance.
                /// </summary>
                public Extension()
                {

                }
            }

            /// <summary>
            /// Flattens a Template and an Extension into one record. Both source types have a
            /// Description, so here they become TemplateDescription and ExtensionDescription, and
            /// these two use their own property names as JSON keys.
            /// </summary>
            public class CombinedTemplateAndExtensionModel
            {

                [JsonProperty]
                public int TemplateID { get; set; }

                [JsonProperty]
                public int ManagerID { get; set; }

                [JsonProperty]
                public int ExtensionID { get; set; }

                /// <summary>
                /// Keeps the JSON key Extension, the same wire name as Extension.ExtensionName.
                /// </summary>
                [JsonProperty(PropertyName = "Extension")]
                public string ExtensionName { get; set; }

                [JsonProperty]
                public string Type { get; set; }

                [JsonProperty]
                public string TemplateDescription { get; set; }
                
                [JsonProperty]
                public string ExtensionDescription { get; set; }

                // Template
                [JsonProperty]
                public int SecurityID { get; set; }

                [JsonProperty]
                public int RetentionID { get; set; }

                [JsonProperty]
                public int TypeID { get; set; }

                [JsonProperty]
                public bool TitleIsReadOnly { get; set; }

                [JsonProperty]
                public bool EnableVersioning { get; set; }

                [JsonProperty]
                public string CustomCode { get; set; }

                /// <summary>
                /// As in Extension, these three display names carry no JsonProperty attribute and
                /// are not assigned within this type.
                /// </summary>
                public string SecurityName { get; set; }
                public string RetentionName { get; set; }
                public string ManagerName { get; set; }
            }
        }

        /// <summary>
        /// Root for the filing-structure payload. Every member is a list read from one JSON array,
        /// and none is initialized, so a missing key leaves its list null.
        /// </summary>
        public class DocumentSegments
        {

            [JsonProperty]
            public List<Repository> Repositories { get; set; }

            /// <summary>
            /// Cabinet rows carry a RepositoryID, and Tab rows carry both a RepositoryID and a
            /// CabinetID. These matching numbers are the only link between the lists, so any
            /// grouping has to filter on them.
            /// </summary>
            [JsonProperty]
            public List<Cabinet> Cabinets { get; set; }

            [JsonProperty]
            public List<Tab> Tabs { get; set; }

            [JsonProperty]
            public List<Segment> Segments { get; set; }

            [JsonProperty]
            public List<SegmentList> SegmentLists { get; set; }

            [JsonProperty]
            public List<Manager> Managers { get; set; }


            /// <summary>
            /// The JSON keys Export, Workflow and TemplateFile are also the names of nested classes
            /// in this type, and C# does not allow a property to share its name with a nested type.
            /// These properties therefore get other names, and the attributes keep the wire keys.
            /// </summary>
            [JsonProperty(PropertyName = "Export")]
            public List<Export> ExportData { get; set; }


            [JsonProperty(PropertyName = "Workflow")]
			public List<Workflow> WorkflowData { get; set; }

            [JsonProperty(PropertyName = "TemplateFile")]
            public List<TemplateFile> TemplateFileInfo { get; set; }

            [JsonProperty]
            public List<Mask> Masks { get; set; }

            public class Repository
            {
                [JsonProperty]
                public int RepositoryID { get; set; }

                [JsonProperty]
                public string Name { get; set; }
            }

            /// <summary>
            /// Inside DocumentSegments the name Cabinet resolves to this nested class rather than
            /// to the Cabinet.Portable namespace root, so code here that means the namespace has to
            /// use a global:: qualifier.
            /// </summary>
            public class Cabinet
            {

                [JsonProperty]
                public int RepositoryID { get; set; }

                [JsonProperty]
                public string Name { get; set; }

                [JsonProperty]
                public int CabinetID { get; set; }

                [JsonProperty]
                public int DefaultIndex { get; set; }

                [JsonProperty]
                public int UniqueIndex { get; set; }

                [JsonProperty]
                public int ReferenceIndex { get; set; }
            }

            public class Tab
            {
                [JsonProperty]
                public string Name { get; set; }

                [JsonProperty]
                public int TabID { get; set; }

                [JsonProperty]
                public int CabinetID { get; set; }

                [JsonProperty]
                public int RepositoryID { get; set; }

                /// <summary>
                /// Returns Name, so a Tab shown in a list or combo box without a display template
                /// appears as its name; the result is null when Name is unset.
                /// </summary>
                public override string ToString()
                {
                    return Name;
                }
            }

            /// <summary>
            /// One index field of the filing form. MaskID points into the Masks list by value, and
            /// the segment carries its own RegularExpression and Sample alongside those on Mask.
            /// </summary>
            public class Segment
            {

                [JsonProperty]
                public int SegmentID { get; set; }

                [JsonProperty]
                public string Name { get; set; }

                [JsonProperty]
                public int MaskID { get; set; }

                [JsonProperty]
                public bool IsRequired { get; set; }

                /// <summary>
                /// ListType is a bare int. SegmentList rows are tied to a segment only by sharing
                /// its SegmentID.
                /// </summary>
                [JsonProperty]
                public int ListType { get; set; }

                [JsonProperty]
                public bool IsTabSkip { get; set; }

                /// <summary>
                /// PrePopulated and InTitleNotInEntry are strings rather than bools, so whatever
                /// text the JSON sends is kept unchanged.
                /// </summary>
                [JsonProperty]
                public string PrePopulated { get; set; }

                [JsonProperty]
                public string InTitleNotInEntry { get; set; }

                [JsonProperty]
                public string Sample { get; set; }

                [JsonProperty]
                public string RegularExpression { get; set; }
            }

            public class SegmentList
            {

                [JsonProperty]
                public int ID { get; set; }

                [JsonProperty]
                public int SegmentID { get; set; }

                [JsonProperty]
                public string SegmentText { get; set; }
            }

            /// <summary>
            /// Keyed by the same pair of IDs, ExtensionID and ManagerID, that TemplateFile rows
            /// carry.
            /// </summary>
            public class Manager
            {
                [JsonProperty]
                public int ExtensionID { get; set; }

                [JsonProperty]
                public int ManagerID { get; set; }

                [JsonProperty]
                public string Name { get; set; }
            }

            public class Export
            {
                [JsonProperty]
                public int ID { get; set; }
                
                [JsonProperty]
                public int ExportTypeID { get; set; }
                
                [JsonProperty]
                public string SendTo { get; set; }
                
                [JsonProperty]
                public string SendToLabel { get; set; }
            }

            public class Workflow
            {
                [JsonProperty]
                public int ID { get; set; }

                [JsonProperty]
                public string Remarks { get; set; }

                [JsonProperty]
                public int SendToID { get; set; }

                /// <summary>
                /// WorkflowTypeID is a raw int here, not the WorkFlowType enum, so the value is
                /// kept exactly as the JSON gives it.
                /// </summary>
                [JsonProperty]
                public int WorkflowTypeID { get; set; }

                [JsonProperty]
                public string SendTo { get; set; }

                [JsonProperty]
                public string SendToLabel { get; set; }
            }


            public class TemplateFile
            {
                [JsonProperty]
                public int ExtensionID { get; set; }

                [JsonProperty]
                public int ManagerID { get; set; }

                /// <summary>
                /// The same clash rule applies here: the wire key TemplateFile equals this class's
                /// name, so the property is named TemplateDataFile.
                /// </summary>
                [JsonProperty(PropertyName = "TemplateFile")]
                public string TemplateDataFile { get; set; }
            }

            public class Mask
            {
                [JsonProperty]
                public int MaskID { get; set; }

                [JsonProperty]
                public string RegularExpression { get; set; }

                [JsonProperty]
                public string Name { get; set; }

                /// <summary>
                /// The lower-case sample differs from Segment.Sample. Json.NET matches names
                /// case-insensitively when reading, so either casing in the JSON fills it, but
                /// writing emits sample.
                /// </summary>
                [JsonProperty]
                public string sample { get; set; }
            }
        }

    }
}
