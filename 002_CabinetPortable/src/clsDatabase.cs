/*
 * Fetches the databases available for a customer code with a GET to /api/Database, putting the
 * escaped code in the query string and using "default" when no code is given. It checks the status
 * code itself rather than through the shared helper, and it returns the array unsorted.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Cabinet.Portable.Models;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    public class clsDatabase
    {
        public async Task<DatabaseModel[]> GetCabinetDatabasesAsync(string CabinetServerURL, string DefaultCode = "default")
        {

            try
            {
                HttpClient httpClient;
                Uri CabinetURL;
                HttpResponseMessage response;
                string resultJson;
                int StatusCode;

                httpClient = new HttpClient();

                CabinetURL = new Uri(string.Format("{0}/api/Database?CustomerCode={1}", CabinetServerURL, Uri.EscapeDataString(DefaultCode)));

                response = await httpClient.GetAsync(CabinetURL);

                resultJson = await response.Content.ReadAsStringAsync();

                // Status codes below 300 count as success, while 302, 404 or 500 all throw the
                // same generic exception, and the response text read above is not included in it.
                StatusCode = (int)response.StatusCode;
                if (StatusCode < 300)
                {
                    return (DatabaseModel[])JsonConvert.DeserializeObject(resultJson, typeof(DatabaseModel[]));
                }
                else
                    throw new Exception("No databases returned by the server for the URL and customer code specified. Check your connection settings.");

            }
            catch (Exception ex)
            {
                throw;
            }

        }
    }
}
