/*
 * Fetches repositories, the cabinets of one repository and one cabinet's details from the server's
 * REST API. Each method builds a GET URL from the server base URL, the URL-escaped token and an
 * ID, reads the whole body as text and passes it to clsCabinetCommon.CheckResponseForError. That
 * check throws on server errors, returns true when an expired token was handed to application
 * subscribers, and returns false otherwise, in which case the body is deserialized with Json.NET.
 * Cabinets from both cabinet calls are marked visible before they are returned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Cabinet.Portable.Models;
using System.Net.Http;
using Newtonsoft.Json;
using System;

namespace Cabinet.Portable
{
	public class clsCabinet
	{
        #region RepositoryID
        public async Task<RepositoryModel[]> GetRepositoriesAsync(string CabinetServerURL, string Token)
        {
            HttpClient httpClient;
            Uri uri;
            HttpResponseMessage response;
            string JSONResponse;

            httpClient = new HttpClient();
            // The token is escaped so characters such as + or & stay inside the query value, e.g.
            // "a+b" becomes "a%2Bb"; CabinetServerURL is inserted as given, with "/api" appended
            // directly after it.
            uri = new Uri(string.Format("{0}/api/Repository?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));
            response = await httpClient.GetAsync(uri);

            // The body is read before the status is checked because the error check needs the text
            // to spot an invalid token or to build the exception message.
            JSONResponse = await response.Content.ReadAsStringAsync();
            // False means no error was found, so the body is treated as JSON; true only happens
            // after an invalid-token notice reached a subscriber.
            if (clsCabinetCommon.CheckResponseForError(response, JSONResponse) == false)
            {
                // The `as` cast yields null if the deserialized object is not a RepositoryModel
                // array, and a JSON body of null also gives null.
                return JsonConvert.DeserializeObject(JSONResponse, typeof(RepositoryModel[])) as RepositoryModel[];
            }
            else
            {
                // Reached only when the invalid-token event was raised and handled; every other
                // error has already thrown.
                return null;
            }
        }
        #endregion RepositoryID

        #region CabinetID
        public async Task<List<CabinetModel>> GetCabinetsAsync(string CabinetServerURL, string Token, int RepositoryID)
        {
            HttpClient httpClient;
            Uri uri;
            HttpResponseMessage response;
            string JSONResponse;
            List<CabinetModel> myCabinets;


            httpClient = new HttpClient();
            uri = new Uri(string.Format("{0}/api/Cabinet?Token={1}&RepositoryID={2}", CabinetServerURL, Uri.EscapeDataString(Token), RepositoryID));
            response = await httpClient.GetAsync(uri);

            JSONResponse = await response.Content.ReadAsStringAsync();
            if (clsCabinetCommon.CheckResponseForError(response, JSONResponse) == false)
            {
                myCabinets = JsonConvert.DeserializeObject(JSONResponse, typeof(List<CabinetModel>)) as List<CabinetModel>;

                // Every cabinet returned by this call is flagged visible, overriding whatever the
                // JSON supplied for that property.
                foreach (CabinetModel Cabinet in myCabinets)
                {
                    Cabinet.CabinetIsVisible = true;
                }

                return myCabinets;
            }
            else
            {
                return null;
            }
        }
        #endregion CabinetID

        #region CabinetInformation
        public async Task<CabinetModel> GetCabinetAsync(string CabinetServerURL, string Token, int CabinetID)
        {
            HttpClient httpClient;
            Uri uri;
            HttpResponseMessage response;
            string JSONResponse;
            CabinetModel myCabinet;

            httpClient = new HttpClient();
            uri = new Uri(string.Format("{0}/api/Cabinet/GetCabinetInformation?Token={1}&CabinetID={2}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID));

            response = await httpClient.GetAsync(uri);
            JSONResponse = await response.Content.ReadAsStringAsync();
            if (clsCabinetCommon.CheckResponseForError(response, JSONResponse) == false)
            {
                myCabinet = JsonConvert.DeserializeObject(JSONResponse, typeof(CabinetModel)) as CabinetModel;
                // Same visibility rule as GetCabinetsAsync, so a single fetched cabinet matches
                // those in the list.
                myCabinet.CabinetIsVisible = true;

                return myCabinet;
            }
            else
            {
                return null;
            }
        }
        #endregion CabinetInformation
    }
}
