/*
 * Wraps three GET endpoints of the server's manager API: the manager list, the extension records,
 * and a manager and extension name pair. Each method builds a URL from the server base and an
 * escaped token, awaits the response body as a string, and passes both to
 * clsCabinetCommon.CheckResponseForError. Only when that check reports no error is the body
 * deserialized with Json.NET; otherwise the method returns null. GetExtensionAsync reuses
 * GetExtensionsAsync and filters its result locally. Calls share no state, and each one creates
 * its own HttpClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cabinet.Portable.Models;
using System.Net.Http;
using Newtonsoft.Json;
using Cabinet.Portable.Models.Manager;
namespace Cabinet.Portable
{
    public class clsManagers
    {
        public async Task<List<ManagerModel>> GetManagersAsync(string CabinetServerURL, string Token)
        {
            try
            {
                StringBuilder QueryString = new StringBuilder();
                // Escaping keeps characters such as & or + in the token from splitting or changing
                // the query string.
                QueryString.Append(string.Format("?Token={0}", Uri.EscapeDataString(Token)));
                HttpClient client = new HttpClient();
                Uri uri = new Uri(string.Format("{0}/api/manager{1}", CabinetServerURL, QueryString.ToString()));
                HttpResponseMessage response = await client.GetAsync(uri);
                string responseString = await response.Content.ReadAsStringAsync();
                // Null comes back both when the check flags an error and when the body is the JSON
                // literal null, so callers must treat null as "no data".
                if (clsCabinetCommon.CheckResponseForError(response, responseString) == false)
                {
                    return JsonConvert.DeserializeObject<List<ManagerModel>>(responseString);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The bare throw rethrows with the original stack trace, so network and JSON
                // failures reach the caller instead of becoming null.
                throw;
            }
        }

        public async Task<ExtensionModel> GetExtensionAsync(string CabinetServerURL, string Token, string Extension)
        {
            List<ExtensionModel> Extensions = await GetExtensionsAsync(CabinetServerURL, Token);
            ExtensionModel returnValue = null;
            if (Extensions == null)
            {
                // A null list from an error response is passed on as null.
                return returnValue;
            }
            //Now search Extensions for Extension
            foreach (ExtensionModel e in Extensions)
            {
                // Both sides are lowercased and have every dot removed, so ".PDF", "pdf" and
                // "p.df" all match a stored ".pdf". The first match wins. A null argument or a
                // null record field throws here.
                if (e.Extension.ToLower().Replace(".", "") == Extension.ToLower().Replace(".", ""))
                {
                    returnValue = e;
                    break;
                }
            }
            // Still null when no record matches.
            return returnValue;
        }

        public async Task<List<ExtensionModel>> GetExtensionsAsync(string CabinetServerURL, string Token)
        {
            try
            {
                StringBuilder QueryString = new StringBuilder();
                QueryString.Append(string.Format("?Token={0}", Uri.EscapeDataString(Token)));
                HttpClient client = new HttpClient();

                Uri uri = new Uri(string.Format("{0}/api/manager/GetManagerExtensions{1}", CabinetServerURL, QueryString.ToString()));
                HttpResponseMessage response = await client.GetAsync(uri);
                string responseString = await response.Content.ReadAsStringAsync();
                if (clsCabinetCommon.CheckResponseForError(response, responseString) == false)
                {
                    return JsonConvert.DeserializeObject<List<ExtensionModel>>(responseString);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public async Task<ManagerExtensionInfoModel> GetManagerAndExtensionNamesAsync(string CabinetServerURL, string Token, int ManagerID, int ExtensionID)
        {
            try
            {
                HttpClient client = new HttpClient();
                // The ids are integers and are formatted without escaping; only the token needs
                // it.
                Uri uri = new Uri(string.Format("{0}/api/manager/GetManagerAndExtensionNames?Token={1}&ManagerID={2}&ExtensionID={3}", new object[] {
                CabinetServerURL,
                Uri.EscapeDataString(Token),
                ManagerID,
                ExtensionID
            }));
                HttpResponseMessage response = await client.GetAsync(uri);
                string responseString = await response.Content.ReadAsStringAsync();
                if (clsCabinetCommon.CheckResponseForError(response, responseString) == false)
                {
                    // This endpoint returns a single object, not a list.
                    return JsonConvert.DeserializeObject<ManagerExtensionInfoModel>(responseString);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
