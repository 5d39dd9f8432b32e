/*
 * Stands in for the Cabinet Web API server: documents. FileTransfer.aspx uploads, checks in and
 * downloads the stored bytes and answers previews; the /api/document routes look documents up,
 * edit them, check rights, and keep checkouts, annotations and notes. A renderer is not rebuilt:
 * a preview is a plain grey placeholder image of the requested size and format.
 */
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Newtonsoft.Json;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static Cabinet.Portable.Models.TemplateModel.DocumentSegments;

public static class Documents
{
    /// <summary>
    /// A new document row with the names resolved from the seeded lists.
    /// </summary>
    public static DocumentModel Create(Call c, int cabinetID, int folderID, int tabID, string title, int managerID, int extensionID, int parentID, int securityID, int templateID, int retentionID, byte[] bytes)
    {
        Store s = c.Store;
        s.Folder(cabinetID, folderID);
        TabModel tab = s.Tabs.FirstOrDefault(t => t.TabID == tabID && t.CabinetID == cabinetID) ?? throw ApiError.NotFound("Tab " + tabID);
        ExtensionModel extension = s.Extensions.FirstOrDefault(e => e.ExtensionID == extensionID) ?? throw ApiError.NotFound("Extension " + extensionID);
        string now = DateTime.Now.ToString("s");
        DocumentModel d = new DocumentModel
        {
            DocumentID = s.NewID(), CabinetID = cabinetID, FolderID = folderID, Title = title, TabID = tab.TabID, TabName = tab.Name,
            ManagerID = managerID, ManagerName = s.Managers.FirstOrDefault(m => m.ManagerID == managerID)?.Name,
            ExtensionID = extension.ExtensionID, ExtensionName = extension.Extension, ParentID = parentID.ToString(),
            SecurityID = securityID, SecurityName = s.Classes.FirstOrDefault(x => x.SecurityID == securityID)?.SecurityName,
            RetentionID = retentionID, RetentionName = s.Retentions.FirstOrDefault(r => r.RetentionID == retentionID)?.RetentionName,
            TemplateID = templateID, StatusName = "InActive", CreateUserID = c.User.UserID, CreateUserName = c.User.Username,
            CreateDateTime = now, OriginalDateTime = now, ModifyUserID = c.User.UserID, ModifyUserName = c.User.Username, ModifyDateTime = now,
            GUID = Guid.NewGuid().ToString(), FileSize = bytes.Length, FileSizeFormatted = bytes.Length + " bytes"
        };
        s.Documents.Add(d);
        s.Files[d.DocumentID] = new List<byte[]> { bytes };
        s.Keywords[d.DocumentID] = new List<string>();
        return d;
    }

    static byte[] Upload(Call c)
    {
        IFormFile file = c.Form?.Files.GetFile("files") ?? throw new ApiError(400, "The multipart field files is missing");
        using MemoryStream ms = new MemoryStream();
        file.CopyTo(ms);
        return ms.ToArray();
    }

