/*
 * The input of a document search and its reply: the page of matching documents and how many
 * match in all.
 */
using System.Collections.Generic;
using Cabinet.Portable.Models.Document;

namespace Cabinet.Portable.Models.Search.SearchModel
{
    public class SearchInputModel
    {
        public int CabinetID { get; set; }
        public string SearchValue { get; set; }
        public Enumerations.SearchBy SearchBy { get; set; }
        public Enumerations.SortBy SortBy { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class SearchResultsModel
    {
        public List<DocumentModel> Documents { get; set; }
        public int TotalCount { get; set; }
    }
}
