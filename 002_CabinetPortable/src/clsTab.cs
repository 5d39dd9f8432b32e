/*
 * Gets a cabinet's tabs over HTTP, turns the JSON reply into TabModel objects, and adds an "All"
 * entry in front, or returns null when the response is flagged as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Cabinet.Portable.Models;


namespace Cabinet.Portable
{
    public class clsTab
    {
        public async Task<TabModel[]> GetTabsAsync(string CabinetServerURL, string Token, int CabinetID)
        {

            var client = new HttpClient();
            // Only the token is escaped; the server URL is used as given and must be absolute, or
            // the Uri constructor throws.
            Uri url = new Uri(string.Format("{0}/api/Tab?Token={1}&CabinetID={2}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID));
            var response = await client.GetAsync(url);
            string Data = await response.Content.ReadAsStringAsync();
            // The body is read before the check so the checker can inspect it too.
            if (!clsCabinetCommon.CheckResponseForError(response, Data))
            {
                TabModel[] TabList = (TabModel[])JsonConvert.DeserializeObject(Data, typeof(TabModel[]));
                TabModel All = new TabModel();
                All.Name = "All";
                All.TabID = 0;
                All.TabOrder = -1;
                All.CabinetID = CabinetID;
                // A literal JSON null leaves TabList null, and this constructor then throws
                // ArgumentNullException.
                List<TabModel> ItemList = new List<TabModel>(TabList);
                // Index 0 keeps "All" first, whatever the TabOrder values.
                ItemList.Insert(0, All);
                return ItemList.ToArray();
            }
            return null;
        }
    }
}
