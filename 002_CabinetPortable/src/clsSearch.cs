/*
 * Sends one document search to the server. The search input is turned into JSON and posted with
 * the session token in the query string, and the reply is read as text.
 * clsCabinetCommon.CheckResponseForError then judges the reply; on an error the caller gets null,
 * otherwise the reply is deserialized into a SearchResultsModel.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Cabinet.Portable.Models.Search.SearchModel;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    public class clsSearch
    {
        #region "         ---> DoSearchAsync <---         "
        /// <summary>
        /// Performs a document search based on the parameters provided asynchronously.
        /// </summary>
        /// <param name="CabinetServerURL">Required - The URL endpoint to the Web API instance.</param>
        /// <param name="Token">Required - The session token.</param>
        /// <param name="SearchParameters">Required - The SearchInputModel object with all the necessary parameters.</param>
        /// <returns>A SearchResultsModel object.</returns>
        public async Task<SearchResultsModel> DoSearchAsync(string CabinetServerURL, string Token, SearchInputModel SearchParameters)
        {
            var httpClient = new HttpClient();

            // --->     convert the parameters to JSON     <---
            var contentJSONString = JsonConvert.SerializeObject(SearchParameters);
            // The serialized search input becomes the POST body.
            var content = new StringContent(contentJSONString);
            // StringContent labels its body text/plain unless told otherwise, so the JSON type is
            // set here.
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            // --->     construct the endpoint     <---
            var endPoint = new Uri(string.Format("{0}/api/Search?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            // --->     post the request to search     <---
            var webAPICallResult = await httpClient.PostAsync(endPoint, content);

            // --->     if there are any errors      <---
            var responseResult = await webAPICallResult.Content.ReadAsStringAsync();
            // The body is read before the check so both status and text can be passed to it; a
            // true result ends the call with null, so callers must test for null before using the
            // results.
            if (clsCabinetCommon.CheckResponseForError(webAPICallResult, responseResult))
                return null;

            // --->     convert the JSON response to a SearchResultsModel      <---
            return (SearchResultsModel)JsonConvert.DeserializeObject(responseResult, typeof(SearchResultsModel));
        }
        #endregion
    }
}
