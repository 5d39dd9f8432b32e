/*
 * Stands in for the Cabinet Web API server: its whole state, in memory. The seed file fills the
 * users, databases, repositories, cabinets, tabs, indexes, managers and the rest; what the calls
 * add (sessions, folders, documents and their files) lives here until the server stops.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Cabinet.Portable.Models.Email;
using Cabinet.Portable.Models.Share;
using Cabinet.Portable.Models.Workflow;
using Newtonsoft.Json;

public class User
{
    public int UserID;
    public string Username;
    public string Password;
    public string Email;
}

public class Folder
{
    public int FolderID;
    public int CabinetID;
    public int SecurityID;
    /// <summary>
    /// The folder's index values by IndexID.
    /// </summary>
    public Dictionary<int, string> Values = new Dictionary<int, string>();
}

public class Store
{
    public List<User> Users;
    public Dictionary<string, List<string>> Databases;
    public List<RepositoryModel> Repositories;
    public List<CabinetModel> Cabinets;
    public List<TabModel> Tabs;
    public List<IndiciesModel> Indexes;
    public List<IndexPickListItemModel> PickList;
    public List<ManagerModel> Managers;
    public List<ExtensionModel> Extensions;
    public List<FolderSensitivityModel> Classes;
    public List<RetentionModel> Retentions;
    public List<Folder> Folders = new List<Folder>();

    public Dictionary<string, User> Sessions = new Dictionary<string, User>();
    public List<DocumentModel> Documents = new List<DocumentModel>();
    /// <summary>
    /// Each document's file versions, the current one last.
    /// </summary>
    public Dictionary<int, List<byte[]>> Files = new Dictionary<int, List<byte[]>>();
    public Dictionary<int, List<string>> Keywords = new Dictionary<int, List<string>>();
    public Dictionary<int, string> CheckoutRemarks = new Dictionary<int, string>();
    public List<DocumentPageInfoModel> Annotations = new List<DocumentPageInfoModel>();
    public List<NoteModel> Notes = new List<NoteModel>();
    public List<FavoriteModel> Bookmarks = new List<FavoriteModel>();
    public List<EmailAddressModel> AddressBook;
    public List<EmailModel> Outbox = new List<EmailModel>();
    public List<(string Email, CabinetShareModel Item)> Shares = new List<(string, CabinetShareModel)>();
    public List<LoggingModel> Log = new List<LoggingModel>();
    public List<StoredTemplate> Templates;
    public List<TemplateModel.DocumentSegments.Mask> Masks;
    public List<StoredRule> Rules;
    public List<Group> Groups;
    public List<WorkflowSendToModel> SendTo;
    public List<WorkflowSendToModel> SendToExceptions;
    public List<WorkflowModel> WorkItems = new List<WorkflowModel>();
    public List<BundleItemModel> BundleItems = new List<BundleItemModel>();
    public List<TraceModel> Trace = new List<TraceModel>();
    public Dictionary<int, Cabinet.Portable.Enumerations.Status> HeldStatus = new Dictionary<int, Cabinet.Portable.Enumerations.Status>();
    private int lastID = 1000;

    public static Store Load(string path) => JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));

    public int NewID() => ++lastID;

    public CabinetModel Cabinet(int id) => Cabinets.FirstOrDefault(c => c.CabinetID == id) ?? throw ApiError.NotFound("Cabinet " + id);

    public Folder Folder(int cabinetID, int folderID) => Folders.FirstOrDefault(f => f.FolderID == folderID && f.CabinetID == cabinetID) ?? throw ApiError.NotFound("Folder " + folderID);

    public DocumentModel Document(int cabinetID, int documentID) => Documents.FirstOrDefault(d => d.DocumentID == documentID && d.CabinetID == cabinetID) ?? throw ApiError.NotFound("Document " + documentID);

    /// <summary>
    /// A folder as the folder lists show it, named by the cabinet's default index.
    /// </summary>
    public FolderModel FolderRow(Folder folder)
    {
        CabinetModel cabinet = Cabinet(folder.CabinetID);
        string name = folder.Values.GetValueOrDefault(cabinet.DefaultIndex) ?? folder.Values.Values.FirstOrDefault(v => v != "") ?? "";
        return new FolderModel { FolderID = folder.FolderID, CabinetID = folder.CabinetID, DefaultFolderName = name };
    }
}
