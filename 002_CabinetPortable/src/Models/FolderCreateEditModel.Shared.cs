/*
 * IDs and index values sent when creating or editing a folder.
 */
using System.Collections.Generic;

namespace Cabinet.Portable.Models
{
    public class FolderCreateEditModel
    {
        public int CabinetID { get; set; }
        public int FolderID { get; set; }
        public int SecurityID { get; set; }
        public List<string> Indexes { get; set; }

        /// <summary>
        /// Indexes starts as an empty list, so Add works right away.
        /// </summary>
        public FolderCreateEditModel() {
            Indexes = new List<string>();
        }

    }

    
}
