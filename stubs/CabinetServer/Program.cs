/*
 * Stands in for the Cabinet Web API server, which can't be had here: an in-memory server that
 * answers every URL Cabinet.Portable builds, with the verb, parameters and reply shape the library
 * reads. It is seeded from seed.json and binds to loopback only, e.g.
 *   dotnet run --project stubs/CabinetServer -- --urls http://127.0.0.1:5080
 * This file holds sessions, server info, databases, cabinets, tabs, indexes, managers, folders
 * and the upload; the other files add the remaining routes.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Cabinet.Portable.Models.Manager;
using Cabinet.Portable.Models.Miscellaneous;

// Builds the web host, using port 5080 when no urls setting is given, and registers the Store
// loaded from seed.json as a singleton. It maps this file's routes, then the other files'
// MapRoutes, before app.Run starts serving. POST /api/Session issues a random token and keeps it
// in Store.Sessions against the user, and the other session routes check or remove that token.
// Folder copy and move share Relocate, which carries index values over by index name. For a copy
// it also clones each document whose FolderID matches, giving it a new ID and copies of its files
// and keywords.
var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Services.AddSingleton(Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

// --- Session (L1) ---
app.Map("POST", "/api/Session", c =>
{
    User user = c.Store.Users.FirstOrDefault(u => u.Username == c.Q("Username") && u.Password == c.Q("Password"));
    if (!c.Store.Databases.Values.Any(list => list.Contains(c.Q("ConnectTo"))))
        throw new ApiError(500, "Unknown database " + c.Q("ConnectTo"));
    if (user == null)
        throw new ApiError(500, "Invalid user name or password");
    string token = Guid.NewGuid().ToString("N");
    c.Store.Sessions[token] = user;
    return new SessionModel { Token = token, Info = "Welcome " + user.Username };
}, anonymous: true);
app.Map("GET", "/api/session", c =>
{
    bool valid = c.Store.Sessions.ContainsKey(c.Q("Token") ?? "");
    return new SessionModel { Token = c.Q("Token"), Info = valid ? "Session is valid." : "Session is not valid." };
}, anonymous: true);
app.Map("DELETE", "/api/session", c => c.Store.Sessions.Remove(c.Q("Token") ?? ""), anonymous: true);
app.Map("PUT", "/api/user/ChangePassword", c =>
{
    User user = c.Store.Users.FirstOrDefault(u => u.Username == c.Q("Username") && u.Password == c.Q("OldPassword"));
    if (user == null || string.IsNullOrEmpty(c.Q("NewPassword"))) return false;
    user.Password = c.Q("NewPassword");
    return true;
}, anonymous: true);
app.Map("GET", "/api/Miscellaneous/GetLinkHandle", c => Results.Text("LNK-" + c.Q("Token").Substring(0, 8) + "-" + c.User.UserID));

// --- Server info (L2) ---
VersionModel Version() => new VersionModel
{
    WebServiceVersion = "1.0.0-stand-in", WebServiceDateTime = DateTime.Now, CabinetBusinessVersion = "1.0.0",
    CabinetDataVersion = "1.0.0", CabinetCoreVersion = "1.0.0", CabinetServerDateTime = DateTime.Now,
    MaxUploadFileSize = 50 * 1024 * 1024, SupportEmailAddress = "support@example.test"
};
app.Map("GET", "/api/miscellaneous", c =>
{
    if (c.Q("Action") == "version") return Version().WebServiceVersion;
    if (c.Q("Action") != "all") throw new ApiError(400, "Unknown Action");
    c.RequireUser();
    return Version();
}, anonymous: true);
app.Map("GET", "/api/miscellaneous/GetAll", c =>
{
    // An empty token asks for the anonymous version; any other must be a live session.
    if (!string.IsNullOrEmpty(c.Q("Token"))) c.RequireUser();
    return Version();
}, anonymous: true);

// --- Databases (L3) ---
app.Map("GET", "/api/Database", c =>
{
    List<string> list = c.Store.Databases.GetValueOrDefault(c.Q("CustomerCode") ?? "");
    if (list == null) return Results.NotFound("Unknown customer code");
    return list.Select(d => new DatabaseModel { ConnectTo = d });
}, anonymous: true);

// --- Repositories, cabinets, tabs, indexes (L4-L6) ---
app.Map("GET", "/api/Repository", c => c.Store.Repositories);
app.Map("GET", "/api/Cabinet", c =>
{
    int id = c.Int("RepositoryID");
    if (!c.Store.Repositories.Any(r => r.RepositoryID == id)) throw ApiError.NotFound("Repository " + id);
    return c.Store.Cabinets.Where(x => x.RepositoryID == id);
});
app.Map("GET", "/api/Cabinet/GetCabinetInformation", c => c.Store.Cabinet(c.Int("CabinetID")));
app.Map("GET", "/api/Tab", c => c.Store.Tabs.Where(t => t.CabinetID == c.Store.Cabinet(c.Int("CabinetID")).CabinetID).OrderBy(t => t.TabOrder));
app.Map("GET", "/api/index", c => c.Store.Indexes.Where(i => i.CabinetID == c.Store.Cabinet(c.Int("CabinetID")).CabinetID));
app.Map("GET", "/api/index/GetIndexPickFromList", c =>
{
    int id = c.Store.Cabinet(c.Int("CabinetID")).CabinetID;
    return c.Store.PickList.Where(p => c.Store.Indexes.Any(i => i.IndexID == p.IndexID && i.CabinetID == id));
});

// --- Managers and extensions (L7) ---
app.Map("GET", "/api/manager", c => c.Store.Managers);
app.Map("GET", "/api/manager/GetManagerExtensions", c => c.Store.Extensions);
app.Map("GET", "/api/manager/GetManagerAndExtensionNames", c =>
{
    ManagerModel manager = c.Store.Managers.FirstOrDefault(m => m.ManagerID == c.Int("ManagerID")) ?? throw ApiError.NotFound("Manager " + c.Q("ManagerID"));
    ExtensionModel extension = c.Store.Extensions.FirstOrDefault(e => e.ExtensionID == c.Int("ExtensionID")) ?? throw ApiError.NotFound("Extension " + c.Q("ExtensionID"));
    return new ManagerExtensionInfoModel { ManagerID = manager.ManagerID, ManagerName = manager.Name, ExtensionID = extension.ExtensionID, ExtensionName = extension.Name };
});

// --- Folders (L8) ---
app.Map("GET", "/api/Folder", c =>
{
    int cabinetID = c.Store.Cabinet(c.Int("CabinetID")).CabinetID;
    int searchIndex = c.Int("SearchIndex", -1);
    string search = c.Q("SearchValue") ?? "";
    IEnumerable<Folder> folders = c.Store.Folders.Where(f => f.CabinetID == cabinetID
        && (search == "" || f.Values.Any(v => (searchIndex == -1 || v.Key == searchIndex) && v.Value.Contains(search, StringComparison.OrdinalIgnoreCase))));
    // SortOnColumn names an index of the cabinet, or foldername, with _asc or _desc after it.
    string[] sort = (c.Q("SortOnColumn") ?? "foldername_asc").Split('_');
    IndiciesModel column = c.Store.Indexes.FirstOrDefault(i => i.CabinetID == cabinetID && i.Name.Equals(sort[0], StringComparison.OrdinalIgnoreCase));
    Func<Folder, string> key = f => column != null ? f.Values.GetValueOrDefault(column.IndexID) ?? "" : c.Store.FolderRow(f).DefaultFolderName;
    folders = sort.Length > 1 && sort[1] == "desc" ? folders.OrderByDescending(key) : folders.OrderBy(key);
    int size = c.Int("PageSize", 50);
    return folders.Skip((c.Int("PageNumber", 1) - 1) * size).Take(size).Select(c.Store.FolderRow).ToList();
});
app.Map("GET", "/api/Folder/GetFolderByID", c => c.Store.FolderRow(c.Store.Folder(c.Int("CabinetID"), c.Int("FolderID"))));
app.Map("GET", "/api/Folder/Info", c =>
{
    Folder folder = c.Store.Folder(c.Int("CabinetID"), c.Int("FolderID"));
    return new FolderInfoModel
    {
        FolderID = folder.FolderID, CabinetID = folder.CabinetID,
        FolderIndexes = c.Store.Indexes.Where(i => i.CabinetID == folder.CabinetID).Select(i => new FolderInfoModel.FolderInfoIndexesModel
        { IndexID = i.IndexID, IndexName = i.Name, IndexValue = folder.Values.GetValueOrDefault(i.IndexID) ?? "" }).ToList()
    };
});
// Each Indexes entry is "IndexID|value" for an index of the folder's cabinet.
void SetValues(Store store, Folder folder, List<string> indexes)
{
    foreach (string entry in indexes ?? new List<string>())
    {
        string[] parts = entry.Split('|', 2);
        if (parts.Length != 2 || !int.TryParse(parts[0], out int indexID)) throw new ApiError(400, "Malformed index entry " + entry);
        if (!store.Indexes.Any(i => i.IndexID == indexID && i.CabinetID == folder.CabinetID)) throw ApiError.NotFound("Index " + indexID);
        folder.Values[indexID] = parts[1];
    }
}
app.Map("POST", "/api/folder", c =>
{
    FolderCreateEditModel model = c.Read<FolderCreateEditModel>();
    Folder folder = new Folder { FolderID = c.Store.NewID(), CabinetID = c.Store.Cabinet(model.CabinetID).CabinetID, SecurityID = model.SecurityID };
    SetValues(c.Store, folder, model.Indexes);
    c.Store.Folders.Add(folder);
    return folder.FolderID;
});
app.Map("PUT", "/api/folder", c =>
{
    FolderCreateEditModel model = c.Read<FolderCreateEditModel>();
    Folder folder = c.Store.Folder(model.CabinetID, model.FolderID);
    SetValues(c.Store, folder, model.Indexes);
    folder.SecurityID = model.SecurityID;
    return true;
});
// Copy and move carry the index values over by index name, with the folder's documents.
Folder Relocate(Call c, bool copy)
{
    Folder source = c.Store.Folder(c.Int("SourceCabinetID"), c.Int("SourceFolderID"));
    int destination = c.Store.Cabinet(c.Int("DestinationCabinetID")).CabinetID;
    Folder target = copy ? new Folder { FolderID = c.Store.NewID(), SecurityID = c.Bool("KeepSourceSecurityForFoldersAndDocuments") ? source.SecurityID : 1 } : source;
    Dictionary<int, string> values = source.Values;
    target.CabinetID = destination;
    target.Values = new Dictionary<int, string>();
    foreach (var value in values)
    {
        string name = c.Store.Indexes.First(i => i.IndexID == value.Key).Name;
        IndiciesModel index = c.Store.Indexes.FirstOrDefault(i => i.CabinetID == destination && i.Name == name);
        if (index != null) target.Values[index.IndexID] = value.Value;
    }
    foreach (DocumentModel document in c.Store.Documents.Where(d => d.FolderID == source.FolderID).ToList())
    {
        DocumentModel moved = copy ? Newtonsoft.Json.JsonConvert.DeserializeObject<DocumentModel>(Newtonsoft.Json.JsonConvert.SerializeObject(document)) : document;
        if (copy)
        {
            moved.DocumentID = c.Store.NewID();
            if (!c.Bool("KeepSourceRetentionForDocuments")) moved.RetentionID = 0;
            c.Store.Files[moved.DocumentID] = new List<byte[]>(c.Store.Files[document.DocumentID]);
            c.Store.Keywords[moved.DocumentID] = new List<string>(c.Store.Keywords[document.DocumentID]);
            c.Store.Documents.Add(moved);
        }
        moved.CabinetID = destination;
        moved.FolderID = target.FolderID;
    }
    if (copy) c.Store.Folders.Add(target);
    return target;
}
app.Map("PUT", "/api/folder/CopyFolder", c => Relocate(c, true).FolderID);
app.Map("PUT", "/api/folder/MoveFolder", c => Relocate(c, false).FolderID);
app.Map("GET", "/api/Folder/class", c => { c.Store.Cabinet(c.Int("CabinetID")); return c.Store.Classes; });
app.Map("GET", "/api/Folder/ActionCheck", c =>
{
    Folder folder = c.Store.Folder(c.Int("CabinetID"), c.Int("FolderID"));
    string action = c.Q("Action") ?? throw new ApiError(400, "Parameter Action is missing");
    if (!new[] { "View", "Edit", "Route", "Movable", "Copyable" }.Contains(action)) throw new ApiError(400, "Unknown Action " + action);
    // A read-only cabinet lets its folders be viewed, routed and copied, not edited or moved.
    return !(c.Store.Cabinet(folder.CabinetID).IsReadOnly && (action == "Edit" || action == "Movable"));
});

// --- Upload (AddDocumentAsync), with the rest of FileTransfer.aspx in Documents.cs ---
app.Map("POST", "/transfer/FileTransfer.aspx", c => Documents.Transfer(c));
app.Map("GET", "/transfer/FileTransfer.aspx", c => Documents.Transfer(c));
Documents.MapRoutes(app);
Misc.MapRoutes(app);
Templates.MapRoutes(app);
Workflow.MapRoutes(app);

app.Run();
