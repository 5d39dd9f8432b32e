/*
 * Holds the plugin's settings: login data, the cabinet, folder and tab choices, and the index keys
 * that steer uploads. The Serializable mark lets PluginImplement store them in the scan profile
 * with BinaryFormatter and load them back.
 */
using System;

namespace Rallanex.Net.Plugin
{
    /// <summary>
    /// The configuraion data include credentials, Cabinet ID and the selected Cabinet drawer ID.
    /// They will be saved in document scan profile and will be kept back to plugin DLL in next time.
    /// </summary>
    [Serializable]
    public class ConfigData
    {
        public string strTitleVale { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string ConnectTo { get; set; }
        public string cabinetURL { get; set; }
        public int cabinetID { get; set; }
        public int folderID { get; set; }
        public int tabID { get; set; }
        public string actualTabName { get; set; }
        public string tabIndexField { get; set; }
        public int cabinetListIndex { get; set; }
        public int tabListIndex { get; set; }
        public int folderListIndex { get; set; }
        /// <summary>
        /// When true, uploadFiles finds the tab from the scanned value under tabIndexField. When
        /// false, it looks up the fixed actualTabName once per document.
        /// </summary>
        public bool manualTabSelected { get; set; }
        public bool createNewFolder { get; set; }
        public string documentName { get; set; }
        public string folderIndexField { get; set; }
        public string cabinetFolderIndex { get; set; }

    }
}
