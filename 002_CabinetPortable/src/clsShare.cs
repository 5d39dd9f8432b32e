/*
 * Calls the server's share endpoints over HTTP: one GET returns the items shared with the
 * signed-in user, and one POST sends documents by e-mail. Both methods build the URL by joining
 * the server address with a fixed path and an escaped token query parameter. Each call uses its
 * own HttpClient, so the two methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Cabinet.Portable.Models.Share;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    /// <summary>
    /// Stateless wrapper; each call needs the server base URL and the session token, and nothing is
    /// cached between calls.
    /// </summary>
    public class clsShare
    {
        /// <summary>
        /// Returns the deserialized share list, or null when the common error check flags the
        /// response; the caller must handle the null case.
        /// </summary>
        public async Task<List<CabinetShareModel>> GetShareItemsAsync(string CabinetServerURL, string Token)
        {
            HttpClient httpClient = new HttpClient();
            Uri Uri = new Uri(string.Format("{0}/api/share?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));
            var pResponse = await httpClient.GetAsync(Uri);


            // The body is read before the check because CheckResponseForError takes both the
            // response and its text.
            string lResponse = await pResponse.Content.ReadAsStringAsync();
            // A true result means the response was judged an error, so parsing is skipped and the
            // method falls through to return null.
            if (!clsCabinetCommon.CheckResponseForError(pResponse, lResponse))
            {
                // A body of JSON null deserializes to null, so an empty result can be null as well
                // as an empty list.
                return (List<CabinetShareModel>)JsonConvert.DeserializeObject(lResponse, typeof(List<CabinetShareModel>));
            }
            return null;
        }

        /// <summary>
        /// Posts the whole list as one JSON array and returns the string "true" unless the server
        /// answers an error status, in which case it throws.
        /// </summary>
        public async Task<string> SHAREDocumentsAsync(string CabinetServerURL, string Token, List<ShareSendDocumentsModel> ShareInformation)
        {
            HttpClient httpClient = new HttpClient();

            // The payload is the serialized list, so an empty list is sent as "[]" and a null list
            // as "null".
            HttpContent pContent = new StringContent(JsonConvert.SerializeObject(ShareInformation));
            pContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            Uri Uri = new Uri(string.Format("{0}/api/share/SendEmail?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            var pResponse = await httpClient.PostAsync(Uri, pContent);

            string lResponse = await pResponse.Content.ReadAsStringAsync();
            // A 500 throws here, and the shared error check throws for any other error status, such
            // as 401 or 404.
            if (pResponse.StatusCode == HttpStatusCode.InternalServerError)
            {
                // The raw response body becomes the message of a plain Exception, so callers can
                // only match on the text, not on a typed error.
                throw new Exception(lResponse);
            }
            clsCabinetCommon.CheckResponseForError(pResponse, lResponse);
            // Do not parse the response
            return "true";
        }
    }
}
