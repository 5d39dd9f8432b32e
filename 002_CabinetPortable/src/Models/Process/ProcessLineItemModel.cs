/*
 * Holds a process item's line items in two shapes. ProcessLineItemModel pairs creation, change and
 * deletion stamps with a list of ProcessLineItemRowDataModel rows. Each row carries one column's
 * name, value and entry flags. ProcessLineItemTableModel has the same stamps plus DBMSKey, and it
 * lists its columns as ProcessColumnItemModel, the shape that ProcessItemDataModel and
 * ProcessPrimaryDataTableModel also use.
 */
using System;
using System.Collections.Generic;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessLineItemModel
    {
        public int LineItemID { get; set; }
        public int ProcessTypeID { get; set; }
        public int ProcessItemID { get; set; }
        public string Notes { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime ModifyDateTime { get; set; }
        /// <summary>
        /// DateTime is a value type, so when no deletion time is set this holds DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime DeleteDateTime { get; set; }
        public int CreateUserID { get; set; }
        public int ModifyUserID { get; set; }
        public int DeleteUserID { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// No constructor sets this, so it stays null until a caller or deserializer fills it.
        /// </summary>
        public List<ProcessLineItemRowDataModel> LineItems { get; set; }
    }

    public class ProcessLineItemRowDataModel
    {
        public int ColumnID { get; set; }
        public string ColumnName { get; set; }
        public string ColumnValue { get; set; }
        public int DataListType { get; set; }
        public int DataTypeID { get; set; }
        public int DataMaskID { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsRequired { get; set; }
        public bool IsTabSkip { get; set; }
        public bool IsVisible { get; set; }
    }

    public class ProcessLineItemTableModel
    {
        public int LineItemID { get; set; }
        public int ProcessItemID { get; set; }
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
        /// Also left unset, so it is null until filled.
        /// </summary>
        public List<ProcessColumnItemModel> ColumnItems { get; set; }
    }
}
