/*
 * Defines what the host calls on a plugin: settings persistence, the configuration dialog, and
 * file-type negotiation. It also covers index key and value handling across four levels, the
 * BeginProcess and EndProcess brackets, and the file naming calls. PluginImplement implements it
 * and keeps its own state between these calls.
 */
using System;
using System.Linq;

namespace Rallanex.Net.Plugin
{
    /// <summary>
    /// IPlugin interface defines all functions to be implemented for BOF product
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Must be set before any member that reaches the native exports, since PluginImplement
        /// passes it to every one of them.
        /// </summary>
        IntPtr pAdatper
        {
            get;
            set;
        }
        /// <summary>
        /// PluginImplement returns null here when it holds no settings, and its DeserializeObject
        /// ends with null settings when handed null.
        /// </summary>
        byte[] SerializeConfiguration();// keep configuration in .ssm file
        void DeserializeObject(byte[] bytes);//load back the plugin configuration used

        void GetPluginInfo(
            string strLanguage,   // language: eng, zhs, cht, jpn, esn
            ref string strName,         // CP, HTTP, FTP, FILE
            ref string strDescription,
            ref string strCopyrigth
            );

        // Show the plugin configuration GUI
        bool ShowModalUI();

        // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
        bool ClearIndexKey(
            UInt32 nIndexLevel
            );

        bool AddIndexKey(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strIndexKey    // index key defined by user
            );

        bool ClearIndexValue(
            UInt32 nIndexLevel    // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            );

        bool SetIndexValue(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strIndexKey,   // index key defined by user
            string strIndexValue  // index value
            );

        /// <summary>
        /// A false return signals failure to the host; PluginImplement logs in to the cabinet here
        /// at batch level.
        /// </summary>
        bool BeginProcess(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strLevelName,  // page, document, batch
            string strLevelID     // page ID, document ID, batch ID
            );

        bool AddImageFile(
            string strImageFilePath,    // final output image file path - returned from GetValidFilePath function
            ref IMAGE_INFO info         // image information - batch ID, document ID, scan mode, side
            );

        /// <summary>
        /// At document level PluginImplement uploads the PDFs and then empties its temp folder; at
        /// batch level it deletes the folder.
        /// </summary>
        bool EndProcess(
            UInt32 nIndexLevel     // index level to be ended (image, page, document or batch)
            );

        void AbortProcess();

        /// <summary>
        /// The outputs are bit masks built from FILE_TYPE and BOFAPI_GROUPMODE flags, so several
        /// choices fit in one value.
        /// </summary>
        bool GetSupportedFileTypes(
            ref UInt32 nFileTypeAll,    // supported file type for BW&CG output images
            ref UInt32 nFileTypeBW,     // supported file type for BW images
            ref UInt32 nFileTypeCG,     // supported file type for CG images
            ref UInt32 nGroupModeAll,   // supported group mode for BW&GC output images
            ref UInt32 nGroupModeBW,    // supported group mode for BW image
            ref UInt32 nGroupModeCG     // supported group mode for CG image
            );

        bool SetOutputFileType(
            UInt32 nFileTypeAll,    // selected file type for all output images
            UInt32 nFileTypeBW,     // selected file type for BW images
            UInt32 nFileTypeCG,     // selected file type for CG images
            UInt32 nGroupModeAll,   // selected group mode for all output images
            UInt32 nGroupModeBW,    // selected group mode for BW images
            UInt32 nGroupModeCG     // selected group mode for CG images
            );

        /// <summary>
        /// PluginImplement answers with its temp folder path followed by its image counter as the
        /// file name.
        /// </summary>
        bool GetFilePathName(
            UInt32 nChannel,        // currently, only BOF_AP_ALL is supported
            ref string strFilePathFormula // image file name formula with query containing index keys defined in formula
            );

        bool SetFilePathName(
            UInt32 nChannel,        // currently, only BOF_AP_ALL is supported
            string strFilePathName  // final output image file path - BOF directory structure is already ensured
            );



    }
}
