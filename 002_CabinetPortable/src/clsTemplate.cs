/*
 * Wraps the server's template endpoints in async methods that each build a query-string URL, send
 * one request on a new HttpClient and read the whole body as text. Every method passes the
 * response and body to clsCabinetCommon.CheckResponseForError and returns null when it reports an
 * error. Otherwise the body is deserialized with Json.NET into the matching template model. The
 * methods share no state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    public class clsTemplate
    {
        /// <summary>
        /// Returns the cabinet's templates wrapped in one Document, filtered by the scan flag.
        /// </summary>
        public async Task<Models.TemplateModel.Document> GetTemplatesAsync(string CabinetServerURL, string Token, int CabinetID, bool IsScan)
        {
            // The flag is built as lowercase text because bool.ToString would give "True" or
            // "False"; IsScan true sends IsScan=true.
            string IsScansString = "false";
            if (IsScan)
            {
                IsScansString = "true";
            }

            HttpClient Client = new HttpClient();
            // The token is escaped so characters such as &, + or = stay part of its value;
            // CabinetServerURL is used exactly as given.
            Uri uri = new Uri(string.Format("{0}/api/template?Token={1}&CabinetID={2}&IsScan={3}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, IsScansString));
            HttpResponseMessage Response = await Client.GetAsync(uri);
            string responseString = await Response.Content.ReadAsStringAsync();

            // A true result means an error, and the caller gets only null with no detail.
            if (clsCabinetCommon.CheckResponseForError(Response, responseString) == true)
            {
                return null;
            }
            else
            {
                // The as cast gives null if the result is not a Document, and a JSON body of null
                // also yields null.
                return JsonConvert.DeserializeObject(responseString, typeof(Models.TemplateModel.Document)) as Models.TemplateModel.Document;
            }
        }

        /// <summary>
        /// This overload filters by file extension and returns a bare list of templates instead of
        /// a Document wrapper.
        /// </summary>
        public async Task<List<Models.TemplateModel.Document.Template>> GetTemplatesAsync(string CabinetServerURL, string Token, int CabinetID, string Extension)
        {
            HttpClient Client = new HttpClient();
            // Extension is normalised before sending: " .PDF" becomes " .pdf", then ".pdf", then
            // "pdf". Every dot is removed, not only a leading one. A null Extension throws before
            // any request is made.
            Uri uri = new Uri(string.Format("{0}/api/template?Token={1}&CabinetID={2}&Extension={3}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, Extension.ToLower().Trim().Replace(".", "")));
            HttpResponseMessage Response = await Client.GetAsync(uri);
            string responseString = await Response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(Response, responseString) == true)
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject(responseString, typeof(List<Models.TemplateModel.Document.Template>)) as List<Models.TemplateModel.Document.Template>;
            }
        }

        /// <summary>
        /// Lists the templates for one import tab, identified by TabID alone with no cabinet.
        /// </summary>
        public async Task<Models.TemplateModel.Document> GetTemplatesForImportTabSpecificAsync(string CabinetServerURL, string Token, int TabID)
        {

            HttpClient Client = new HttpClient();
            Uri uri = new Uri(string.Format("{0}/api/template/GetTemplatesForImportTabSpecific?Token={1}&TabID={2}", CabinetServerURL, Uri.EscapeDataString(Token), TabID));
            HttpResponseMessage Response = await Client.GetAsync(uri);
            string responseString = await Response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(Response, responseString) == true)
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject(responseString, typeof(Models.TemplateModel.Document)) as Models.TemplateModel.Document;
            }
        }

        /// <summary>
        /// Loads the segment data set for one template in the context of a cabinet, folder and tab.
        /// </summary>
        public async Task<Models.TemplateModel.DocumentSegments> GetTemplateDataSetAsync(string CabinetServerURL,
            string Token, int TemplateID, int CabinetID, int FolderID, int TabID, string DocType, string Extension, bool IncludeTemplateFile)
        {
            string IncludeTemplateFileString = "false";
            if (IncludeTemplateFile)
            {
                IncludeTemplateFileString = "true";
            }

            HttpClient Client = new HttpClient();
            // Format indexes follow the argument order, not the order in the query: {3} is TabID
            // and {4} is FolderID. DocType and Extension are escaped as given, without the
            // normalising done by the extension overload.
            Uri uri = new Uri(string.Format("{0}/api/template/GetTemplateDataSet?TemplateID={1}&CabinetID={2}&TabID={3}&FolderID={4}&Type={5}&Extension={6}&Token={7}&IncludeTemplateFile={8}", CabinetServerURL, TemplateID, CabinetID, TabID, FolderID, Uri.EscapeDataString(DocType), Uri.EscapeDataString(Extension), Uri.EscapeDataString(Token), IncludeTemplateFileString));
            HttpResponseMessage Response = await Client.GetAsync(uri);
            string responseString = await Response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(Response, responseString) == true)
            {
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject(responseString, typeof(Models.TemplateModel.DocumentSegments)) as Models.TemplateModel.DocumentSegments;
            }
        }

        /// <summary>
        /// Sends a segment list to the server and returns the list the server sends back, leaving
        /// the input list untouched.
        /// </summary>
        public async Task<List<Models.TemplateModel.DocumentSegments.Segment>> SetPrePopulatedSegmentValuesAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, int TabID, int MangerID, List<Models.TemplateModel.DocumentSegments.Segment> Segments)
        {
            HttpClient Client = new HttpClient();
            // The segments go in the PUT body as JSON. The content type is replaced because
            // StringContent defaults to text/plain.
            HttpContent Content = new StringContent(JsonConvert.SerializeObject(Segments));
            Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            // MangerID fills the ManagerID query field: index {4} is MangerID and {5} is FolderID.
            Uri uri = new Uri(string.Format("{0}/api/template/SetPrePopulatedSegmentValues?Token={1}&CabinetID={2}&TabID={3}&ManagerID={4}&FolderID={5}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, TabID, MangerID, FolderID));
            HttpResponseMessage Response = await Client.PutAsync(uri, Content);
            string responseString = await Response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(Response, responseString) == true)
            {
                return null;
            }
            else
            {
                // The returned segments are new objects built from the response body, separate
                // from the list that was sent.
                return JsonConvert.DeserializeObject(responseString, typeof(List<Models.TemplateModel.DocumentSegments.Segment>)) as List<Models.TemplateModel.DocumentSegments.Segment>;
            }
        }
    }
}
