/*
 * Queries the server's miscellaneous endpoint for its version and settings. Each method builds a
 * URL from the given base address, sends a GET, reads the body as text and passes status and text
 * to clsCabinetCommon.CheckResponseForError. On an error the string methods return an empty string
 * and the model method returns a new, unfilled VersionModel. No state is kept between calls, so
 * they can run in any order.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Cabinet.Portable.Models.Miscellaneous;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    public class clsServer
    {
        #region "         ---> GetServerVersionAsync <---         "
        /// <summary>
        /// Returns the build version of the Cabinet Web API instance asynchronously.
        /// </summary>
        /// <param name="CabinetServerURL">Required - The URL endpoint to the Web API instance, ie: - https://localhost:44368) without any endpoints.</param>
        public async Task<string> GetServerVersionAsync(string CabinetServerURL)
        {
            var httpClient = new HttpClient();

            // The base URL is used as given, so a base ending in '/' yields '//api/miscellaneous';
            // no token is sent here.
            var endPoint = new Uri(string.Format("{0}/api/miscellaneous?Action=version", CabinetServerURL));
            var webAPICallResult = await httpClient.GetAsync(endPoint);

            var responseResult = await webAPICallResult.Content.ReadAsStringAsync();
            if (clsCabinetCommon.CheckResponseForError(webAPICallResult, responseResult))
                return string.Empty;

            // Every double quote is removed, so a JSON string reply such as "abc" comes back as
            // abc.
            return responseResult.Replace("\"", "");
        }
        #endregion

        #region "         ---> GetAllServerSettingsAsync <---         "
        /// <summary>
        /// Returns the server version and setting in JSON format asynchronously.
        /// </summary>
        /// <param name="CabinetServerURL">Required - The URL endpoint to the Web API instance, ie: https://localhost:44368) without any endpoints.</param>
        /// <param name="Token">Required - The current session token.</param>
        public async Task<string> GetAllServerSettingsAsync(string CabinetServerURL, string Token)
        {
            var httpClient = new HttpClient();

            var endPoint = new Uri(string.Format("{0}/api/miscellaneous?Action=all&Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));
            var webAPICallResult = await httpClient.GetAsync(endPoint);

            var responseResult = await webAPICallResult.Content.ReadAsStringAsync();
            if (clsCabinetCommon.CheckResponseForError(webAPICallResult, responseResult))
                return string.Empty;

            // The settings come back as the server's JSON object text, quotes included.
            return responseResult;
        }
        #endregion

        #region "         ---> GetServerVersionAsync <---         "
        /// <summary>
        /// Gets the Cabinet Web API version either anonymously or as an authenticated API asynchronously.
        /// </summary>
        /// <param name="CabinetServerURL">Required - The URL to the Cabinet Web API instance.</param>
        /// <param name="Token">Optional - The session token to retrieve the build version as an authenticated API, otherwise reported as an anonymous API version search.</param>
        /// <returns>A VersionModel object.</returns>
        public async Task<VersionModel> GetServerVersionAsync(string CabinetServerURL, string Token = "")
        {
            // A call with only the URL binds to the one-parameter string overload, because C#
            // prefers a candidate that needs no default argument; this overload runs only when a
            // token is passed.
            var httpClient = new HttpClient();

            // --->     construct the endpoint     <---
            var endPoint = new Uri(string.Format("{0}/api/miscellaneous/GetAll?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));
            // An empty Token leaves 'Token=' with no value, the anonymous form; a null Token makes
            // Uri.EscapeDataString throw ArgumentNullException before any request.
            var webAPICallResult = await httpClient.GetAsync(endPoint);

            // --->     if there are any errors     <---
            var responseResult = await webAPICallResult.Content.ReadAsStringAsync();
            // An error yields a new VersionModel rather than null, so a null check cannot detect
            // it.
            if (clsCabinetCommon.CheckResponseForError(webAPICallResult, responseResult))
                return new VersionModel() ;

            // --->     return the JSON converted object     <---
            return (VersionModel)JsonConvert.DeserializeObject(responseResult, typeof(VersionModel));
        }
        #endregion
    }
}
