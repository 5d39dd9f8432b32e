/*
 * Lists, adds and removes the user's bookmarks through one endpoint, api/bookmark, with the HTTP
 * verb picking the operation. GET returns the array, POST takes a JSON FavoriteModel, and DELETE
 * takes the ID in the query. Each method makes its own HttpClient, sends the escaped token in the
 * query string, and passes the status and body to clsCabinetCommon.CheckResponseForError. When
 * that check returns true, the method returns null, 0 or false rather than throwing.
 */
using Cabinet.Portable.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
    public class clsFavorites
    {
        /// <summary>
        /// Gets a list of users current user favorites
        /// </summary>
        /// <param name="Token">CABINET Token</param>
        /// <returns>FavoriteModels[]</returns>
        public async Task<FavoriteModel[]> GetFavoritesAsync(string CabinetServerURL, string Token)
        {
            var client = new HttpClient();

            Uri uri = new Uri(string.Format("{0}/api/bookmark?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            var response = await client.GetAsync(uri);

            string result = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, result))
            {
                var array = (FavoriteModel[])JsonConvert.DeserializeObject(result, typeof(FavoriteModel[]));
                // OrderBy is stable and uses the default string comparer, so bookmarks with equal
                // names keep the server's order.
                var sort = array.OrderBy(f => f.Name);
                return sort.ToArray();
            }

            return null;
        }
        /// <summary>
        /// Adds a new FavoriteModel for the user. 
        /// </summary>
        /// <param name="Token">CABINET Token</param>
        /// <param name="Favorite">==> FavoriteModel</param>
        public async Task<int> AddFavoriteAsync(string CabinetServerURL, string Token, FavoriteModel Favorite)
        {
            var client = new HttpClient();

            HttpContent content = new StringContent(JsonConvert.SerializeObject(Favorite));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            Uri uri = new Uri(string.Format("{0}/api/bookmark?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

            var response = await client.PostAsync(uri, content);
            string result = await response.Content.ReadAsStringAsync();

            // The new ID arrives as a JSON string, so quotes and backslashes are stripped first: a
            // body of "42" becomes 42. A body that is not a whole number after stripping raises
            // FormatException.
            if (!clsCabinetCommon.CheckResponseForError(response, result))
                return Convert.ToInt32(result.Replace("\"", "").Replace("\\", ""));

            return 0;
        }
        /// <summary>
        /// Deletes a FavoriteModel from the users current Favorites
        /// </summary>
        /// <param name="Token">CABINET Token</param>
        /// <param name="FavoriteID">==> FavoriteModel ID</param>
        public async Task<bool> RemoveFavoriteAsync(string CabinetServerURL, string Token, int FavoriteID)
        {
            var client = new HttpClient();

            // FavoriteID is formatted straight into the query, so 7 gives &BookmarkID=7. The body
            // is read only so it can be passed to the error check.
            Uri uri = new Uri(string.Format("{0}/api/bookmark?Token={1}&BookmarkID={2}", CabinetServerURL, Uri.EscapeDataString(Token), FavoriteID));
            var response = await client.DeleteAsync(uri);

            string result = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, result))
                return true;

            return false;
        }


    }
}
