/*
 * Gathers one process item's type, primary data, attribute columns and line items into a single
 * object.
 */
using System.Collections.Generic;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessItemDataModel
    {
        /// <summary>
        /// PrimaryData and LineItems start as empty objects, so callers can add to them at once.
        /// AttributeData is not set here and stays null.
        /// </summary>
        public ProcessItemDataModel()
        {
            ProcessTypeID = 0;
            PrimaryData = new ProcessPrimaryDataTableModel();
            LineItems = new List<ProcessLineItemTableModel>();
        }

        public int ProcessTypeID { get; set; }
        public ProcessPrimaryDataTableModel PrimaryData { get; set; }
        public List<ProcessColumnItemModel> AttributeData { get; set; }
        public List<ProcessLineItemTableModel> LineItems { get; set; }
    }
}
