/*
 * Describes a file extension entry: its ID, manager ID, extension text, name and type.
 */
using System;

namespace Cabinet.Portable.Models
{
    public class ExtensionModel {
        public int ExtensionID { get; set; }
        public int ManagerID { get; set; }
        public string Extension { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
