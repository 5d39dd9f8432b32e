/*
 * Wraps two calls to the server's Miscellaneous API. One reads the address book as a list of
 * EmailAddressModel, and the other posts an EmailModel as JSON to send a message. Each call builds
 * its own HttpClient and passes the token in the query string. It reads the response body before
 * checking the status, so that a 500 can be raised with the server's text.
 */
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Email;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
    public class clsEmail
    {
        /// <summary>
        /// Retrieves all Email Address Book Emails
        /// </summary>
        /// <param name="Token">CABINET Token</param>
        public async Task<List<EmailAddressModel>> GetEmailAddressBookAsync(string CabinetServerURL, string Token)
        {
            var client = new HttpClient();

            // The server URL is inserted as given and a slash is added after it, so it should not
            // end in one. The token is percent-escaped, and a null token throws
            // ArgumentNullException.
            Uri uri = new Uri(string.Format("{0}/api/Miscellaneous/GetEmailAddressBook?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            var response = await client.GetAsync(uri);

            string result = await response.Content.ReadAsStringAsync();

            // A 500 is raised before the shared error check, with the body as the exception
            // message. When that check returns true for any other response, the method returns
            // null instead.
            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                throw new Exception(result);

            if (!clsCabinetCommon.CheckResponseForError(response, result))
                return (List<EmailAddressModel>)JsonConvert.DeserializeObject(result, typeof(List<EmailAddressModel>));

            return null;
        }
        /// <summary>
        /// Sends an EMail
        /// </summary>
        /// <param name="Token">CABINET Token</param>
        public async Task<string> SendEmailAsync(string CabinetServerURL, string Token, string ToAddress, string Body, string Subject)
        {
            EmailModel aModel = new EmailModel()
            {
                EmailBody = Body,
                EmailSubject = Subject,
                EmailTo = ToAddress,
            };

            var client = new HttpClient();

            HttpContent content = new StringContent(JsonConvert.SerializeObject(aModel));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            Uri uri = new Uri(string.Format("{0}/api/Miscellaneous/SendEmail?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            // A 500 raises with the body as its message, and the shared error check raises for any
            // other error status; only a success returns the string "true".
            var response = await client.PostAsync(uri, content);
            string result = await response.Content.ReadAsStringAsync();

            if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                throw new Exception(result);

            clsCabinetCommon.CheckResponseForError(response, result);

            return "true";
        }

    }
}