    /// <summary>
    /// FileTransfer.aspx: Action createdocument, checkindocument, getdocument or getpreview.
    /// </summary>
    public static object Transfer(Call c)
    {
        switch (c.Q("Action"))
        {
            case "createdocument":
                DocumentModel d = Create(c, c.Int("CabinetID"), c.Int("FolderID"), c.Int("TabID"), c.Q("Title") ?? "", c.Int("ManagerID"), c.Int("ExtensionID"),
                    c.Int("ParentID", 0), c.Int("SecurityID", 0), c.Int("TemplateID", 0), c.Int("RetentionID", 0), Upload(c));
                c.Ctx.Response.Headers["DocumentID"] = d.DocumentID.ToString();
                return Results.Text("");
            case "checkindocument":
                DocumentModel doc = c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID"));
                if (doc.IsLocked && doc.LockUserID != c.User.UserID) throw new ApiError(500, "Document is checked out by " + doc.LockUserName);
                ExtensionModel extension = c.Store.Extensions.FirstOrDefault(e => e.Extension == c.Q("FileExtension")) ?? throw ApiError.NotFound("Extension " + c.Q("FileExtension"));
                byte[] bytes = Upload(c);
                c.Store.Files[doc.DocumentID].Add(bytes);
                doc.ExtensionID = extension.ExtensionID;
                doc.ExtensionName = extension.Extension;
                doc.HasVersions = true;
                doc.FileSize = bytes.Length;
                doc.FileSizeFormatted = bytes.Length + " bytes";
                doc.IsLocked = false;
                doc.ModifyUserID = c.User.UserID;
                doc.ModifyUserName = c.User.Username;
                doc.ModifyDateTime = DateTime.Now.ToString("s");
                return Results.Text("CheckInSucceeded");
            case "getdocument":
                List<byte[]> versions = c.Store.Files[c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID")).DocumentID];
                int version = c.Int("VersionID", -1);
                if (version > versions.Count || version == 0) throw ApiError.NotFound("Version " + version);
                return Results.Bytes(version < 0 ? versions[^1] : versions[version - 1], "application/octet-stream");
            case "getpreview":
                DocumentModel page = c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID"));
                if (c.Int("PageNumber") < 1 || c.Int("PageNumber") > PageCount(c.Store.Files[page.DocumentID][^1])) throw ApiError.NotFound("Page " + c.Q("PageNumber"));
                return Preview(c);
        }
        throw new ApiError(400, "Unknown Action " + c.Q("Action"));
    }

    static object Preview(Call c)
    {
        Match size = Regex.Match(c.Q("SizeMode") ?? "", @"size(\d+)x(\d+)");
        int width = size.Success ? int.Parse(size.Groups[1].Value) : 850, height = size.Success ? int.Parse(size.Groups[2].Value) : 1100;
        if (c.Int("RotationDegrees", 0) % 180 != 0) (width, height) = (height, width);
        using Image<Rgba32> image = new Image<Rgba32>(width, height, new Rgba32(200, 200, 200));
        MemoryStream ms = new MemoryStream();
        switch (c.Q("ImageFormat"))
        {
            case "Bmp": image.SaveAsBmp(ms); break;
            case "Gif": image.SaveAsGif(ms); break;
            case "Png": image.SaveAsPng(ms); break;
            case "Tiff": image.SaveAsTiff(ms); break;
            case "Jpeg": case "Exif": image.SaveAsJpeg(ms); break;
            default: throw new ApiError(400, "Unsupported ImageFormat " + c.Q("ImageFormat"));
        }
        return Results.Bytes(ms.ToArray(), "image/" + c.Q("ImageFormat").ToLower());
    }

    /// <summary>
    /// Pages counted in a PDF by its page objects; any other file counts as one page.
    /// </summary>
    public static int PageCount(byte[] bytes)
    {
        string text = System.Text.Encoding.Latin1.GetString(bytes);
        if (!text.StartsWith("%PDF")) return 1;
        return Regex.Matches(text, @"/Type\s*/Page(?![a-zA-Z])").Count;
    }

