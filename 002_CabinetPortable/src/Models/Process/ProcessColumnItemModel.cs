/*
 * Describes one column of a process item: its value, display order, data type and mask, and the
 * flags, pattern and sample that govern entry. Tag lets a caller attach any object to the column.
 */
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Cabinet.Portable.Models.Process
{
    public class ProcessColumnItemModel
    {
        public bool IsLineItem { get; set; }
        public int DisplayOrder { get; set; }
        public int ColumnID { get; set; }
        public string ColumnValue { get; set; }

        public string Name { get; set; }
        public int DataListType { get; set; }
        public int DataMaskID { get; set; }
        public int DataTypeID { get; set; }
        public bool IsRequired { get; set; }
        public bool IsVisible { get; set; }
        public bool IsTabSkip { get; set; }
        public bool IsReadOnly { get; set; }

        public string RegularExpression { get; set; }
        public string Sample { get; set; }

        /// <summary>
        /// JsonIgnore keeps Tag out of anything Newtonsoft.Json writes or reads, so a locally
        /// attached object never appears in the serialized form.
        /// </summary>
        [JsonIgnore]
        public Object Tag { get; set; }
    }
}
