/*
 * Wraps the document endpoints of a Cabinet server behind one async method per operation: upload,
 * check-in, download, lookup, listing, titles, tabs, keywords, external keys, deletion and
 * permission checks. Almost every method follows the same path. It builds a URL from the server
 * address (used verbatim) and an escaped token, sends the request with its own new HttpClient, and
 * reads the whole body as a string. It then passes status and body to
 * clsCabinetCommon.CheckResponseForError. When that returns false, the body is parsed into the
 * result. When it returns true, the method returns a fallback of null, 0, false or empty. The two
 * uploads share CreateFileContent, and the download pushes bytes through CopyStream.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using static Cabinet.Portable.Models.TemplateModel.DocumentSegments;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of servers and tokens. No call depends
    /// on an earlier one, and methods may run concurrently.
    /// </summary>
    public class clsDocument
    {
        /// <summary>
        /// Builds the single multipart part that both upload methods send. The server sees it as
        /// the form field "files", with the given file name. The content wraps the caller's stream
        /// itself, without copying it, so the stream must stay open until the request has been
        /// sent.
        /// </summary>
        private StreamContent CreateFileContent(Stream stream, string fileName, string contentType)
        {
            // Rewinds so that a stream that was just written or already read is sent from its
            // first byte. Setting Position requires a seekable stream; a network or other
            // forward-only stream throws here.
            stream.Position = 0;
            var fileContent = new StreamContent(stream);
            // The field name and file name are wrapped in literal double quotes because some
            // multipart parsers expect quoted parameters. A file name that itself contains a quote
            // is not escaped.
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
            {
                Name = "\"files\"",
                FileName = "\"" + fileName + "\""
            };
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);

            return fileContent;
        }

        /// <summary>
        /// Uploads a new document in one POST and returns the id the server assigns. A result of 0
        /// means CheckResponseForError reported a problem. The URL uses numbered placeholders, so
        /// the order of the String.Format arguments must match the indices {0} to {12}.
        /// </summary>
        public async Task<int> AddDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, int TabID, int ExtensionID, int ManagerID, int ParentID, int SecurityID, int TemplateID, int RetentionID, string Title, string ExtensionName, Stream FileStream)
        {
            var UploadURL = new StringBuilder();
            UploadURL.Append("{0}/transfer/FileTransfer.aspx");
            UploadURL.Append("?Action={1}");
            UploadURL.Append("&Token={2}");
            UploadURL.Append("&CabinetID={3}");
            UploadURL.Append("&FolderID={4}");
            UploadURL.Append("&Title={5}");
            UploadURL.Append("&ManagerID={6}");
            UploadURL.Append("&ExtensionID={7}");
            UploadURL.Append("&ParentID={8}");
            UploadURL.Append("&TabID={9}");
            UploadURL.Append("&SecurityID={10}");
            UploadURL.Append("&TemplateID={11}");
            UploadURL.Append("&RetentionID={12}");

            // Only Token and Title are escaped, because they are the only free-text values; the
            // rest are ints. CabinetServerURL is inserted as given and should carry no trailing
            // slash, or the path gets a double slash.
            var pURL = new Uri(String.Format(UploadURL.ToString(), CabinetServerURL, "createdocument", Uri.EscapeDataString(Token), CabinetID, FolderID, Uri.EscapeDataString(Title), ManagerID, ExtensionID, ParentID, TabID, SecurityID, TemplateID, RetentionID));

            HttpClient client = new HttpClient();

            using (MultipartFormDataContent form = new MultipartFormDataContent())
            {
                // The upload's file name is derived from the title by trimming it and removing
                // every space, so " Annual Report " becomes "AnnualReport". The MIME type is
                // always the generic binary type, whatever the document is.
                form.Add(CreateFileContent(FileStream, Title.Trim().Replace(" ", ""), "application/octet-stream"));

                var result = await client.PostAsync(pURL, form);
                var strResponseContent = await result.Content.ReadAsStringAsync();

                if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
                {
                    // The new id comes from the response header named DocumentID, not from the
                    // body. If that header is missing, GetValues throws InvalidOperationException,
                    // and a non-numeric value makes Convert.ToInt32 throw FormatException.
                    return Convert.ToInt32(result.Headers.GetValues("DocumentID").ToArray()[0]);
                }
                else
                {
                    // Disposing the form at the end of the using block also disposes its
                    // StreamContent, and with it the caller's FileStream, on both branches.
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uploads a new version of an existing document. There are three outcomes: true on an
        /// exact success body, false when CheckResponseForError flags the response, and an
        /// exception for any other body.
        /// </summary>
        public async Task<bool> CheckInDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, string Remarks, string FileExtension, Stream FileStream)
        {
            var CheckInURL = new StringBuilder();
            CheckInURL.Append("{0}/transfer/FileTransfer.aspx");
            CheckInURL.Append("?Action={1}");
            CheckInURL.Append("&Token={2}");
            CheckInURL.Append("&CabinetID={3}");
            CheckInURL.Append("&DocumentID={4}");
            CheckInURL.Append("&Remarks={5}");
            CheckInURL.Append("&FileExtension={6}");

            var pURL = new Uri(String.Format(CheckInURL.ToString(), CabinetServerURL, "checkindocument", Uri.EscapeDataString(Token), CabinetID, DocumentID, Uri.EscapeDataString(Remarks), Uri.EscapeDataString(FileExtension)));

            HttpClient client = new HttpClient();

            using (MultipartFormDataContent form = new MultipartFormDataContent())
            {
                // The upload's file name is synthesised from the ids rather than taken from the
                // file. For CabinetID 3 and DocumentID 42 it becomes "CabinetID3DocumentID42".
                form.Add(CreateFileContent(FileStream, string.Format("CabinetID{0}DocumentID{1}", CabinetID, DocumentID), "application/octet-stream"));

                var result = await client.PostAsync(pURL, form);
                var strResponseContent = await result.Content.ReadAsStringAsync();

                if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
                {
                    // The comparison is exact and case-sensitive. A body such as
                    // "checkinsucceeded" or "CheckInSucceeded\n" falls to the throw, and the
                    // server's text becomes the exception message.
                    if (strResponseContent == "CheckInSucceeded")
                    {
                        return true;
                    }
                    else
                    {
                        throw new Exception(strResponseContent);
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Receives the number of bytes copied so far and the total expected length, both in bytes.
        /// </summary>
        public delegate void ProgressCallback(long position, long total);
        /// <summary>
        /// Copies input to output in 16 KB chunks until Read returns 0. It blocks the calling
        /// thread for the whole transfer. The output is left positioned at its end; rewinding it is
        /// the caller's job.
        /// </summary>
        public void CopyStream(Stream input, MemoryStream output, ProgressCallback progressCallback, long TotalLength)
        {
            var buffer = new byte[16 * 1024];
            int read;
            var CurrentPosition = 0;

            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                CurrentPosition += read;
                output.Write(buffer, 0, read);
                // The callback fires after every chunk, so the last call reports the full length.
                if (progressCallback != null)
                {
                    progressCallback(CurrentPosition, TotalLength);
                }
            }

        }

        /// <summary>
        /// Downloads the current file of a document fully into memory and returns a MemoryStream
        /// positioned at 0. An error status goes to CheckResponseForError instead of being copied,
        /// and null is returned when it flags the response.
        /// </summary>
        public async Task<Stream> DownloadDocumentAsync(string CabinetServerURL, string Token, DocumentModel Document, ProgressCallback progress)
        {
            try
            {
                var DownloadURL = new StringBuilder();
                DownloadURL.Append("{0}/transfer/FileTransfer.aspx");
                DownloadURL.Append("?Action={1}");
                DownloadURL.Append("&Token={2}");
                DownloadURL.Append("&CabinetID={3}");
                DownloadURL.Append("&DocumentID={4}");
                DownloadURL.Append("&VersionID={5}");
                DownloadURL.Append("&FileExtension={6}");

                // The version is always sent as the literal "-1". Document.ExtensionName goes into
                // the query unescaped, so it must already be URL-safe.
                var pURL = new Uri(String.Format(DownloadURL.ToString(), CabinetServerURL, "getdocument", Uri.EscapeDataString(Token), Document.CabinetID, Document.DocumentID, "-1", (Document.ExtensionName)));

                HttpClient httpClient = new HttpClient();
                // ResponseHeadersRead makes the call return once the headers arrive, so
                // Content-Length is known before the body is read and the body is read only once,
                // into the MemoryStream.
                var response = await httpClient.GetAsync(pURL, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);
                if (!response.IsSuccessStatusCode && clsCabinetCommon.CheckResponseForError(response, await response.Content.ReadAsStringAsync()))
                    return null;

                var ms = new MemoryStream();
                // Requires a Content-Length header. Without one, ContentLength is null and reading
                // .Value throws InvalidOperationException before any bytes are copied.
                CopyStream(await response.Content.ReadAsStreamAsync(), ms, progress, response.Content.Headers.ContentLength.Value);
                // Rewinds so that the caller reads the downloaded bytes from the start instead of
                // getting an empty read at the end.
                ms.Position = 0;

                return ms;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so this try/catch leaves the
                // exceptions the caller sees unchanged.
                throw;
            }
        }

        /// <summary>
        /// Fetches one document by id. Returns null when CheckResponseForError flags the response.
        /// </summary>
        public async Task<DocumentModel> GetDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            var pURL = new Uri(string.Format("{0}/api/document/GetDocument?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The endpoint answers with a JSON array even for one id, and only the first
                // element is used. An empty array makes Documents[0] throw
                // ArgumentOutOfRangeException. CabinetID is overwritten with the argument, so
                // callers can rely on it afterwards, for example when passing the model to
                // DownloadDocumentAsync.
                List<DocumentModel> Documents = JsonConvert.DeserializeObject<List<DocumentModel>>(strResponseContent);
                Documents[0].CabinetID = CabinetID;
                return Documents[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists one page of documents in a folder, with optional filters and sorting. Returns null
        /// when CheckResponseForError flags the response, so an empty list and a failure can be
        /// told apart. The string values are escaped; the numeric ones are written as plain
        /// integers.
        /// </summary>
        public async Task<List<DocumentModel>> GetDocumentsAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, string TitleSearchValue = "cmd:like:contains:", int TabID = 0, int PageNumber = 1, int PageSize = 50,
            string SortOnColumn = "documenttitle_asc", int TemplateID = 0, int CreateUserID = 0, string CreateDateTimeRange = "", string Keywords = "")
        {
            HttpClient client = new HttpClient();
            StringBuilder sbUriBuilder = new StringBuilder();
            sbUriBuilder.Append(CabinetServerURL);
            sbUriBuilder.Append("/api/document?");
            sbUriBuilder.Append(string.Format("Token={0}", (Uri.EscapeDataString(Token))));
            sbUriBuilder.Append(string.Format("&CabinetID={0}", CabinetID));
            sbUriBuilder.Append(string.Format("&FolderID={0}", FolderID));
            // The title filter is trimmed before escaping, so leading or trailing spaces never
            // reach the server. A null TitleSearchValue throws NullReferenceException here.
            sbUriBuilder.Append(string.Format("&Title={0}", (Uri.EscapeDataString(TitleSearchValue.Trim()))));
            sbUriBuilder.Append(string.Format("&TabID={0}", TabID));
            sbUriBuilder.Append(string.Format("&PageNumber={0}", PageNumber));
            sbUriBuilder.Append(string.Format("&PageSize={0}", PageSize));
            sbUriBuilder.Append(string.Format("&SortOnColumn={0}", (Uri.EscapeDataString(SortOnColumn))));
            sbUriBuilder.Append(string.Format("&TemplateID={0}", TemplateID));
            sbUriBuilder.Append(string.Format("&CreateUserID={0}", CreateUserID));
            // The date range and keywords parameters are added only when they contain something
            // other than whitespace. With the defaults, the query ends at CreateUserID.
            if (!string.IsNullOrWhiteSpace(CreateDateTimeRange))
            {
                sbUriBuilder.Append(string.Format("&CreateDateTimeRange={0}", (Uri.EscapeDataString(CreateDateTimeRange))));
            }
            if (!string.IsNullOrWhiteSpace(Keywords))
            {
                sbUriBuilder.Append(string.Format("&Keywords={0}", (Uri.EscapeDataString(Keywords))));
            }

            var pURL = new Uri(sbUriBuilder.ToString());
            
            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<DocumentModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the documents whose parent is the given document. Returns null when
        /// CheckResponseForError flags the response.
        /// </summary>
        public async Task<List<DocumentModel>> GetChildDocumentsAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();
            var pURL = new Uri(string.Format("{0}/api/document/ChildDocument?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<DocumentModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the class entries for a cabinet and rights type as RightsModel items, or null
        /// when CheckResponseForError flags the response. RightsType is put into the query without
        /// escaping, so it must already be URL-safe.
        /// </summary>
        public async Task<List<RightsModel>> GetDocumentsClassesAsync(string CabinetServerURL, string Token, int CabinetID, string RightsType)
        {
            HttpClient client = new HttpClient();

            var pURL = new Uri(string.Format("{0}/api/document/Class?Token={1}&CabinetID={2}&RightsType={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                RightsType));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<RightsModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the retention entries available to the token. The request is not scoped to a
        /// cabinet. Returns null when CheckResponseForError flags the response.
        /// </summary>
        public async Task<List<RetentionModel>> GetDocumentsRetentionAsync(string CabinetServerURL, string Token)
        {
            HttpClient client = new HttpClient();

            var pURL = new Uri(string.Format("{0}/api/document/retention?Token={1}",
                CabinetServerURL,
                Uri.EscapeDataString(Token)));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<RetentionModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the page count of a document, or 0 when CheckResponseForError flags the
        /// response. A caller therefore cannot tell a failure from a document with zero pages.
        /// </summary>
        public async Task<int> GetDocumentPageCountAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            var pURL = new Uri(string.Format("{0}/api/Document/PageCount?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The body is a bare number, possibly with surrounding whitespace. Anything
                // non-numeric makes Convert.ToInt32 throw FormatException.
                return Convert.ToInt32(strResponseContent.Trim());
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends the template segments to the server as JSON in a PUT and returns the title the
        /// server composes from them. Returns an empty string when CheckResponseForError flags the
        /// response.
        /// </summary>
        public async Task<string> BuildDocumentTitleAsync(string CabinetServerURL, string Token, List<Segment> Segments)
        {
            HttpClient client = new HttpClient();

            //Serialize the passed Segments so that it can be sent as HTTP packet
            var pSegments = new StringContent(JsonConvert.SerializeObject(Segments));
            pSegments.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document/BuildDocumentTitle?Token={1}",
                CabinetServerURL,
                Uri.EscapeDataString(Token)));

            //Send the request to API
            var result = await client.PutAsync(pURL, pSegments);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The body is a JSON string literal and is read as one, so "\"Invoice 42\"" becomes
                // "Invoice 42" and its escape sequences become the characters they stand for. An
                // empty body gives null, and Trim then throws NullReferenceException.
                strResponseContent = (string)JsonConvert.DeserializeObject(strResponseContent, typeof(string));
                return strResponseContent.Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Moves a document to another tab. All values travel in the query string, and the PUT body
        /// is empty.
        /// </summary>
        public async Task<bool> SetDocumentTab (string CabinetServerURL, string Token, int CabinetID, int DocumentID, int DestinationTabID)
        {
            HttpClient client = new HttpClient();

            // An empty body still gets the JSON content type, so the request is sent with a typed,
            // zero-length body.
            var pContent = new StringContent("");
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document/SetDocumentTab?Token={1}&CabinetID={2}&DocumentID={3}&DestinationTabID={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID,
                DestinationTabID));

            //Send the request to API
            var result = await client.PutAsync(pURL, pContent);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // Trimming and lower-casing accept "true", "True" and "true\n" alike. Any other
                // body, such as "false" or an error text, gives false, the same as the branch
                // taken when CheckResponseForError flags the response.
                if (strResponseContent.Trim().ToLower() == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a document from a template without uploading a file. The fields are sent as a
        /// JSON DocumentCreateModel in a POST. Returns the new document id, or 0 when
        /// CheckResponseForError flags the response.
        /// </summary>
        public async Task<int> CreateDocumentFromTemplateAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, string Title, string Keywords, int ManagerID, int ExtensionID, int TabID, int SecurityID, int ParentID, int TemplateID, int RetentionID)
        {
            HttpClient client = new HttpClient();
            var doc = new DocumentCreateModel
            {
                CabinetID = CabinetID,
                FolderID = FolderID,
                Title = Title,
                ManagerID = ManagerID,
                ExtensionID = ExtensionID,
                TabID = TabID,
                SecurityID = SecurityID,
                ParentID = ParentID,
                TemplateID = TemplateID,
                RetentionID = RetentionID,
                Keywords = Keywords
            };

            //Serialize the document so that it can be sent as HTTP packet
            var pContent = new StringContent(JsonConvert.SerializeObject(doc));
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document/CreateDocumentFromTemplate?Token={1}",
                CabinetServerURL,
                Uri.EscapeDataString(Token)));

            //Send the request to API
            var result = await client.PostAsync(pURL, pContent);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The new id is read from the trimmed plain-text body. A non-numeric body throws
                // FormatException.
                return Convert.ToInt32(strResponseContent.Trim());
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Renames a document by posting a DocumentModel in which only CabinetID, DocumentID and
        /// Title are set. All other properties are serialized with their default values.
        /// </summary>
        public async Task<bool> SetDocumentTitleAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, string NewTitle)
        {
            HttpClient client = new HttpClient();

            //Serialize the document so that it can be sent as HTTP packet
            var doc = new DocumentModel
            {
                CabinetID = CabinetID,
                DocumentID = DocumentID,
                Title = NewTitle
            };
            var pContent = new StringContent(JsonConvert.SerializeObject(doc));
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            
            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document/SetDocumentTitle?Token={1}",
                CabinetServerURL,
                Uri.EscapeDataString(Token)));

            //Send the request to API
            var result = await client.PostAsync(pURL, pContent);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The body is never inspected. Success means only that CheckResponseForError did
                // not flag the response.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes a document with an HTTP DELETE on the same base route that GetDocumentsAsync
        /// queries. Returns true unless CheckResponseForError flags the response; the body is
        /// ignored.
        /// </summary>
        public async Task<bool> DeleteDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));
            
            //Send the request to API
            var result = await client.DeleteAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the MD5 hash string the server reports for a document. Unlike most methods here,
        /// it throws instead of returning a fallback value.
        /// </summary>
        public async Task<string> GetDocumentMD5HashAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/Document/GetDocumentMD5HASH?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));

            //Send the request to API
            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                var Hash = strResponseContent.Trim();
                // The body is a JSON string: trimming, then removing the last and the first
                // character strips the quotes. "\"ab12\"\r\n" becomes "\"ab12\"" and then "ab12".
                // A body that is empty after trimming makes Remove throw
                // ArgumentOutOfRangeException.
                return Hash.Remove(Hash.Length - 1, 1).Remove(0, 1).Trim();
            }
            else
            {
                // Throws a plain Exception, so callers need not check for an empty hash.
                throw new Exception("Unable to get hash from server.");
            }
        }

        /// <summary>
        /// Fetches the info record of one document as a single JSON object, not a list. Returns
        /// null when CheckResponseForError flags the response.
        /// </summary>
        public async Task<DocumentInfoModel> GetDocumentInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            var pURL = new Uri(string.Format("{0}/api/Document/Info?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
           
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<DocumentInfoModel>(strResponseContent);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Stores an external key on a document, sent escaped in the query string of an empty POST.
        /// Returns the count the server reports, or 0 when CheckResponseForError flags the
        /// response, which looks the same as a reported count of zero.
        /// </summary>
        public async Task<int> UpdateDocumentDBMSKeyAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, string DBMSKey)
        {
            HttpClient client = new HttpClient();

            var pContent = new StringContent("");
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/document/UpdateDocumentDBMSKey?Token={1}&CabinetID={2}&DocumentID={3}&DBMSKey={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID,
                Uri.EscapeDataString(DBMSKey)));

            //Send the request to API
            var result = await client.PostAsync(pURL, pContent);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // The body is parsed as a JSON integer, and the boxed result is unboxed to int.
                return (int)JsonConvert.DeserializeObject(strResponseContent, typeof(int));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Looks up a single document in a folder by its external key. Returns null when
        /// CheckResponseForError flags the response; the body is read as one object, not a list.
        /// </summary>
        public async Task<DocumentModel> GetDocumentRecordByDBMSKeyAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, string DBMSKey)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/Document/GetDocumentRecordByDBMSKey?Token={1}&CabinetID={2}&FolderID={3}&DBMSKey={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                FolderID,
                Uri.EscapeDataString(DBMSKey)));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<DocumentModel>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetDocumentRecordByDBMSKeyAsync, but on the plural endpoint. The body is
        /// read as a list, for keys that match more than one document.
        /// </summary>
        public async Task<List<DocumentModel>> GetDocumentRecordsByDBMSKeyAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, string DBMSKey)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/Document/GetDocumentRecordsByDBMSKey?Token={1}&CabinetID={2}&FolderID={3}&DBMSKey={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                FolderID,
                Uri.EscapeDataString(DBMSKey)));

            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<DocumentModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the keyword values stored on a document. Returns null when CheckResponseForError
        /// flags the response, which is distinct from an empty list.
        /// </summary>
        public async Task<List<DocumentKeywordModel>> GetDocumentKeywordsAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            string pURL = string.Format("{0}/api/document/GetKeywords?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID);

            var requestURI = new Uri(pURL);
            var result = await client.GetAsync(requestURI);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return JsonConvert.DeserializeObject<List<DocumentKeywordModel>>(strResponseContent);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces a document's keywords by sending the list as a JSON body in a PUT.
        /// </summary>
        public async Task<bool> SetDocumentKeywordsAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, List<DocumentKeywordModel> Keywords)
        {
            HttpClient client = new HttpClient();

            //Serialize the passed Keywords so that it can be sent as HTTP packet
            var pContent = new StringContent(JsonConvert.SerializeObject(Keywords));
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            string pURL = string.Format("{0}/api/document/SetKeywords?Token={1}&CabinetID={2}&DocumentID={3}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID);

            var requestURI = new Uri(pURL);
            //Send the request to API
            var result = await client.PutAsync(requestURI, pContent);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                // Returns the JSON boolean the server sends back. False also covers the case where
                // CheckResponseForError flags the response, so the two can't be told apart.
                return (bool)JsonConvert.DeserializeObject(strResponseContent, typeof(bool));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asks whether the given action is allowed on a document. Action is formatted with its
        /// enum name, not its numeric value, so the server receives the member name. False is
        /// returned both when the server denies the action and when CheckResponseForError flags the
        /// response.
        /// </summary>
        public async Task<bool> DocumentActionCheckAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, Enumerations.DocumentAction Action)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/Document/ActionCheck?Token={1}&CabinetID={2}&DocumentID={3}&Action={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID,
                Action));

            //Send the request to API
            var result = await client.GetAsync(pURL);
            var strResponseContent = await result.Content.ReadAsStringAsync();
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return (bool)JsonConvert.DeserializeObject(strResponseContent, typeof(bool));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Blocking twin of DocumentActionCheckAsync, with the same URL, parsing and fallback. It
        /// holds the calling thread until the response arrives.
        /// </summary>
        public bool DocumentActionCheck(string CabinetServerURL, string Token, int CabinetID, int DocumentID, Enumerations.DocumentAction Action)
        {
            HttpClient client = new HttpClient();

            //Build the URL
            var pURL = new Uri(string.Format("{0}/api/Document/ActionCheck?Token={1}&CabinetID={2}&DocumentID={3}&Action={4}",
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                CabinetID,
                DocumentID,
                Action));

            //Send the request to API
            var result = client.GetAsync(pURL).Result;
            // Waiting on .Result wraps any failure of the request or the read in an
            // AggregateException, unlike the async version, which throws the inner exception
            // directly.
            var strResponseContent = result.Content.ReadAsStringAsync().Result;
            if (!clsCabinetCommon.CheckResponseForError(result, strResponseContent))
            {
                return (bool)JsonConvert.DeserializeObject(strResponseContent, typeof(bool));
            }
            else
            {
                return false;
            }
        }
    }
}
