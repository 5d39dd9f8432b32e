/*
 * One saved favorite of a user, holding cabinet, folder and document IDs together with display
 * values: cabinet name and index settings, document title, status and status user, folder names,
 * extension and document count.
 */
namespace Cabinet.Portable.Models
{
    public class FavoriteModel
    {
        public int ID { get; set; }

        public int UserID { get; set; }

        public int CabinetID { get; set; }

        public int FolderID { get; set; }

        public int DocumentID { get; set; }

        public string Label { get; set; }

        public string Name { get; set; }

        public string CabinetName { get; set; }
        public int RepositoryID { get; set; }

        public bool IsReadOnly { get; set; }

        public int DefaultIndex { get; set; }

        public int UniqueIndex { get; set; }

        public int ReferenceIndex { get; set; }

        public string DocumentTitle { get; set; }

        public int StatusID { get; set; }

        public string StatusName { get; set; }

        public string DefaultFolderName { get; set; }

        public string ReferenceFolderName { get; set; }

        public string UniqueFolderName { get; set; }

        public string Extension { get; set; }

        public int DocumentCount { get; set; }

        /// <summary>
        /// ParentID is an int here, whereas DocumentModel stores ParentID as a string.
        /// </summary>
        public int ParentID { get; set; }
        public bool IsDeleted { get; set; }

        public int StatusUserID { get; set; }

        public string StatusUserName { get; set; }
    }
}
