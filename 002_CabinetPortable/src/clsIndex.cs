/*
 * Reads a cabinet's index definitions and its pick-list entries from the server with GET requests.
 * Both methods build a query URL carrying the escaped token and cabinet ID, read the whole body as
 * text, and pass the response and body to the shared error check. They deserialize the JSON into
 * models only when that check returns false, and otherwise return null. They share no state, so
 * calls may come in any order.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
    public class clsIndex
    {

        /// <summary>
        /// The server base URL is placed before the path without escaping, so it must form an
        /// absolute URI or the Uri constructor throws.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.IndiciesModel>> GetIndiciesAsync(string CabinetServerURL,
                                                                                        string Token, 
                                                                                        int CabinetID)
        {
            var RetVal = default(List<Cabinet.Portable.Models.IndiciesModel>);


            var client = new HttpClient();
            var uri = new System.Uri(string.Format("{0}/api/index?Token={1}&CabinetID={2}",
                                                   CabinetServerURL,
                                                   System.Uri.EscapeDataString(Token),
                                                   CabinetID
                                                        )
            );
            var response = await client.GetAsync(uri);
            var responseString = await response.Content.ReadAsStringAsync();

            // The body is read before the check even when the request failed, so the check can
            // inspect the error text; when the check returns true the method skips deserializing
            // and returns null.
            if (!clsCabinetCommon.CheckResponseForError(response, responseString))
            {
                // A JSON body of null also yields a null list.
                RetVal = (List<Cabinet.Portable.Models.IndiciesModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.IndiciesModel>));
            }
            return RetVal;
        }
        public async Task<Cabinet.Portable.Models.IndexPickListItemModel[]> GetIndexPickFromListAsync(string CabinetServerURL,
                                                                                                      string Token,
                                                                                                      int CabinetID)
        {
            var RetVal = default(Cabinet.Portable.Models.IndexPickListItemModel[]);

            var client = new HttpClient();
            // Same flow as GetIndiciesAsync but against the pick-list path, deserializing into an
            // array instead of a list.
            var uri = new System.Uri(string.Format("{0}/api/index/GetIndexPickFromList?Token={1}&CabinetID={2}",
                                                   CabinetServerURL,
                                                   System.Uri.EscapeDataString(Token),
                                                   CabinetID
                                                        )
            );
            var response = await client.GetAsync(uri);
            var responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString))
            {
                RetVal = (Cabinet.Portable.Models.IndexPickListItemModel[])Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(Cabinet.Portable.Models.IndexPickListItemModel[]));
            }
            return RetVal;
        }
    }
}
