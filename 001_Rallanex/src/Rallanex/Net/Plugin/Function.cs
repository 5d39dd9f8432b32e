/*
 * Implements the scanner host's plugin contract and keeps its state across the host's calls. At
 * batch start the plugin logs in to the cabinet service and keeps the token. Images are written
 * into a TempFolder under the host's output folder, which ClearIndexKey creates on its first call.
 * At each document end, uploadFiles resolves the folder and tab from index values and builds a
 * name from the key template. It then uploads every .pdf file in that folder, and the files are
 * deleted afterwards. Most failures go back to the host through the native SetError export, and
 * settings are a BinaryFormatter blob limited to ConfigData on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Cabinet.Portable;
using System.IO;
using System.Threading.Tasks;
using Cabinet.Portable.Models;
using System.Threading;
using Rallanex.Net.Plugin;

namespace Rallanex.Net.Plugin
{
    /// <summary>
    /// The C# index struct used to collect index keys and values in BOF batch process.
    /// </summary>
    public class IMAGE_INFO
    {
        /// <summary>
        /// The host fills this and passes it by ref to AddImageFile, which only counts the call and
        /// reads none of these fields.
        /// </summary>
        public UInt32 nID { get; set; }
        public UInt16 nScannedSide { get; set; }
        public UInt16 nCurrentSide { get; set; }
        public UInt32 nHWPartNo { get; set; }
        public UInt32 nSWPartNo { get; set; }
        public UInt16 nImageType { get; set; }
        public UInt32 nImageSeq { get; set; }
        public UInt32 nPageSeq { get; set; }
        public UInt32 nDocumentSeq { get; set; }
        public UInt32 nFlags { get; set; }
    }

    /// <summary>
    /// Level codes that the host passes to the index and process methods. They are sequential
    /// values 1 to 4 and are compared with ==, not combined as bit flags.
    /// </summary>
    public class BOFAPI_LEVEL
    {
        public const UInt32 LEVEL_IMAGE = 1;
        public const UInt32 LEVEL_PAGE = 2;
        public const UInt32 LEVEL_DOCUMENT = 3;
        public const UInt32 LEVEL_BATCH = 4;
    }

    /// <summary>
    /// Bit values: COLOR (0x03) equals BITONAL (0x01) OR GRAYSCALE (0x02).
    /// </summary>
    public class IMAGE_TYPE
    {
        public const UInt32 IMAGETYPE_UNKNOWN = 0x00;         // Un-known image type
        public const UInt32 IMAGETYPE_BITONAL = 0x01;          // Bitonal image
        public const UInt32 IMAGETYPE_GRAYSCALE = 0x01 << 1;       // 256-shade gray-scale image
        public const UInt32 IMAGETYPE_COLOR = 0x03;           // True color
    }

    /// <summary>
    /// FRONT is bit 0 and REAR is bit 1, so BOTH (0x03) is the two sides combined.
    /// </summary>
    public  class IMAGE_SIDE
    {
        public const UInt32 IMAGESIDE_UNKNOWN = 0x00;          // Unknown image side
        public const UInt32 IMAGESIDE_FRONT = 0x01;            // Front-side image
        public const UInt32 IMAGESIDE_REAR = 0x01 << 1;            // Rear-side image
        public const UInt32 IMAGESIDE_BOTH = 0x03;             // For bi-lateral image or page consolidated images
    }

    /// <summary>
    /// Channel numbers as passed to GetFilePathName and SetFilePathName; both methods ignore the
    /// value they receive.
    /// </summary>
    public class BOFAPI_CHANNEL
    {
         public const UInt32 BOFAPI_CHANNEL_ALL = 1;    // Single image file in color (all pixels)
         public const UInt32 BOFAPI_CHANNEL_BW = 2;     // Single image file that contains bitonal pixels only
         public const UInt32 BOFAPI_CHANNEL_CG = 3;     // Single image file that contains color and gray-scale pixels only
    }

    /// <summary>
    /// Single-bit flags (1, 2, 4, 8) meant to be OR-ed together; GetSupportedFileTypes combines all
    /// four into 15.
    /// </summary>
    public class BOFAPI_GROUPMODE
    {
        public const UInt32 BOFAPI_GROUPMODE_PAGE = 1;     // Each image is to be saved into a separate file
        public const UInt32 BOFAPI_GROUPMODE_DOCUMENT = 2; // All images within a document are to be saved into a single file
        public const UInt32 BOFAPI_GROUPMODE_BATCH = 4;    // All images in a batch are to be saved into a single file
        public const UInt32 BOFAPI_GROUPMODE_SINGLE = 8;   // All images in a plugin batch are to be saved into a single file
    }

    /// <summary>
    /// Indices for GetTextVariable. Only the output folder index is requested, by ClearIndexKey.
    /// </summary>
    public class TEXT_VARIABLE_INDEX
    {
        public const UInt32 BOFAPI_TV_OUTPUTFOLDERPATH = 0;    // Output folder
        public const UInt32 BOFAPI_TV_OUTPUTLISTFILEPATH = 1;  // Output list file
        public const UInt32 BOFAPI_TV_JOBNAME = 2;             // Job name
        public const UInt32 BOFAPI_TV_USERNAME = 3;            // User name
        public const UInt32 BOFAPI_TV_WORKSTATIONNAME = 4;     // Workstation host name
        public const UInt32 BOFAPI_TV_PARAMDIC = 5;             // Parameter Dict Json
    }

    /// <summary>
    /// Indices for GetDataVariable, which hands the number back through a 64-bit ref argument.
    /// </summary>
    public class DATA_VARIABLE_INDEX
    {
        public const UInt32 BOFAPI_DV_WORKSTATIONID = 0;
        public const UInt32 BOFAPI_DV_CREATETIMESTAMP = 1;
        public const UInt32 BOFAPI_DV_PROCESSTIMESTAMP = 2;
        public const UInt32 BOFAPI_DV_FIRSTDOCUMENTID = 3;
        public const UInt32 BOFAPI_DV_LASTDOCUMENTID = 4;
        public const UInt32 BOFAPI_DV_FRONTIMAGECOUNT = 5;
        public const UInt32 BOFAPI_DV_BLANKFRONTIMAGECOUNT = 6;
        public const UInt32 BOFAPI_DV_RESCANNEDFRONTIMAGECOUNT = 7;
        public const UInt32 BOFAPI_DV_DELETEDFRONTIMAGECOUNT = 8;
        public const UInt32 BOFAPI_DV_REARIMAGECOUNT = 9;
        public const UInt32 BOFAPI_DV_BLANKREARIMAGECOUNT = 10;
        public const UInt32 BOFAPI_DV_RESCANNEDREARIMAGECOUNT = 11;
        public const UInt32 BOFAPI_DV_DELETEDREARIMAGECOUNT = 12;
        public const UInt32 BOFAPI_DV_KCPRODUCTVERSION = 13;
    }

    /// <summary>
    /// Each type takes its own bit, so a set of supported types is declared by OR-ing them. PDF (2)
    /// with searchable PDF (4) gives 6.
    /// </summary>
    class FILE_TYPE
    {
        public const UInt32 BOFAPI_FILETYPE_NONE = 0x00000000;    //none
        public const UInt32 BOFAPI_FILETYPE_TIFF = 0x01;
        public const UInt32 BOFAPI_FILETYPE_PDF = 0x01 << 1;
        public const UInt32 BOFAPI_FILETYPE_SPDF = 0x01 << 2;     //  Searchable PDF 
        public const UInt32 BOFAPI_FILETYPE_JPEG = 0x01 << 3;
        public const UInt32 BOFAPI_FILETYPE_JPEG2000 = 0x01 << 4;
        public const UInt32 BOFAPI_FILETYPE_JBIG = 0x01 << 5;
        public const UInt32 BOFAPI_FILETYPE_GIF = (0x01 << 6);
        public const UInt32 BOFAPI_FILETYPE_PNG = (0x01 << 7);
        public const UInt32 BOFAPI_FILETYPE_BMP = (0x01 << 8);
        public const UInt32 BOFAPI_FILETYPE_TXT = (0x01 << 9);
        public const UInt32 BOFAPI_FILETYPE_RTF = (0x01 << 10);
        public const UInt32 BOFAPI_FILETYPE_DOC = (0x01 << 11);
        public const UInt32 BOFAPI_FILETYPE_XML = (0x01 << 12);
        public const UInt32 BOFAPI_FILETYPE_PDFD = (0x01 << 13);
    };

    /// <summary>
    /// Each AddIndexKey call creates one entry. The value stays null until SetIndexValue or
    /// ClearIndexValue writes it. The same key may appear in more than one entry.
    /// </summary>
    public class INDEX_ITEM
    {
        public UInt32 nIndexLevel;      // leve of indexes
        public string strIndexKey;      // index key defined by user
        public string strIndexValue;    // index value
    }

    /// <summary>
    /// The plugin implementation class. 
    /// </summary>
    public class PluginImplement : IPlugin
    {
        // Throw out caugth errors
        public const int LOGON_FAIL = 1;
        /// <summary>
        /// These values reach the host as error codes through SetErrorMessage. They are not
        /// numbered in group order (8 and 9 belong to the folder and tab lookups), so check
        /// existing values before adding a code.
        /// </summary>
        public const int LOGON_EXCETPION = 2;
        public const int LOGON_CONFUSED = 3;

        public const int GET_CABINET_ID_EXCEPTION = 4;
        public const int GET_FOLDER_ID_EXCEPTION = 5;
        public const int GET_FOLDER_ID_FAIL = 8;


        public const int GET_TAB_ID_EXCEPTION = 6;
        public const int GET_TAB_ID_FAIL = 9;

        public const int UPLOAD_FILE_EXCEPTION = 7;
        public const int DELETE_FILE_FAIL = 10;
        public const int NO_PDF_FILES_UPLOAD = 11;
        public const int LOAD_SETTINGS_EXCEPTION = 12;

        /// <summary>
        /// Stays empty until login succeeds at batch start. Every cabinet request in the lookups
        /// and in uploadFiles passes it, so those requests depend on BeginProcess at batch level
        /// having run first.
        /// </summary>
        public string Token;//a valid Token for login.Get it first then Upload PDF to cabinet.
        /// <summary>
        /// Stays null until DeserializeObject restores it or ShowModalUI creates it. login, the
        /// lookups and uploadFiles all read it assuming it is set.
        /// </summary>
        public ConfigData config;
        /// <summary>
        /// ClearIndexKey sets this to the TempFolder path with a trailing backslash, and
        /// DeleteDirectory sets it back to null once the folder is gone, so the next batch
        /// creates it again. GetFilePathName relies on that backslash when it appends a file name.
        /// </summary>
        private string strOutputFolder; // user-defined output folder
        private string strCurrentProcessFile; // Current batch file name
        /// <summary>
        /// Reset to 1 at batch start and increased for each added image; GetFilePathName uses it as
        /// the base file name.
        /// </summary>
        private UInt32 nImageCount;
        private string strBatchName;
        private bool abortProcess = false;

        /// <summary>
        /// the imported BOFAPI getting APIs.
        /// </summary>
        /// <param name="pAdatper">pAdatper - the BOF adapter pointer.</param>
        /// <param name="nIndex">nIndex - the request text variable index.</param>
        /// <returns></returns>
        /// <seealso cref="IPlugin.pAdatper"/>
        [DllImport(
            "BOF_ADAPTER.dpl",
            EntryPoint = "GetTextVariableByIndex",
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall,
            ExactSpelling = false)]
        [return: MarshalAs(UnmanagedType.BStr)]
        protected static extern string GetTextVariableByIndex(IntPtr pAdatper, UInt32 nIndex);

        /// <summary>
        /// GetDataVariable passes value by ref so the native side writes the 64-bit result in
        /// place.
        /// </summary>
        [DllImport(
            "BOF_ADAPTER.dpl",
            EntryPoint = "GetDataVariableByIndex",
            SetLastError = false,
            CharSet = CharSet.Unicode,
            ExactSpelling = false,
            CallingConvention = CallingConvention.StdCall)]
        protected static extern int GetDataVariableByIndex(
            IntPtr pAdatper,        // pointer to BOF adapter
            UInt32 nIndex,          // index of data variable
            ref UInt64 value);      // variable

     
        /// <summary>
        /// Every error report in this class goes through this export via SetErrorMessage, with the
        /// message marshaled as a Unicode string.
        /// </summary>
        [DllImport(
            "BOF_ADAPTER.dpl",
            EntryPoint = "SetError",
            SetLastError = false,
            CharSet = CharSet.Unicode,
            CallingConvention = CallingConvention.StdCall)]
        protected static extern int SetError(
            IntPtr pAdatper,   // pointer to BOF adapter
            UInt32 nErrorCode,      // error code
            string strMsg);        // error description

        /// <summary>
        /// the saved BOF adapter pointer 
        /// </summary>
        public IntPtr pAdatper
        {
            get;
            set;
        }

        /// <summary>
        /// the created indexes in BOF batch process.
        /// </summary>
        public List<INDEX_ITEM> indexItemList = new List<INDEX_ITEM>();


        /// <summary>
        /// The PluginImplement class constructor - the instance will be created when the plugin DLL is loaded.
        /// </summary>
        public PluginImplement()
        {
            // With no settings at first, SerializeConfiguration returns null until
            // DeserializeObject or ShowModalUI supplies a ConfigData.
            config = null;
        }


        /// <summary>
        /// The Cabinet plugin keeps credentials, Cabinet ID and select drawer information in the ssm file in Document Scan Profile.
        ///  When ADF begins scanning the document, the BOF driver will call this function to serialize the binary data to document scan profile.
        /// Then if the driver invoke the plugin next time se, the BOF driver angain call the DeserializeObject function to restore the ID information.
        /// Then the plugin is able to upload the scanned PDF to Cabinet without click "configuration" button in ADF GUI.
        /// </summary>
        /// <returns></returns>
        public byte[] SerializeConfiguration()
        {
            // Without settings there is no blob, so nothing is stored for an unconfigured plugin.
            if (config == null)
            {
                return null;
            }

            MemoryStream stream = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize(stream, config);
            stream.Position = 0;
            // GetBuffer returns the stream's backing array, which can be longer than the bytes
            // written. When reading back, BinaryFormatter stops at the end of the object graph, so
            // any extra trailing bytes are not read.
            byte[] bytes = stream.GetBuffer();
            stream.Read(bytes, 0, bytes.Length);
            stream.Close();

            return bytes;
        }
        /// <summary>
        /// Restore ID information when Plugin is being loaded, and there exists a ssm file associated with this scan job.
        /// </summary>
        /// <param name="bytes"></param>
        public void DeserializeObject(byte[] bytes)
        {
            Object obj = null;

            // With null input, config is set to null, and then new MemoryStream(null) throws
            // ArgumentNullException. The catch below reports it, and config ends up null.
            if (bytes == null)
            {
                config = null;
            }

            try
            {
                MemoryStream stream = new MemoryStream(bytes);
                stream.Position = 0;
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder accepts only ConfigData and resolves it in the running assembly,
                // whatever assembly name the blob records.
                formatter.Binder = new AllowAllAssemblyVersionsDeserializationBinder();
                obj = formatter.Deserialize(stream);
                stream.Close();

                // Any deserialization error lands in the catch below, which leaves config
                // unchanged and reports the error to the host as LOAD_SETTINGS_EXCEPTION.
                config = (ConfigData)obj;
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                this.SetErrorMessage(PluginImplement.LOAD_SETTINGS_EXCEPTION, err);

            }
        }

        /// <summary>
        /// Call the imported BOFAPI to get output path and Package created information.
        /// </summary>
        /// <param name="nIndex">nIndex - The varaible name</param>
        /// <returns></returns>
        protected string GetTextVariable(UInt32 nIndex)
        {
            string value = "";

            try
            {
                value = GetTextVariableByIndex(pAdatper, nIndex);

            }
            catch (Exception)
            {
                // A failed native call, for example when the adapter DLL cannot be loaded, yields
                // an empty string instead of an exception.
                value = "";
            }


            return value;
        }

        /// <summary>
        /// Call the imported BOFAPI to get a numerial variable.
        /// </summary>
        /// <param name="nIndex"> nIndex - The varaible name</param>
        /// <param name="value">value - the numerial value</param>
        /// <returns>True: success;False: fail</returns>
        protected bool GetDataVariable(UInt32 nIndex, ref UInt64 value)
        {
            // Always reports true. The result reaches the caller only through value, and the
            // native int return is dropped.
            GetDataVariableByIndex(pAdatper, nIndex, ref value);

            return true;
        }

        /// <summary>
        /// Call the imported BOFAPI to set error message when a error occured in batch process.
        /// </summary>
        /// <param name="nErrCode">nErrCode - the error code</param>
        /// <param name="strErrMsg">strErrMsg - the error message</param>
        /// <returns>True: success;False: fail</returns>
        protected bool SetErrorMessage(UInt32 nErrCode, string strErrMsg)
        {
            // Returns true whatever SetError itself returns.
            SetError(pAdatper, nErrCode, strErrMsg);

            return true;
        }

        /// <summary>
        /// Get plugin information which is used to show up in ADF GUI.
        /// </summary>
        /// <param name="strLanguage"> strLanguage - BOF program language, currently it is 3 char English abbreviation</param>
        /// <param name="strName">strName - name of the plugin</param>
        /// <param name="strDescription"> strDescription - description of the plugin</param>
        /// <param name="strCopyrigth"> strCopyrigth - copyright of the plugin</param>
        public void GetPluginInfo(
            string strLanguage,   // language: eng, zhs, cht, jpn, esn
            ref string strName,         // CP, HTTP, FTP, FILE
            ref string strDescription,
            ref string strCopyrigth)
        {
            // The same fixed strings are returned for every strLanguage.
            strName = "Cabinet";
            strDescription = "Batch ouput API";
            strCopyrigth = "Rallanex";
        }

        /// <summary>
        /// Show the plugin configuration GUI
        /// </summary>
        /// <returns></returns>
        public bool ShowModalUI()
        {
            // The fresh ConfigData is kept even if the dialog is cancelled, so afterwards
            // SerializeConfiguration returns bytes instead of null.
            if (config == null)
            {
                config = new ConfigData();
            }

            // The dialog receives the keys registered so far through AddIndexKey, including any
            // that ClearIndexKey has blanked to empty strings.
            List<string> IndexField = new List<string>();
            foreach (var item in this.indexItemList)
            {
                IndexField.Add(item.strIndexKey);
            }

            CFGUI dlg = new CFGUI(config, IndexField);
            dlg.StartPosition = FormStartPosition.CenterParent;
            DialogResult dlgResult = dlg.ShowDialog();
            if (DialogResult.OK == dlgResult)
            {
                // On OK the dialog's cfgData replaces config as a whole. On any other result
                // config stays the object passed to the dialog.
                this.config = dlg.cfgData;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Clear index key at nIndexLevel level.
        /// </summary>
        /// <param name="nIndexLevel">nIndexLevel - index level to be cleared</param>
        /// <returns></returns>
        public bool ClearIndexKey(
            UInt32 nIndexLevel    // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            )
        {

            string strTempFolderName = "TempFolder";


            // The temp folder is set up here, only while strOutputFolder is null, so it exists
            // before GetFilePathName builds paths into it. CreateDirectory does nothing if the
            // folder already exists.
            if (strOutputFolder == null)
            {
                //obtain output folder
                strOutputFolder = GetTextVariable(TEXT_VARIABLE_INDEX.BOFAPI_TV_OUTPUTFOLDERPATH);

                // With an empty output path, Path.Combine gives the relative "TempFolder", which
                // is then created under the process's current directory.
                string strCreateFolder = System.IO.Path.Combine(strOutputFolder, strTempFolderName);
                System.IO.Directory.CreateDirectory(strCreateFolder);
                // GetFilePathName concatenates the file name straight after this path, so the
                // separator must be added here. DeleteDirectory trims it again.
                strOutputFolder = strCreateFolder + @"\";
            }

            //discard index keys
            foreach (var item in this.indexItemList)
            {
                // Matching items keep their place in the list with an empty key. Later
                // SetIndexValue calls for the old key no longer reach them, and AddIndexKey
                // appends new items after them.
                if (nIndexLevel == item.nIndexLevel)
                {
                    item.strIndexKey = "";
                }
            }
            return true;
        }

        /// <summary>
        /// Add index key at nIndexLevel level.
        /// </summary>
        /// <param name="nIndexLevel">nIndexLevel - index level for index</param>
        /// <param name="strIndexKey">strIndexKey - index key to be added</param>
        /// <returns></returns>
        public bool AddIndexKey(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strIndexKey    // index key defined by user
            )
        {

            // Keys are not checked for duplicates. Adding an existing key at the same level
            // creates a second item, and SetIndexValue then writes to both.
            INDEX_ITEM indexItem = new INDEX_ITEM();
            indexItem.nIndexLevel = nIndexLevel;
            indexItem.strIndexKey = strIndexKey;

            this.indexItemList.Add(indexItem);
            return true;
        }

        /// <summary>
        /// Clear index value at nIndexLevel level.
        /// </summary>
        /// <param name="nIndexLevel">nIndexLevel - index level to be cleared</param>
        /// <returns></returns>
        public bool ClearIndexValue(
            UInt32 nIndexLevel    // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            )
        {
            // discard index value keys
            foreach (var item in this.indexItemList)
            {
                if (nIndexLevel == item.nIndexLevel)
                {
                    // Values become empty strings, not null, so uploadFiles sees "" for a key that
                    // got no value in this document.
                    item.strIndexValue = "";
                }
            }

            return true;
        }

        /// <summary>
        /// Get value based on the nIndexLevel and strIndexKey.
        /// </summary>
        /// <param name="nIndexLevel"> nIndexLevel - index level</param>
        /// <param name="strIndexKey">trIndexKey - index key</param>
        /// <param name="strIndexValue">strIndexValue -index value to be set</param>
        /// <returns></returns>
        public bool SetIndexValue(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strIndexKey,   // index key defined by user
            string strIndexValue  // index value
            )
        {


            foreach (var item in this.indexItemList)
            {
                // Both level and key must match exactly, case included. Every matching item is
                // updated, and an unknown key changes nothing but still returns true.
                if ((item.nIndexLevel == nIndexLevel)
                    && (item.strIndexKey == strIndexKey))
                {
                    item.strIndexValue = strIndexValue;
                }
            }


            return true;
        }



        /// <summary>
        /// BOF adapter calls this function to handle multi-index processing for scanned documents
        /// By multi-index we mean image, page, document and batch levels.
        /// </summary>
        /// <param name="nIndexLevel">nIndexLevel - index level</param>
        /// <param name="strLevelID"></param>
        /// <param name="strLevelName"></param>
        /// <returns></returns>
        public bool BeginProcess(
            UInt32 nIndexLevel,   // IMAGE_LEVEL, PAGE_LEVEL, DOCUMENT_LEVEL, BATCH_LEVEL
            string strLevelID,     // batch ID
            string strLevelName
            )
        {
            {
                bool rtn = true;

                // Only the batch level does work; every other level returns true without side
                // effects.
                switch (nIndexLevel)
                {
                    case BOFAPI_LEVEL.LEVEL_BATCH:
                        // Login happens once per batch and stores Token for the document-level
                        // uploads in EndProcess.
                        rtn = login();

                        if (!rtn)
                        {
                            // login has already reported its own code; this second SetError call
                            // passes LOGON_FAIL with a broader message.
                            this.SetErrorMessage(PluginImplement.LOGON_FAIL, "Login failed, Cabinet URL or Credentials incorrect");
                            
                        }
                        // The counter restarts at 1 for each batch even when login failed. The
                        // false result still goes back to the host.
                        nImageCount = 1;
                        abortProcess = false;

                        break;

                    case BOFAPI_LEVEL.LEVEL_PAGE:

                        break;

                    case BOFAPI_LEVEL.LEVEL_DOCUMENT:
                       
                        break;

                    case BOFAPI_LEVEL.LEVEL_IMAGE:

                        
                        break;

                }
                return rtn;
            }

        }

        /// <summary>
        /// Login Cabinet with username and password.
        /// 
        /// </summary>
        /// <returns>Return true is success, otherwise fails.</returns>
        public bool login()
        {
            // Any exception, including one from a null config or from waiting on the task, is
            // reported as LOGON_EXCETPION with the exception's message.
            try
            {
                //clsSession is the API object to interact with Cabinet
                clsSession session = new clsSession();
                string username = config.username;
                string password = config.password;
                string cabinetURL = config.cabinetURL;
                string connectTo = config.ConnectTo;
                // Reading Result below blocks the calling thread until the login request finishes.
                Task<SessionModel> taskSessionModel = session.LoginAsync(cabinetURL, username, password, connectTo, "");
                if (!string.IsNullOrWhiteSpace(taskSessionModel.Result.Token))
                {
                    // The library answers a refused login with the token "LoginFailed"; it is
                    // treated as a rejection and is not stored.
                    if (taskSessionModel.Result.Token == "LoginFailed")
                    {
                        this.SetErrorMessage(PluginImplement.LOGON_FAIL, "Login Failed");  
                        return false;
                    }

                    // The token is kept for every later cabinet request in this batch.
                    this.Token = taskSessionModel.Result.Token;

                    return true;
                }
                else
                {
                    // A null, empty or whitespace-only token counts as an unclear reply, and Token
                    // keeps its previous value.
                    this.SetErrorMessage(PluginImplement.LOGON_CONFUSED, "Login confused");
                    return false;
                }

            }
            catch (Exception ex)
            {
                this.SetErrorMessage(PluginImplement.LOGON_EXCETPION, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Get selected cabinetID from configData.
        /// </summary>
        /// <returns>cabinetID</returns>
        public int getCabinetID()
        {
            // Returns the cabinet chosen in the settings; no request to the service is made.
            return config.cabinetID;
        }

        /// <summary>
        /// Locate folder by iterate all folders in drawer and find the desire folder by matching the folder index field and value.
        /// </summary>
        /// <returns>Returns folder ID whose index value equals to with scanned barcode value.
        ///  if not find a match folder, returns -1. </returns>
        public int getFolderID(string indexValue, string cabinetFolderIndexField)
        {
            int folderID;

            try
            {
                int cabinetID = config.cabinetID;
                CancellationToken cancellationToken = default(CancellationToken);
                clsFolder clsFolder = new clsFolder();
                // Only the folders returned by this one call, those holding the scanned value,
                // are examined. A default CancellationToken means the request cannot be cancelled.
                Task<List<FolderModel>> taskFolderModel = clsFolder.GetFoldersAsync(config.cabinetURL, this.Token, cancellationToken, cabinetID, indexValue, 1, 50, -1, "");


                foreach (var item in taskFolderModel.Result)
                {
                    // One extra request per folder fetches its indexes, so the lookup cost grows
                    // with the number of folders returned.
                    Task<FolderInfoModel> taskfolderInfoModel = clsFolder.GetFolderInfoAsync(config.cabinetURL, this.Token, cancellationToken, config.cabinetID, item.FolderID);
                    List<FolderInfoModel.FolderInfoIndexesModel> folderIndexes = taskfolderInfoModel.Result.FolderIndexes;
                    foreach (var index in folderIndexes)
                    {
                        // Index name and value must both match exactly, case included. The first
                        // matching folder in the returned order wins.
                        if(index.IndexName==cabinetFolderIndexField&&index.IndexValue==indexValue)
                        {
                            return item.FolderID;
                        }
                    }

                }
                //if the indexValue is not in the Cabinet folder Index.
                if (config.createNewFolder)
                {
                    // Exceptions thrown while creating the folder are caught below as well and
                    // turn into -1 with GET_FOLDER_ID_EXCEPTION.
                    folderID = createNewFolder(indexValue,cabinetFolderIndexField);
                    return folderID;
                }
                else
                {
                    folderID = -1;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a null config or a failed request, gives -1. uploadFiles
                // then adds its own GET_FOLDER_ID_FAIL report.
                this.SetErrorMessage(PluginImplement.GET_FOLDER_ID_EXCEPTION, e.Message);

                folderID = -1;
            }
            return folderID;
        }
        /// <summary>
        ///  If index value couldn't be found in the selected Cabinet, then create a new folder and use the index value as the new folder name.
        /// </summary>
        /// <param name="indexValue"></param>
        /// <param name="cabinetFolderIndexField"></param>
        /// <returns> return the new folder ID</returns>
        public int createNewFolder(string indexValue,string cabinetFolderIndexField)
        {
            // Throws on any service error and relies on the catch in getFolderID. Each index the
            // cabinet defines gets exactly one "ID|value" entry, built in the loop below.
            clsIndex clsIndex = new clsIndex();
            clsFolder folder = new clsFolder();
            FolderCreateEditModel NewFolder = new FolderCreateEditModel();
            NewFolder.CabinetID = config.cabinetID;
            NewFolder.Indexes = new List<string>();

            string IndexString = indexValue;
            // All index definitions of the cabinet are fetched so that the new folder carries an
            // entry for each of them.
            Task<List<IndiciesModel>> taskIndicies = clsIndex.GetIndiciesAsync(config.cabinetURL, this.Token, config.cabinetID);
            //generate a list of NewFolder.Indexes
            foreach (var item in taskIndicies.Result)
            {
                if(item.Name== cabinetFolderIndexField)
                {
                    // The configured folder index receives the scanned value, cut to its first 75
                    // characters; an 80-character value keeps characters 0 to 74.
                    if (IndexString.Length > 75)
                    {
                        IndexString = IndexString.Substring(0, 75);
                    }
                    // Entries take the form "IndexID|value"; IndexID 7 with value "A100" gives
                    // "7|A100".
                    NewFolder.Indexes.Add(string.Format("{0}|{1}", item.IndexID.ToString(),IndexString));
                }
                else if(item.Name.Contains("#")|| item.Name == "Name")
                { 
                    // Indexes whose name contains "#" or equals "Name" get a new GUID string, so
                    // each created folder holds a distinct value there. The scanned field takes
                    // precedence because it is tested first.
                    Guid guid = Guid.NewGuid();
                    NewFolder.Indexes.Add(string.Format("{0}|{1}", item.IndexID.ToString(), guid.ToString()));
                }
                else
                {
                    // Every other index is sent with nothing after the separator, for example
                    // "7|".
                    NewFolder.Indexes.Add(string.Format("{0}|{1}", item.IndexID.ToString(), ""));
                }

            }
            Task<int> taskInt = folder.AddFolderAsync(config.cabinetURL, this.Token, NewFolder);
            // WaitAny on the single task just blocks until it completes. Result then gives the new
            // folder's ID or rethrows a failure wrapped in AggregateException.
            Task.WaitAny(taskInt);
            return (taskInt.Result);
        }

        /// <summary>
        /// Find the tab in the Cabinet drawer by its name, or by its ID when the tab is manually selected.
        /// </summary>
        /// <param name="indexValue"></param>
        /// <param name="cabinetID"></param>
        /// <returns>return the tab id</returns>
        public int getTabID(string indexValue,int cabinetID)
        {
            // Stays -1 when no tab matches or the request fails, and uploadFiles treats -1 as not
            // found.
            int tabID = -1;

            try
            {
                clsTab clsTab = new clsTab();
                // All tabs of the cabinet are fetched in one call and searched in the returned
                // order.
                Task<TabModel[]> taskTabModel = clsTab.GetTabsAsync(config.cabinetURL, this.Token, cabinetID);
                if (!config.manualTabSelected)
                {
                    // In automatic mode only the tab name is compared, exactly and
                    // case-sensitively.
                    foreach (TabModel item in taskTabModel.Result)
                    {
                        if (item.Name == indexValue)
                        {
                            return item.TabID;
                        }
                    }
                }
                else if(config.manualTabSelected)
                {
                    foreach (TabModel item in taskTabModel.Result)
                    {
                        if (item.Name == indexValue)
                        {
                            return item.TabID;

                        }
                        else if(item.TabID+""==indexValue)
                        {
                            // In manual mode the value may also be the tab's ID as text: "42"
                            // matches a tab whose TabID is 42 even if its name differs. The first
                            // tab in the list that passes either test wins.
                            return item.TabID;
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                tabID = -1;
                // The exception is reported as GET_TAB_ID_EXCEPTION, and the caller additionally
                // reports GET_TAB_ID_FAIL.
                this.SetErrorMessage(GET_TAB_ID_EXCEPTION, ex.Message);
            }
            return tabID;
        }

        /// <summary>
        /// Upload PDF to Cabinet drawer. A Cabinet drawer is a collection of folders and the folders have a restricted format and numbers of index fields.
        /// </summary>
        /// <returns>Returns true if the PDF is uploaded successfully, otherwise fails.</returns>
        //Upload the PDF files into the selected drawer and folder in configData object
        public bool uploadFiles()
        {
            // Returns false after reporting the first problem it meets. The steps run in this
            // order: folder and tab lookup, then building the name, then uploading each PDF.
            bool success = true;
            int cabinetID = this.getCabinetID();
            // If no index item carries folderIndexField, folderID stays -1, and that -1 is passed
            // to the upload as it stands.
            int folderID= -1;
            int tabID = -1;
            string docName = config.documentName;
            // The template becomes a key list: "<Invoice><Code>" turns into "<Invoice,Code>" here,
            // into "Invoice,Code" after the next two lines, and then splits into Invoice and Code.
            docName = docName.Replace(">" + "<", ",");
            docName = docName.Replace(">", "");
            docName = docName.Replace("<", "");
            // Keys written with commas also work, and spaces around them are trimmed later. A null
            // documentName throws NullReferenceException to the host here.
            string[] documentNameSplit = docName.Split(',');
            List<string> keyValue = new List<string>();
            // Makes the automatic tab lookup run once per call, while handling the first index
            // item, whatever that item's key is.
            bool tabLookedUp = false;
            foreach(INDEX_ITEM item in indexItemList)
            {
                // Exact key match. If several items share the key, each one triggers a lookup and
                // the last one sets folderID.
                if(item.strIndexKey== config.folderIndexField)
                {
                    // config.cabinetFolderIndex names the cabinet's index field that is compared
                    // with the scanned value.
                    folderID = getFolderID(item.strIndexValue,config.cabinetFolderIndex);
                    if(-1== folderID)
                    {
                        string err;
                        // The message depends on the setting because with createNewFolder a -1
                        // means creation failed, not that no folder was found.
                        if (config.createNewFolder)
                        {
                            err = String.Format("Create new folder named {0} failed",item.strIndexValue);
                        }
                        else
                        {
                            err = String.Format("Can not find folder named {0} failed", item.strIndexValue);
                        }
                        this.SetErrorMessage(PluginImplement.GET_FOLDER_ID_FAIL,err);
                        success = false;
                        return success;
                    }
                }
                // Without manual selection the tab comes from the fixed actualTabName, not from
                // scanned data.
                if (!config.manualTabSelected)
                {
                    if (tabLookedUp == false)
                    {
                        // This lookup runs while handling the first index item, so an empty index
                        // list skips it, tabID stays -1 and the check after the loop fails the
                        // document.
                        tabID = getTabID(config.actualTabName, cabinetID);
                        if (-1 == tabID)
                        {
                            string err = String.Format("Create new tab named {0} failed", config.actualTabName);
                            this.SetErrorMessage(PluginImplement.GET_TAB_ID_FAIL, err);
                            success = false;
                            return success;
                        }
                        tabLookedUp = true;
                    }

                }
                else
                {
                    // In manual mode the tab comes from the value under tabIndexField. When
                    // several items carry that key, the last lookup wins, even a failed one.
                    if(item.strIndexKey== config.tabIndexField)
                        tabID = getTabID(item.strIndexValue, cabinetID);
                }
            }


            // The check waits until after the loop because the tab key may sit anywhere in the
            // list; without manual selection it is reached with -1 only when the list is empty.
            if (-1==tabID)
            {
                string err = String.Format("Can not find tab reference index {0} failed", config.manualTabSelected ? config.tabIndexField : config.actualTabName);
                this.SetErrorMessage(PluginImplement.GET_TAB_ID_FAIL, err);
                success = false;
                return success;
            }

            // Values are appended in template order. A template key with no matching item adds
            // nothing, and a key held by several items adds each of their values.
            foreach (string item in documentNameSplit)
            {
                string index = item.Trim();
                foreach (INDEX_ITEM index_item in indexItemList)
                {
                    if (index_item.strIndexKey == index)
                    {
                        keyValue.Add(index_item.strIndexValue);
                    }
                }
            }
            try
            {
                string cabinetUrl = this.config.cabinetURL;
                // Values are joined with no separator, so Invoice=123 and Code=AB give "123AB".
                // With no matched keys the name is an empty string.
                string nameOfDocument = String.Join("",keyValue.ToArray());
                int pdfCount = 0;
                // Every file now in the temp folder is considered. EndProcess empties the folder
                // after each document, so normally only this document's output is present.
                string[] files = Directory.GetFiles(strOutputFolder);
                foreach (var item in files)
                {
                    string[] splitFileType = item.Split('.');
                    // The test takes the text after the last dot and compares it case-sensitively,
                    // so "1.pdf" is uploaded and "1.PDF" is not.
                    if (splitFileType[splitFileType.Length - 1] == "pdf")
                    {
                        // The using block closes the file also when the extension request or the
                        // upload throws, so the cleanup can delete it.
                        using (FileStream stream = new FileStream(item, FileMode.Open))
                        {
                            clsManagers extension = new clsManagers();
                            // The extension ID is requested again for each PDF.
                            Task<ExtensionModel> taskExtensionModel = extension.GetExtensionAsync(cabinetUrl, this.Token, "pdf");

                            int extensionID = taskExtensionModel.Result.ExtensionID;
                            clsDocument document = new clsDocument();

                            // Every PDF of the document goes up under the same name into the resolved
                            // cabinet, folder and tab. The other numeric arguments are passed as they
                            // stand.
                            Task<int> taskInt = document.AddDocumentAsync(cabinetUrl, this.Token, cabinetID, folderID, tabID, extensionID, 12, 0, 1, 0, 0, nameOfDocument, ".pdf", stream);

                            // Waiting on each upload makes files go up one after another, and a
                            // failed upload throws into the catch below.
                            taskInt.Wait();
                        
                            pdfCount++;
                            stream.Close();
                        }
                    }
                }
                // A folder that is empty or holds no .pdf files makes the document fail.
                if (pdfCount == 0)
                {
                    this.SetErrorMessage(PluginImplement.NO_PDF_FILES_UPLOAD, "No PDF file could be uploaded to Cabinet");
                    success = false;
                }

            }
            catch (Exception)
            {
                // Any exception, including a null output folder in GetFiles, gives the same
                // generic message. PDFs already sent stay in the cabinet.
                this.SetErrorMessage(PluginImplement.UPLOAD_FILE_EXCEPTION, "Upload file to Cabinet failed");
                success = false;
            }

            return success;
        }



        /// <summary>
        /// BOF adapter calls this function to add a single image file
        /// </summary>
        /// <param name="strImageFilePath">strImageFilePath - image file path</param>
        /// <param name="info">info - image info</param>
        /// <returns></returns>
        public bool AddImageFile(
            string strImageFilePath,    // final output image file path - returned from GetValidFilePath function
            ref IMAGE_INFO info         // image information - batch ID, document ID, scan mode, side
            )
        {
            // count images
            nImageCount++;

            // The path and image info are not used. Only the counter changes, and it feeds the
            // next name that GetFilePathName builds.
            return true;
        }

        /// <summary>
        /// Delete all the files in temporary folder.
        /// </summary>
        /// <returns></returns>
        public bool DeleteDirectory()
        {
            try
            {
                // The trailing backslash added by ClearIndexKey is dropped before the folder
                // itself is deleted.
                string path = strOutputFolder.TrimEnd('\\');
                Array.ForEach(Directory.GetFiles(strOutputFolder), File.Delete);
                // Directory.Delete without recursion needs an empty folder, so the files go first.
                // A subfolder or an undeletable file throws and is reported as DELETE_FILE_FAIL.
                Directory.Delete(path);
                strOutputFolder = null;
                return true;
            }
            catch (Exception e)
            {
                this.SetErrorMessage(PluginImplement.DELETE_FILE_FAIL, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Empties the temp folder but keeps it, so later documents in the same batch can write
        /// into it again. Failures report DELETE_FILE_FAIL and return false.
        /// </summary>
        public bool DeleteFilesInTempFolder()
        {
            try
            {
                Array.ForEach(Directory.GetFiles(strOutputFolder), File.Delete);
                return true;
            }
            catch (Exception e)
            {
                this.SetErrorMessage(PluginImplement.DELETE_FILE_FAIL, e.Message);
                return false;
            }
        }

        /// <summary>
        /// BOF adapter uses this function to handle end of multi-level index processing
        /// </summary>
        /// <param name="nIndexLevel"> nIndexLevel - index level to be ended (image, page, document or batch)</param>
        /// <returns></returns>
        public bool EndProcess(
            UInt32 nIndexLevel     // index level to be ended (image, page, document or batch)
            )
        {
            bool rtn = true;

            switch (nIndexLevel)
            {
                case BOFAPI_LEVEL.LEVEL_BATCH:
                    // At batch end the folder is removed, and the result of that removal is what
                    // the host gets back.
                    rtn = DeleteDirectory();

                    break;
                // The upload must come before cleanup because uploadFiles reads the PDFs from the
                // temp folder. Cleanup runs even when the upload failed, and only the upload
                // result is returned.
                case BOFAPI_LEVEL.LEVEL_DOCUMENT:

                    //Here push files into the cabinet, unless the batch was aborted
                    if (!abortProcess)
                        rtn = uploadFiles();

                    //we don't delete the director here, so we can push image files into the cabinet
                    //Need to clear these image which have been uploaded into the cabinet each time we end the document.
                    DeleteFilesInTempFolder();
                    break;

                case BOFAPI_LEVEL.LEVEL_PAGE:

                    break;

                case BOFAPI_LEVEL.LEVEL_IMAGE:

                    break;
            }

            return rtn;
        }

        /// <summary>
        /// BOF adapter calls this function to abort batch process
        /// </summary>
        public void AbortProcess()
        {
            abortProcess = true;
        }
        /// <summary>
        ///  BOF adapter calls this function to know what file types the plugin supports
        /// </summary>
        /// <param name="nFileTypeAll">nFileTypeAll - Supported file type for BW&CG output images</param>
        /// <param name="nFileTypeBW">nFileTypeBW - Supported file type for BW Images</param>
        /// <param name="nFileTypeCG">nFileTypeCG - Supported file type for CG Images</param>
        /// <param name="nGroupModeAll">nGroupModeAll - Supported group mode for BW&GC output images</param>
        /// <param name="nGroupModeBW">nGroupModeBW - Supported group mode for BW image</param>
        /// <param name="nGroupModeCG">nGroupModeCG - Supported group mode for BW image</param>
        /// <returns></returns>
        public bool GetSupportedFileTypes(
            ref UInt32 nFileTypeAll,    // supported file type for BW&CG output images
            ref UInt32 nFileTypeBW,     // supported file type for BW images
            ref UInt32 nFileTypeCG,     // supported file type for CG images
            ref UInt32 nGroupModeAll,   // supported group mode for BW&GC output images
            ref UInt32 nGroupModeBW,    // supported group mode for BW image
            ref UInt32 nGroupModeCG     // supported group mode for CG image
            )
        {
            // PDF (2) OR searchable PDF (4) gives 6, offered for every channel.
            nFileTypeAll = nFileTypeBW = nFileTypeCG = FILE_TYPE.BOFAPI_FILETYPE_PDF | FILE_TYPE.BOFAPI_FILETYPE_SPDF;
            // All four group modes are accepted: 1 | 2 | 4 | 8 = 15.
            nGroupModeAll = nGroupModeBW = nGroupModeCG = BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_PAGE
                | BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_DOCUMENT
                | BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_BATCH
                | BOFAPI_GROUPMODE.BOFAPI_GROUPMODE_SINGLE;
            return true;
        }

        /// <summary>
        /// BOF adapter calls this function to inform plugin of file type user chose
        /// </summary>
        /// <param name="nFileTypeAll">nFileTypeAll - Supported file type for BW&CG output images</param>
        /// <param name="nFileTypeBW">nFileTypeBW - Supported file type for BW Images</param>
        /// <param name="nFileTypeCG">nFileTypeCG - Supported file type for CG Images</param>
        /// <param name="nGroupModeAll">nGroupModeAll - Supported group mode for BW&GC output images</param>
        /// <param name="nGroupModeBW">nGroupModeBW - Supported group mode for BW image</param>
        /// <param name="nGroupModeCG">nGroupModeCG - Supported group mode for CG image</param>
        /// <returns></returns>
        public bool SetOutputFileType(
            UInt32 nFileTypeAll,    // selected file type for all output images
            UInt32 nFileTypeBW,     // selected file type for BW images
            UInt32 nFileTypeCG,     // selected file type for CG images
            UInt32 nGroupModeAll,   // selected group mode for all output images
            UInt32 nGroupModeBW,    // selected group mode for BW images
            UInt32 nGroupModeCG     // selected group mode for CG images
            )
        {
            // The host's choice is accepted without being stored; uploadFiles picks files by the
            // .pdf extension instead.
            return true;
        }



        /// <summary>
        /// BOF adapter calls these two functions alternatively to add a single image file
        /// </summary>
        /// <param name="nChannel"></param>
        /// <param name="strFilePathFormula"></param>
        /// <returns></returns>
        public bool GetFilePathName(
            UInt32 nChannel,        // currently, only BOF_AP_ALL is supported
            ref string strFilePathFormula // image file name formula with query containing index keys defined in formula
            )
        {
            // With nImageCount 3 and output folder C:\out\TempFolder\ this yields
            // "C:\out\TempFolder\3<DEFAULT_EXT>", and the token is handed to the host unexpanded.
            // A null strOutputFolder concatenates as empty, giving "3<DEFAULT_EXT>".
            strFilePathFormula = String.Format("{0}", nImageCount);
            strFilePathFormula = strOutputFolder + strFilePathFormula + @"<DEFAULT_EXT>";
            return true;
        }

        /// <summary>
        /// BOF adapter calls these two functions alternatively to add a single image file
        /// </summary>
        /// <param name="nChannel"></param>
        /// <param name="strFilePathName"></param>
        /// <returns></returns>
        public bool SetFilePathName(
            UInt32 nChannel,        // currently, only BOF_AP_ALL is supported
            string strFilePathName  // final output image file path - BOF directory structure is already ensured
            )
        {
            // Records the final path the host chose for the current file.
            strCurrentProcessFile = strFilePathName;
            return true;
        }

        /// <summary>
        /// Write debug information in pluginprocess.log 
        /// </summary>
        /// <param name="strLine"></param>
        protected void Log_Process_Steps(string strLine)
        {
            // Logging starts only after ClearIndexKey has set the output folder. The log name is
            // relative, so the file lands in the process's current directory, not in the temp
            // folder.
            if (strOutputFolder != null)
            {
                StreamWriter sw = File.AppendText("pluginprocess.log");
                sw.WriteLine(strLine);
                sw.Flush();
                sw.Close();
            }
        }
    }

    /// <summary>
    /// This class is used to save the Cabinet configuration file to profile's ssm file and restore it next time plugin is invoked.
    /// </summary>
    public class AllowAllAssemblyVersionsDeserializationBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Whatever assembly name is recorded in the data, it is replaced by the running assembly's
        /// full name, so the type always resolves here.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize = null;
            string ExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly().FullName;
            assemblyName = ExecutingAssembly;//replacement assemblyName
            // Only ConfigData may be created. Any other type name stops deserialization with
            // SerializationException, which DeserializeObject catches.
            if (typeName != typeof(ConfigData).FullName)
            {
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in configuration data");
            }
            // Type.GetType with a string name returns null instead of throwing when the name
            // cannot be resolved.
            typeToDeserialize = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            return typeToDeserialize;
        }
    }
}
