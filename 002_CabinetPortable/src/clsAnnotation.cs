/*
 * Wraps the server's annotation endpoint in five async calls. Two GETs read page annotation
 * records, one for a single page and one for a whole document, while a POST, a PUT and a DELETE
 * change them. Every call builds its URL from the server base address with the token
 * percent-escaped into the query, sends the request on a fresh HttpClient, reads the whole body as
 * a string and passes both response and body to clsCabinetCommon.CheckResponseForError. The reads
 * return deserialized JSON on success and null otherwise, and the writes return true or false. No
 * state is kept between calls, so they can be made in any order.
 */
using System;
using System.Collections.Generic;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Runtime.CompilerServices;

using Cabinet.Portable.Models.Document;

namespace Cabinet.Portable
{
    public class clsAnnotation
    {   
        /// <summary>
        /// Fetches one page's annotation record, returning null when the error check flags the
        /// response and otherwise the body deserialized as a single DocumentPageInfoModel.
        /// </summary>
        public async Task<DocumentPageInfoModel> GetDocumentPageInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber)
        {
            HttpClient httpClient = new HttpClient();

            // Only the token is escaped, and the IDs format as plain integers, e.g. CabinetID 3,
            // DocumentID 12 and PageNumber 2 give ...&CabinetID=3&DocumentID=12&PageNumber=2;
            // CabinetServerURL is used as given, so a trailing slash yields a double slash before
            // api.
            string Url = string.Format("{0}/api/annotation?Token={1}&CabinetID={2}&DocumentID={3}&PageNumber={4}",
                                          CabinetServerURL,
                                          Uri.EscapeDataString(Token),
                                          CabinetID,
                                          DocumentID,
                                         PageNumber);

            var Response = await httpClient.GetAsync(new Uri(Url));

            // The body is read before the check because the error check receives it together with
            // the response.
            var responseString = await Response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(Response, responseString))
            {
                // Json.NET also yields null here when the body is the JSON literal null, so a null
                // return does not always mean the check failed.
                return (DocumentPageInfoModel)JsonConvert.DeserializeObject(responseString, typeof(DocumentPageInfoModel));
            }

            return null;
        }

        /// <summary>
        /// Same query without PageNumber, expecting a JSON array with one entry per page of the
        /// document.
        /// </summary>
        public async Task<List<DocumentPageInfoModel>> GetDocumentPageInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            HttpClient httpClient = new HttpClient();

            string Url = string.Format("{0}/api/annotation?Token={1}&CabinetID={2}&DocumentID={3}",
                                          CabinetServerURL,
                                          Uri.EscapeDataString(Token),
                                          CabinetID,
                                          DocumentID);

            var Response = await httpClient.GetAsync(new Uri(Url));

            var responseString = await Response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(Response, responseString))
            {
                return (List<DocumentPageInfoModel>)JsonConvert.DeserializeObject(responseString, typeof(List<DocumentPageInfoModel>));
            }

            return null;
        }

        /// <summary>
        /// Posts a new page annotation, with the IDs and XML travelling in the JSON body while the
        /// token stays in the URL query.
        /// </summary>
        public async Task<bool> CreateDocumentPageInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber, string AnnotationXML)
        {
            HttpClient httpClient = new HttpClient();

            string Url = string.Format("{0}/api/annotation?Token={1}",
                                          CabinetServerURL,
                                          Uri.EscapeDataString(Token));
            DocumentPageInfoModel documentPageModel = new DocumentPageInfoModel();
            documentPageModel.CabinetID = CabinetID;
            documentPageModel.DocumentID = DocumentID;
            documentPageModel.PageNumber = PageNumber;
            // The XML goes out as an ordinary JSON string property, so Json.NET escapes any quotes
            // inside it.
            documentPageModel.AnnotaionXML = AnnotationXML;

            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(documentPageModel));

            // Replaces the text/plain content type that StringContent sets by default, so the body
            // is labelled as JSON.
            httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            HttpResponseMessage response = await httpClient.PostAsync(new Uri(Url), httpContent);

            var responseString = await response.Content.ReadAsStringAsync();

            // A true result from the check means an error, which maps to false; a network failure
            // throws from the send instead of returning false.
            if (clsCabinetCommon.CheckResponseForError(response, responseString))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the same URL and body as the create call, and the PUT verb is the only difference
        /// between them.
        /// </summary>
        public async Task<bool> UpdateDocumentPageInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber, string AnnotationXML)
        {
            HttpClient httpClient = new HttpClient();
            string Url = string.Format("{0}/api/annotation?Token={1}",
                                          CabinetServerURL,
                                          Uri.EscapeDataString(Token));
            DocumentPageInfoModel documentPageModel = new DocumentPageInfoModel();
            documentPageModel.CabinetID = CabinetID;
            documentPageModel.DocumentID = DocumentID;
            documentPageModel.PageNumber = PageNumber;
            documentPageModel.AnnotaionXML = AnnotationXML;

            HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(documentPageModel));

            httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            HttpResponseMessage response = await httpClient.PutAsync(new Uri(Url), httpContent);

            var responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends a DELETE with the token, cabinet ID, document ID and page number in the query and
        /// no request body, returning false when the error check flags the response.
        /// </summary>
        public async Task<bool> DeleteDocumentPageInfoAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber, string AnnotationXML)
        {
            HttpClient httpClient = new HttpClient();

            string Url = string.Format("{0}/api/annotation?Token={1}&CabinetID={2}&DocumentID={3}&PageNumber={4}",
                                          CabinetServerURL,
                                          Uri.EscapeDataString(Token),
                                          CabinetID,
                                          DocumentID,
                                          PageNumber);

            HttpResponseMessage response = await httpClient.DeleteAsync(new Uri(Url));

            var responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString))
            {
                return false;
            }

            return true;
        }
    }
}
