/*
 * Reports server component versions and clock times plus server limits; MaxUploadFileSize is a
 * long, so it can hold values beyond int range, alongside a support contact address.
 */
using System;

namespace Cabinet.Portable.Models.Miscellaneous {
    public class VersionModel {
        public string WebServiceVersion { get; set; }
        public DateTime WebServiceDateTime { get; set; }
        public string CabinetBusinessWCFVersion { get; set; }
        public string CabinetBusinessVersion { get; set; }
        public string CabinetDataVersion { get; set; }
        public string CabinetCoreVersion { get; set; }
        public DateTime CabinetServerDateTime { get; set; }
        public long MaxUploadFileSize { get; set; }
        public string SupportEmailAddress { get; set; }
    }
}