    static bool Like(string value, string filter)
    {
        // The library's form is cmd:like:MODE:TEXT; a plain text means contains.
        string[] parts = filter.Split(':', 4);
        string mode = parts.Length == 4 ? parts[2] : "contains", text = parts.Length == 4 ? parts[3] : filter;
        value = value ?? "";
        switch (mode)
        {
            case "startswith": return value.StartsWith(text, StringComparison.OrdinalIgnoreCase);
            case "endswith": return value.EndsWith(text, StringComparison.OrdinalIgnoreCase);
            case "equals": return value.Equals(text, StringComparison.OrdinalIgnoreCase);
            default: return value.Contains(text, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Sorts by a column named as SortOnColumn names it, e.g. documenttitle_asc, and pages.
    /// </summary>
    public static List<DocumentModel> Page(IEnumerable<DocumentModel> documents, string sortOnColumn, int pageNumber, int pageSize)
    {
        string[] sort = (sortOnColumn ?? "documenttitle_asc").ToLower().Split('_');
        Func<DocumentModel, object> key = sort[0] switch
        {
            "documentid" => d => d.DocumentID,
            "createdatetime" => d => d.CreateDateTime,
            "modifydatetime" => d => d.ModifyDateTime,
            "tabname" => d => d.TabName,
            _ => d => d.Title
        };
        List<DocumentModel> all = (sort.Length > 1 && sort[1] == "desc" ? documents.OrderByDescending(key) : documents.OrderBy(key)).ToList();
        // The page holds copies, so its counts stay out of the stored documents.
        List<DocumentModel> page = all.Skip((pageNumber - 1) * pageSize).Take(pageSize).Select(d => JsonConvert.DeserializeObject<DocumentModel>(JsonConvert.SerializeObject(d))).ToList();
        for (int i = 0; i < page.Count; i++)
        {
            page[i].row_number = (pageNumber - 1) * pageSize + i + 1;
            page[i].TotalDocumentCount = all.Count;
            page[i].DocumentCount = page.Count;
        }
        return page;
    }

    static DocumentModel Live(Call c)
    {
        DocumentModel d = c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID"));
        if (d.IsDeleted) throw ApiError.NotFound("Document " + d.DocumentID);
        return d;
    }

    public static void MapRoutes(WebApplication app)
    {
        // --- Files (L9) ---
        app.Map("GET", "/api/Document/GetDocumentMD5HASH", c => Convert.ToHexString(MD5.HashData(c.Store.Files[Live(c).DocumentID][^1])).ToLower());
        app.Map("POST", "/api/document/CreateDocumentFromTemplate", c =>
        {
            DocumentCreateModel m = c.Read<DocumentCreateModel>();
            c.Store.Cabinet(m.CabinetID);
            DocumentModel d = Create(c, m.CabinetID, m.FolderID, m.TabID, m.Title, m.ManagerID, m.ExtensionID, m.ParentID, m.SecurityID, m.TemplateID, m.RetentionID, Templates.File(c.Store, m.TemplateID));
            c.Store.Keywords[d.DocumentID].AddRange((m.Keywords ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            return d.DocumentID;
        });

        // --- Lookup (L10) ---
        app.Map("GET", "/api/document/GetDocument", c => new[] { Live(c) });
        app.Map("GET", "/api/document", c =>
        {
            int cabinetID = c.Store.Cabinet(c.Int("CabinetID")).CabinetID, folderID = c.Int("FolderID"), tabID = c.Int("TabID", 0);
            int templateID = c.Int("TemplateID", 0), userID = c.Int("CreateUserID", 0);
            string title = c.Q("Title") ?? "", keywords = c.Q("Keywords"), range = c.Q("CreateDateTimeRange");
            IEnumerable<DocumentModel> found = c.Store.Documents.Where(d => !d.IsDeleted && d.CabinetID == cabinetID && d.FolderID == folderID
                && (tabID == 0 || d.TabID == tabID) && (templateID == 0 || d.TemplateID == templateID) && (userID == 0 || d.CreateUserID == userID)
                && Like(d.Title, title));
            if (!string.IsNullOrWhiteSpace(keywords))
                found = found.Where(d => keywords.Split(',').Any(k => c.Store.Keywords[d.DocumentID].Any(w => w.Contains(k.Trim(), StringComparison.OrdinalIgnoreCase))));
            if (!string.IsNullOrWhiteSpace(range))
            {
                // CreateDateTimeRange is FROM|TO, either side a date.
                string[] ends = range.Split('|');
                if (ends.Length != 2 || !DateTime.TryParse(ends[0], out DateTime from) || !DateTime.TryParse(ends[1], out DateTime to)) throw new ApiError(400, "Malformed CreateDateTimeRange");
                found = found.Where(d => DateTime.Parse(d.CreateDateTime) >= from && DateTime.Parse(d.CreateDateTime) < to.Date.AddDays(1));
            }
            return Page(found, c.Q("SortOnColumn"), c.Int("PageNumber", 1), c.Int("PageSize", 50));
        });
        app.Map("GET", "/api/document/ChildDocument", c =>
        {
            DocumentModel parent = Live(c);
            return c.Store.Documents.Where(d => !d.IsDeleted && d.ParentID == parent.DocumentID.ToString());
        });
        app.Map("GET", "/api/Document/Info", c =>
        {
            DocumentModel d = Live(c);
            CabinetModel cabinet = c.Store.Cabinet(d.CabinetID);
            return new DocumentInfoModel
            {
                Info = new List<DocumentInfoModel.DocumentInformationModel> { new DocumentInfoModel.DocumentInformationModel
                {
                    CabinetID = d.CabinetID.ToString(), CabinetName = cabinet.Name, DocumentID = d.DocumentID.ToString(), DocumentTitle = d.Title,
                    DocumentVersionNumber = c.Store.Files[d.DocumentID].Count.ToString(), Extension = d.ExtensionName, ExtensionID = d.ExtensionID.ToString(),
                    FileSize = d.FileSize.ToString(), FormattedFileSize = d.FileSizeFormatted, FolderID = d.FolderID.ToString(),
                    DefaultFolderName = c.Store.FolderRow(c.Store.Folder(d.CabinetID, d.FolderID)).DefaultFolderName,
                    HasChildren = c.Store.Documents.Any(x => !x.IsDeleted && x.ParentID == d.DocumentID.ToString()).ToString(), IsLocked = d.IsLocked.ToString(),
                    ManagerID = d.ManagerID.ToString(), ManagerName = d.ManagerName, ParentID = d.ParentID, RepositoryID = cabinet.RepositoryID.ToString(),
                    RepositoryName = cabinet.RepositoryName, TabID = d.TabID.ToString(), TabName = d.TabName, TemplateID = d.TemplateID.ToString(),
                    SecurityID = d.SecurityID.ToString(), SecurityName = d.SecurityName, RetentionID = d.RetentionID.ToString(), RetentionName = d.RetentionName,
                    StatusName = d.StatusName, CreateUserID = d.CreateUserID.ToString(), CreateUserName = d.CreateUserName, CreateDateTime = d.CreateDateTime,
                    ModifyUserID = d.ModifyUserID.ToString(), ModifyUserName = d.ModifyUserName, ModifyDateTime = d.ModifyDateTime, OriginalDateTime = d.OriginalDateTime
                } },
                Trace = Workflow.DocumentTrace(c.Store, d),
                Keywords = c.Store.Keywords[d.DocumentID].Select(k => new DocumentKeywordModel { Keyword = k }).ToList()
            };
        });
        app.Map("GET", "/api/Document/GetDocumentRecordByDBMSKey", c => ByKey(c).FirstOrDefault() ?? throw ApiError.NotFound("DBMSKey " + c.Q("DBMSKey")));
        app.Map("GET", "/api/Document/GetDocumentRecordsByDBMSKey", c => ByKey(c));
        app.Map("GET", "/api/Document/PageCount", c => PageCount(c.Store.Files[Live(c).DocumentID][^1]));

        // --- Edits (L11) ---
        app.Map("POST", "/api/document/SetDocumentTitle", c =>
        {
            DocumentModel m = c.Read<DocumentModel>();
            DocumentModel d = c.Store.Document(m.CabinetID, m.DocumentID);
            if (string.IsNullOrWhiteSpace(m.Title)) throw new ApiError(400, "Title is empty");
            d.Title = m.Title;
            return true;
        });
        app.Map("PUT", "/api/document/SetDocumentTab", c =>
        {
            DocumentModel d = Live(c);
            TabModel tab = c.Store.Tabs.FirstOrDefault(t => t.TabID == c.Int("DestinationTabID") && t.CabinetID == d.CabinetID) ?? throw ApiError.NotFound("Tab " + c.Q("DestinationTabID"));
            d.TabID = tab.TabID;
            d.TabName = tab.Name;
            return true;
        });
        app.Map("POST", "/api/document/UpdateDocumentDBMSKey", c =>
        {
            DocumentModel d = Live(c);
            string key = c.Q("DBMSKey") ?? throw new ApiError(400, "Parameter DBMSKey is missing");
            if (d.DBMSKey == key) return 0;
            d.DBMSKey = key;
            return 1;
        });
        app.Map("GET", "/api/document/GetKeywords", c => c.Store.Keywords[Live(c).DocumentID].Select(k => new DocumentKeywordModel { Keyword = k }));
        app.Map("PUT", "/api/document/SetKeywords", c =>
        {
            DocumentModel d = Live(c);
            c.Store.Keywords[d.DocumentID] = c.Read<List<DocumentKeywordModel>>().Select(k => k.Keyword).ToList();
            return true;
        });
        // Segments with a value, in order, joined by a space; a segment named in InTitleNotInEntry
        // gives that text instead.
        app.Map("PUT", "/api/document/BuildDocumentTitle", c => string.Join(" ", c.Read<List<Segment>>()
            .Select(s => !string.IsNullOrWhiteSpace(s.InTitleNotInEntry) ? s.InTitleNotInEntry : s.PrePopulated).Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim())));
        app.Map("DELETE", "/api/document", c =>
        {
            DocumentModel d = Live(c);
            if (d.IsLocked && d.LockUserID != c.User.UserID) throw new ApiError(500, "Document is checked out by " + d.LockUserName);
            d.IsDeleted = true;
            d.DeleteUserID = c.User.UserID;
            d.DeleteUserName = c.User.Username;
            d.DeleteDateTime = DateTime.Now.ToString("s");
            return true;
        });

        // --- Rights (L12) ---
        app.Map("GET", "/api/document/Class", c =>
        {
            c.Store.Cabinet(c.Int("CabinetID"));
            if (string.IsNullOrEmpty(c.Q("RightsType"))) throw new ApiError(400, "Parameter RightsType is missing");
            return c.Store.Classes.Select(x => new RightsModel { SecurityID = x.SecurityID, SecurityName = x.SecurityName });
        });
        app.Map("GET", "/api/document/retention", c => c.Store.Retentions);
        app.Map("GET", "/api/Document/ActionCheck", c =>
        {
            DocumentModel d = c.Store.Document(c.Int("CabinetID"), c.Int("DocumentID"));
            string action = c.Q("Action");
            if (!new[] { "PreView", "View", "Edit", "Delete", "Route" }.Contains(action)) throw new ApiError(400, "Unknown Action " + action);
            if (action == "PreView" || action == "View") return !d.IsDeleted;
            return !d.IsDeleted && !(d.IsLocked && d.LockUserID != c.User.UserID) && !c.Store.Cabinet(d.CabinetID).IsReadOnly;
        });

        // --- Checkout (L13) ---
        app.Map("GET", "/api/checkout", c => c.Store.Documents.Where(d => d.IsLocked && d.LockUserID == c.User.UserID).Select(d => new CheckoutModel
        {
            ID = d.DocumentID, CabinetID = d.CabinetID, FolderID = d.FolderID, DocumentID = d.DocumentID, DateCheckOut = d.LockDateTime, UserID = d.LockUserID,
            UserName = d.LockUserName, Remarks = c.Store.CheckoutRemarks.GetValueOrDefault(d.DocumentID), Title = d.Title, CabinetName = c.Store.Cabinet(d.CabinetID).Name,
            FileSize = d.FileSize, FileSizeFormatted = d.FileSizeFormatted, ManagerID = d.ManagerID, ManagerName = d.ManagerName, ExtensionID = d.ExtensionID,
            ExtensionName = d.ExtensionName, TabID = d.TabID, TabName = d.TabName, WorkflowStatus = d.StatusID
        }));
        app.Map("POST", "/api/checkout", c =>
        {
            CheckoutModel m = c.Read<CheckoutModel>();
            DocumentModel d = c.Store.Document(m.CabinetID, m.DocumentID);
            if (d.IsDeleted) throw ApiError.NotFound("Document " + d.DocumentID);
            if (d.IsLocked) throw new ApiError(500, "Document is already checked out by " + d.LockUserName);
            d.IsLocked = true;
            d.LockUserID = c.User.UserID;
            d.LockUserName = c.User.Username;
            d.LockDateTime = DateTime.Now.ToString("s");
            c.Store.CheckoutRemarks[d.DocumentID] = m.Remarks;
            return true;
        });
        app.Map("DELETE", "/api/checkout", c =>
        {
            CheckoutModel m = c.Read<CheckoutModel>();
            DocumentModel d = c.Store.Document(m.CabinetID, m.DocumentID);
            if (!d.IsLocked || d.LockUserID != c.User.UserID) throw new ApiError(500, "Document is not checked out by " + c.User.Username);
            d.IsLocked = false;
            c.Store.CheckoutRemarks.Remove(d.DocumentID);
            return true;
        });

        // --- Annotations (L14) ---
        app.Map("GET", "/api/annotation", c =>
        {
            DocumentModel d = Live(c);
            IEnumerable<DocumentPageInfoModel> pages = c.Store.Annotations.Where(a => a.DocumentID == d.DocumentID && a.CabinetID == d.CabinetID);
            if (c.Q("PageNumber") == null) return pages.OrderBy(a => a.PageNumber);
            return pages.FirstOrDefault(a => a.PageNumber == c.Int("PageNumber")) ?? throw ApiError.NotFound("Annotation of page " + c.Q("PageNumber"));
        });
        app.Map("POST", "/api/annotation", c =>
        {
            DocumentPageInfoModel m = c.Read<DocumentPageInfoModel>();
            c.Store.Document(m.CabinetID, m.DocumentID);
            if (c.Store.Annotations.Any(a => a.DocumentID == m.DocumentID && a.CabinetID == m.CabinetID && a.PageNumber == m.PageNumber)) throw new ApiError(500, "Page " + m.PageNumber + " already has an annotation");
            m.ID = c.Store.NewID();
            c.Store.Annotations.Add(m);
            return m.ID;
        });
        app.Map("PUT", "/api/annotation", c =>
        {
            DocumentPageInfoModel m = c.Read<DocumentPageInfoModel>();
            DocumentPageInfoModel a = c.Store.Annotations.FirstOrDefault(x => x.DocumentID == m.DocumentID && x.CabinetID == m.CabinetID && x.PageNumber == m.PageNumber) ?? throw ApiError.NotFound("Annotation of page " + m.PageNumber);
            a.AnnotaionXML = m.AnnotaionXML;
            return true;
        });
        app.Map("DELETE", "/api/annotation", c =>
        {
            DocumentModel d = Live(c);
            int page = c.Int("PageNumber");
            return c.Store.Annotations.RemoveAll(a => a.DocumentID == d.DocumentID && a.CabinetID == d.CabinetID && a.PageNumber == page);
        });

        // --- Notes (L15) ---
        app.Map("GET", "/api/note/GetNotes", c =>
        {
            Enum.TryParse(c.Q("NoteType"), out Cabinet.Portable.Enumerations.NoteType type);
            if (c.Q("NoteType") != type.ToString()) throw new ApiError(400, "Unknown NoteType " + c.Q("NoteType"));
            int cabinetID = c.Store.Cabinet(c.Int("CabinetID")).CabinetID, folderID = c.Int("FolderID");
            return c.Store.Notes.Where(n => n.NoteType == type && n.CabinetID == cabinetID && n.FolderID == folderID);
        });
        app.Map("POST", "/api/note/AddNote", c =>
        {
            NoteModel m = c.Read<NoteModel>();
            c.Store.Cabinet(m.CabinetID);
            m.NoteID = c.Store.NewID();
            m.CreateDateTime = m.ModifyDateTime = DateTime.Now;
            m.CreateUserID = m.ModifyUserID = c.User.UserID;
            m.CreateUserName = m.ModifyUserName = c.User.Username;
            c.Store.Notes.Add(m);
            return m.NoteID;
        });
        app.Map("PUT", "/api/note/UpdateNote", c =>
        {
            NoteModel m = c.Read<NoteModel>();
            NoteModel n = c.Store.Notes.FirstOrDefault(x => x.NoteID == m.NoteID);
            if (n == null) return false;
            n.Note = m.Note;
            n.Description = m.Description;
            n.IsAlert = m.IsAlert;
            n.ModifyDateTime = DateTime.Now;
            n.ModifyUserID = c.User.UserID;
            n.ModifyUserName = c.User.Username;
            return true;
        });
        app.Map("DELETE", "/api/note/DeleteNote", c => c.Store.Notes.RemoveAll(n => n.NoteID == c.Int("NoteID") && n.NoteType.ToString() == c.Q("NoteType")) > 0);
    }

    static List<DocumentModel> ByKey(Call c)
    {
        c.Store.Folder(c.Int("CabinetID"), c.Int("FolderID"));
        return c.Store.Documents.Where(d => !d.IsDeleted && d.CabinetID == c.Int("CabinetID") && d.FolderID == c.Int("FolderID") && d.DBMSKey == c.Q("DBMSKey")).ToList();
    }
}
