/*
 * A folder's details: its index values, each named by the cabinet's index.
 */
using System.Collections.Generic;

namespace Cabinet.Portable.Models
{
    public class FolderInfoModel
    {
        public int FolderID { get; set; }
        public int CabinetID { get; set; }
        public List<FolderInfoIndexesModel> FolderIndexes { get; set; }

        public class FolderInfoIndexesModel
        {
            public int IndexID { get; set; }
            public string IndexName { get; set; }
            public string IndexValue { get; set; }
        }
    }
}
