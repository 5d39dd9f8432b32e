/*
 * Stands in for the Cabinet Web API server: bookmarks, the address book and an e-mail outbox kept
 * in memory (no mail leaves this server), shares, the log, and the document search.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Cabinet.Portable.Models.Email;
using Cabinet.Portable.Models.Search.SearchModel;
using Cabinet.Portable.Models.Share;
using static Cabinet.Portable.Enumerations;

/// <summary>
/// Registers the bookmark, e-mail, share, logging and search routes, each reading or writing the
/// shared in-memory Store through the call context. Bookmark reads and deletes are limited to the
/// caller's UserID, and share reads to the caller's e-mail compared without case. Search matches
/// document titles in one cabinet by the chosen SearchBy mode, then pages and sorts them through
/// Documents.Page.
/// </summary>
public static class Misc
{
    public static void MapRoutes(WebApplication app)
    {
        // --- Favorites (L17) ---
        app.Map("GET", "/api/bookmark", c => c.Store.Bookmarks.Where(b => b.UserID == c.User.UserID));
        app.Map("POST", "/api/bookmark", c =>
        {
            FavoriteModel m = c.Read<FavoriteModel>();
            CabinetModel cabinet = c.Store.Cabinet(m.CabinetID);
            m.ID = c.Store.NewID();
            m.UserID = c.User.UserID;
            m.CabinetName = cabinet.Name;
            m.RepositoryID = cabinet.RepositoryID;
            if (m.DocumentID != 0)
            {
                DocumentModel d = c.Store.Document(m.CabinetID, m.DocumentID);
                m.DocumentTitle = d.Title;
                m.Extension = d.ExtensionName;
                m.Name = m.Name ?? d.Title;
            }
            else if (m.FolderID != 0)
            {
                m.DefaultFolderName = c.Store.FolderRow(c.Store.Folder(m.CabinetID, m.FolderID)).DefaultFolderName;
                m.Name = m.Name ?? m.DefaultFolderName;
            }
            m.Name = m.Name ?? m.Label ?? cabinet.Name;
            c.Store.Bookmarks.Add(m);
            return m.ID.ToString();
        });
        app.Map("DELETE", "/api/bookmark", c =>
        {
            int id = c.Int("BookmarkID");
            if (c.Store.Bookmarks.RemoveAll(b => b.ID == id && b.UserID == c.User.UserID) == 0) throw ApiError.NotFound("Bookmark " + id);
            return true;
        });

        // --- E-mail and shares (L18) ---
        app.Map("GET", "/api/Miscellaneous/GetEmailAddressBook", c => c.Store.AddressBook);
        app.Map("POST", "/api/Miscellaneous/SendEmail", c =>
        {
            EmailModel m = c.Read<EmailModel>();
            if (string.IsNullOrWhiteSpace(m.EmailTo) || !m.EmailTo.Contains('@')) throw new ApiError(500, "Invalid address " + m.EmailTo);
            c.Store.Outbox.Add(m);
            return true;
        });
        app.Map("POST", "/api/share/SendEmail", c =>
        {
            List<ShareSendDocumentsModel> shares = c.Read<List<ShareSendDocumentsModel>>();
            foreach (ShareSendDocumentsModel m in shares)
            {
                DocumentModel d = c.Store.Document(m.CabinetID, m.DocumentID);
                c.Store.Outbox.Add(new EmailModel { EmailTo = m.EmailTo, EmailSubject = m.EmailSubject, EmailBody = m.EmailBody });
                c.Store.Shares.Add((m.EmailTo, new CabinetShareModel { CabinetID = d.CabinetID, DocumentID = d.DocumentID, Title = d.Title, SharedBy = c.User.Username }));
            }
            return true;
        });
        app.Map("GET", "/api/share", c => c.Store.Shares.Where(s => string.Equals(s.Email, c.User.Email, StringComparison.OrdinalIgnoreCase)).Select(s => s.Item));

        // --- Logging (L19) ---
        app.Map("POST", "/api/Logging", c =>
        {
            c.Store.Log.Add(c.Read<LoggingModel>());
            return c.Store.Log.Count.ToString();
        });

        // --- Search (L20) ---
        app.Map("POST", "/api/Search", c =>
        {
            SearchInputModel m = c.Read<SearchInputModel>();
            c.Store.Cabinet(m.CabinetID);
            if (m.PageNumber < 1 || m.PageSize < 1) throw new ApiError(400, "PageNumber and PageSize must be positive");
            string value = m.SearchValue ?? "";
            Func<string, bool> match = m.SearchBy switch
            {
                SearchBy.StartsWith => t => t.StartsWith(value, StringComparison.OrdinalIgnoreCase),
                SearchBy.EndsWith => t => t.EndsWith(value, StringComparison.OrdinalIgnoreCase),
                SearchBy.EqualsValue => t => t.Equals(value, StringComparison.OrdinalIgnoreCase),
                _ => t => t.Contains(value, StringComparison.OrdinalIgnoreCase)
            };
            List<DocumentModel> found = c.Store.Documents.Where(d => !d.IsDeleted && d.CabinetID == m.CabinetID && match(d.Title ?? "")).ToList();
            string sort = m.SortBy == SortBy.Descending ? "documenttitle_desc" : "documenttitle_asc";
            return new SearchResultsModel { Documents = Documents.Page(found, sort, m.PageNumber, m.PageSize), TotalCount = found.Count };
        });
    }
}
