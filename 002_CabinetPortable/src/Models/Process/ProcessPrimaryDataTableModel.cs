/*
 * Holds the header record of one process item. It covers the cabinet, document, workflow and
 * template the item is tied to, its creation, change and deletion stamps, and its column values as
 * ProcessColumnItemModel entries. Template name, cabinet name and title sit beside the IDs for
 * display.
 */
using System;
using System.Collections.Generic;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessPrimaryDataTableModel
    {
        public int ProcessItemID { get; set; }
        public int CabinetID { get; set; }
        public int DocumentID { get; set; }
        public int WorkflowID { get; set; }
        public int ProcessTemplateID { get; set; }
        public int Migration { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime ModifyDateTime { get; set; }
        public int CreateUserID { get; set; }
        public int ModifyUserID { get; set; }
        public string DBMSKey { get; set; }
        public bool IsDeleted { get; set; }
        public DateTime DeleteDateTime { get; set; }
        public int DeleteUserID { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Not set here, so it stays null until filled.
        /// </summary>
        public List<ProcessColumnItemModel> DataItems { get; set; }
        public string ProcessTemplateName { get; set; }
        public string Title { get; set; }
        public string CabinetName { get; set; }
    }
}
