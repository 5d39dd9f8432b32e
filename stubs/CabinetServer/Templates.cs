/*
 * Stands in for the Cabinet Web API server: the seeded document templates, each with its
 * segments, lists, masks and template file, for the template calls.
 */
using Cabinet.Portable.Models;
using static Cabinet.Portable.Models.TemplateModel;
using static Cabinet.Portable.Models.TemplateModel.DocumentSegments;

public class StoredTemplate : Document.Template
{
    public int CabinetID;
    public int ExtensionID;
    public bool IsScan;
    /// <summary>
    /// The tabs the template may be imported into; none means every tab of the cabinet.
    /// </summary>
    public List<int> TabIDs = new List<int>();
    public string FileText;
    public List<Segment> Segments = new List<Segment>();
    public List<SegmentList> SegmentLists = new List<SegmentList>();
}

public static class Templates
{
    /// <summary>
    /// The bytes of a template's file; a document made from no template starts empty.
    /// </summary>
    public static byte[] File(Store s, int templateID) =>
        templateID == 0 ? new byte[0] : System.Text.Encoding.UTF8.GetBytes(Find(s, templateID).FileText ?? "");

    static StoredTemplate Find(Store s, int templateID) => s.Templates.FirstOrDefault(t => t.TemplateID == templateID) ?? throw ApiError.NotFound("Template " + templateID);

    static Document.Template Row(StoredTemplate t) => new Document.Template
    {
        TemplateID = t.TemplateID, Description = t.Description, SecurityID = t.SecurityID, RetentionID = t.RetentionID, TypeID = t.TypeID,
        TitleIsReadOnly = t.TitleIsReadOnly, EnableVersioning = t.EnableVersioning, CustomCode = t.CustomCode,
        FirstListedManagerID = t.FirstListedManagerID, FirstListedExtensionID = t.ExtensionID
    };

    static Document Listing(Store s, IEnumerable<StoredTemplate> templates) => new Document
    {
        Templates = templates.Select(Row).ToList(),
        Extensions = templates.Select(t => (t, e: s.Extensions.First(e => e.ExtensionID == t.ExtensionID))).Select(x => new Document.Extension
        {
            TemplateID = x.t.TemplateID, ManagerID = x.e.ManagerID, ExtensionID = x.e.ExtensionID, ExtensionName = x.e.Extension, Type = x.e.Type,
            Description = x.t.Description, SecurityID = x.t.SecurityID, RetentionID = x.t.RetentionID, TypeID = x.t.TypeID, TitleIsReadOnly = x.t.TitleIsReadOnly,
            EnableVersioning = x.t.EnableVersioning, CustomCode = x.t.CustomCode, ManagerName = s.Managers.FirstOrDefault(m => m.ManagerID == x.e.ManagerID)?.Name,
            SecurityName = s.Classes.FirstOrDefault(k => k.SecurityID == x.t.SecurityID)?.SecurityName,
            RetentionName = s.Retentions.FirstOrDefault(r => r.RetentionID == x.t.RetentionID)?.RetentionName
        }).ToList()
    };

    /// <summary>
    /// Fills PrePopulated from the folder's index values where a segment names an index of the
    /// cabinet.
    /// </summary>
    static List<Segment> PrePopulate(Store s, int cabinetID, int folderID, List<Segment> segments)
    {
        Folder folder = s.Folder(cabinetID, folderID);
        foreach (Segment segment in segments)
        {
            IndiciesModel index = s.Indexes.FirstOrDefault(i => i.CabinetID == cabinetID && i.Name == segment.Name);
            if (index != null) segment.PrePopulated = folder.Values.GetValueOrDefault(index.IndexID) ?? "";
        }
        return segments;
    }

    public static void MapRoutes(WebApplication app)
    {
        app.Map("GET", "/api/template", c =>
        {
            int cabinetID = c.Store.Cabinet(c.Int("CabinetID")).CabinetID;
            IEnumerable<StoredTemplate> templates = c.Store.Templates.Where(t => t.CabinetID == cabinetID);
            if (c.Q("Extension") != null)
                return templates.Where(t => c.Store.Extensions.First(e => e.ExtensionID == t.ExtensionID).Extension.Replace(".", "") == c.Q("Extension").ToLower()).Select(Row).ToList();
            // A scan asks only for the templates meant for scanning.
            return Listing(c.Store, templates.Where(t => !c.Bool("IsScan") || t.IsScan));
        });
        app.Map("GET", "/api/template/GetTemplatesForImportTabSpecific", c =>
        {
            TabModel tab = c.Store.Tabs.FirstOrDefault(t => t.TabID == c.Int("TabID")) ?? throw ApiError.NotFound("Tab " + c.Q("TabID"));
            return Listing(c.Store, c.Store.Templates.Where(t => t.CabinetID == tab.CabinetID && (t.TabIDs.Count == 0 || t.TabIDs.Contains(tab.TabID))));
        });
        app.Map("GET", "/api/template/GetTemplateDataSet", c =>
        {
            StoredTemplate t = Find(c.Store, c.Int("TemplateID"));
            CabinetModel cabinet = c.Store.Cabinet(c.Int("CabinetID"));
            ExtensionModel extension = c.Store.Extensions.First(e => e.ExtensionID == t.ExtensionID);
            List<Segment> segments = PrePopulate(c.Store, cabinet.CabinetID, c.Int("FolderID"), Newtonsoft.Json.JsonConvert.DeserializeObject<List<Segment>>(Newtonsoft.Json.JsonConvert.SerializeObject(t.Segments)));
            return new DocumentSegments
            {
                Repositories = c.Store.Repositories.Where(r => r.RepositoryID == cabinet.RepositoryID).Select(r => new Repository { RepositoryID = r.RepositoryID, Name = r.Name }).ToList(),
                Cabinets = new List<DocumentSegments.Cabinet> { new DocumentSegments.Cabinet { CabinetID = cabinet.CabinetID, Name = cabinet.Name, RepositoryID = cabinet.RepositoryID, DefaultIndex = cabinet.DefaultIndex, UniqueIndex = cabinet.UniqueIndex, ReferenceIndex = cabinet.ReferenceIndex } },
                Tabs = c.Store.Tabs.Where(x => x.CabinetID == cabinet.CabinetID).Select(x => new Tab { TabID = x.TabID, Name = x.Name, CabinetID = x.CabinetID, RepositoryID = cabinet.RepositoryID }).ToList(),
                Segments = segments,
                SegmentLists = t.SegmentLists,
                Managers = new List<Manager> { new Manager { ExtensionID = extension.ExtensionID, ManagerID = extension.ManagerID, Name = c.Store.Managers.FirstOrDefault(m => m.ManagerID == extension.ManagerID)?.Name } },
                Masks = c.Store.Masks.Where(m => segments.Any(x => x.MaskID == m.MaskID)).ToList(),
                TemplateFileInfo = c.Bool("IncludeTemplateFile")
                    ? new List<TemplateFile> { new TemplateFile { ExtensionID = extension.ExtensionID, ManagerID = extension.ManagerID, TemplateDataFile = Convert.ToBase64String(File(c.Store, t.TemplateID)) } }
                    : new List<TemplateFile>()
            };
        });
        app.Map("PUT", "/api/template/SetPrePopulatedSegmentValues", c =>
            PrePopulate(c.Store, c.Store.Cabinet(c.Int("CabinetID")).CabinetID, c.Int("FolderID"), c.Read<List<Segment>>()));
    }
}
