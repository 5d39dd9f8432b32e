/*
 * Wraps the Cabinet server's session and user REST endpoints: logging in, checking a token,
 * fetching a link handle, logging out and changing a password. Each method creates its own
 * HttpClient and builds a URL from the server address plus escaped query parameters. It sends one
 * request, reads the body as a string and turns it into a plain result. LoginAsync yields the
 * token that the other session methods take. Most methods catch exceptions and return false or an
 * empty string, but LoginAsync has no try block, so network and JSON errors reach its caller.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Cabinet.Portable.Models;
using Cabinet.Portable;

namespace Cabinet.Portable
{
    public class clsSession
    {
        /// <summary>
        /// Credentials travel in the query string; the posted body is only an empty string tagged
        /// as JSON. Failure is reported in the returned model rather than by an exception: Token is
        /// set to "LoginFailed" and Info carries the reason.
        /// </summary>
        public async Task<SessionModel> LoginAsync(string CabinetServerURL, string Username, string Password, string ConnectTo, string ModuleKey = "")
        {
            string content = "";
            SessionModel resultModel;

            HttpClient httpClient = new HttpClient();
            HttpContent httpContent = new StringContent(content);
            httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            // Only the query values are escaped. CabinetServerURL is inserted as given, so a
            // trailing slash on it produces a double slash before "api".
            Uri uriAddress = new Uri(string.Format("{0}/api/Session?ConnectTo={1}&Username={2}&Password={3}&ModuleKey={4}",
                CabinetServerURL,
                Uri.EscapeDataString(ConnectTo),
                Uri.EscapeDataString(Username),
                Uri.EscapeDataString(Password),
                Uri.EscapeDataString(ModuleKey)));
            HttpResponseMessage response = await httpClient.PostAsync(uriAddress, httpContent);

            string responseString = await response.Content.ReadAsStringAsync();

            // Example: a 500 response with body " LicenseInUseException " matches after
            // lowercasing and trimming, so Info is set to the normalized text. Any other
            // non-success status returns the raw body as Info.
            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError && responseString.ToLower().Trim() == "licenseinuseexception")
            {
                return new SessionModel { Token = "LoginFailed", Info = "licenseinuseexception" };
            }
            else if (!response.IsSuccessStatusCode)
            {
                return new SessionModel { Token = "LoginFailed", Info = responseString };
            }

            // A success status is not enough on its own. If the deserialized model has a blank
            // Token, the login is still reported as failed, with the raw body as Info.
            resultModel = (SessionModel)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(SessionModel));

            if (string.IsNullOrWhiteSpace(resultModel.Token))
                return new SessionModel { Token = "LoginFailed", Info = responseString };

            return resultModel;
        }

        /// <summary>
        /// Returns true only when the server answers without error and the session's Info is
        /// non-blank and differs from the exact text "Session is not valid.". Any exception,
        /// including a body that is not valid JSON, yields false.
        /// </summary>
        public async Task<bool> IsTokenValidAsync(string CabinetServerURL, string Token)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                Uri uriAddress = new Uri(string.Format("{0}/api/session?Token={1}",
                    CabinetServerURL,
                    Uri.EscapeDataString(Token)));
                HttpResponseMessage response = await httpClient.GetAsync(uriAddress);

                string responseString = await response.Content.ReadAsStringAsync();

                if (clsCabinetCommon.CheckResponseForError(response, responseString))
                {
                    return false;
                }
                else
                {
                    SessionModel sessionModel = (SessionModel)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(SessionModel));

                    if (string.IsNullOrWhiteSpace(sessionModel.Info) || sessionModel.Info == "Session is not valid.")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// On success the raw response body is returned as the handle, with no JSON parsing.
        /// </summary>
        public async Task<string> GetLinkHandleAsync(string CabinetServerURL, string Token)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                Uri uriAddress = new Uri(string.Format("{0}/api/Miscellaneous/GetLinkHandle?Token={1}",
                    CabinetServerURL,
                    Uri.EscapeDataString(Token)));
                HttpResponseMessage response = await httpClient.GetAsync(uriAddress);

                string responseString = await response.Content.ReadAsStringAsync();

                if (clsCabinetCommon.CheckResponseForError(response, responseString))
                {
                    // This throw is caught just below, so the caller sees an empty string both for
                    // a server error and for a network failure.
                    throw new Exception("Error getting Handle");
                }
                else
                {
                    return responseString;
                }
            }
            catch(Exception e)
            {
                return "";
            }
        }



        /// <summary>
        /// Uses the same session path and token parameter as IsTokenValidAsync, but with DELETE.
        /// The result is true when the shared error check finds no error.
        /// </summary>
        public async Task<bool> LogoutAsync(string CabinetServerURL, string Token)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                string strToken = Uri.EscapeDataString(Token);

                string url = string.Format("{0}/api/session?Token={1}", CabinetServerURL, strToken);
                Uri uriAddress = new Uri(url);

                HttpResponseMessage response = await httpClient.DeleteAsync(uriAddress);

                return !clsCabinetCommon.CheckResponseForError(response, await response.Content.ReadAsStringAsync());
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Synchronous twin of LogoutAsync. It blocks on .Result for both the request and the body
        /// read. Any exception, including one wrapped by .Result, becomes false.
        /// </summary>
        public bool Logout(string CabinetServerURL, string Token)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                string strToken = Uri.EscapeDataString(Token);

                string url = string.Format("{0}/api/session?Token={1}", CabinetServerURL, strToken);
                Uri uriAddress = new Uri(url);

                var result = httpClient.DeleteAsync(uriAddress).Result;

                return !clsCabinetCommon.CheckResponseForError(result, result.Content.ReadAsStringAsync().Result);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The server's success body is expected to be a bare JSON boolean. For example, "true"
        /// gives true and "false" gives false. A server error, a failed request or a body that
        /// cannot be read as a boolean all give false.
        /// </summary>
        public async Task<bool> ChangePasswordAsync(string CabinetServerURL, string UserName, string OldPassword, string NewPassword, string ConnectTo)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                Uri uriAddress = new Uri(string.Format("{0}/api/user/ChangePassword?Username={1}&OldPassword={2}&NewPassword={3}&ConnectTo={4}",
                    CabinetServerURL,
                    Uri.EscapeDataString(UserName),
                    Uri.EscapeDataString(OldPassword),
                    Uri.EscapeDataString(NewPassword),
                    Uri.EscapeDataString(ConnectTo)));

                HttpContent content = new StringContent("");
                HttpResponseMessage response = await httpClient.PutAsync(uriAddress, content);

                string responseString = await response.Content.ReadAsStringAsync();

                if (clsCabinetCommon.CheckResponseForError(response, responseString))
                {
                    return false;
                }
                else
                {
                    return (bool)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(bool));
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
