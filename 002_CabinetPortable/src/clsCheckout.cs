/*
 * Wraps the server's checkout endpoint for three operations: reading the current checkout list,
 * checking a document out and undoing a checkout. All three build the same URL, which is the base
 * address plus /api/checkout with the escaped token in the query string. They differ in HTTP verb:
 * GET for the list, POST for a checkout and DELETE for an undo. POST and DELETE send the same JSON
 * body, a CheckoutModel with cabinet ID, document ID and remarks. Each method reads the whole
 * response body as text before passing the response and that text to
 * clsCabinetCommon.CheckResponseForError. The class holds no state, so its methods can be called
 * in any order.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Cabinet.Portable.Models;
using Newtonsoft.Json;

namespace Cabinet.Portable
{
    public class clsCheckout
    {
        /// <summary>
        /// Gets the document checkout list for returning the checkout status of documents
        /// </summary>
        public async Task<CheckoutModel[]> GetCheckoutItemsAsync(string CabinetServerURL, string Token)
        {
            try
            {
                HttpClient httpClient;
                Uri CabinetURL;
                HttpResponseMessage response;
                string resultJson;
                CheckoutModel[] checkouts;


                httpClient = new HttpClient();

                // Uri.EscapeDataString keeps characters such as & or = in the token from splitting
                // the query string, and a null Token throws before any request is sent.
                CabinetURL = new Uri(string.Format("{0}/api/checkout?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

                response = await httpClient.GetAsync(CabinetURL);

                resultJson = await response.Content.ReadAsStringAsync();

                // A handled invalid token returns null, as the body is then no checkout list.
                if (clsCabinetCommon.CheckResponseForError(response, resultJson))
                    return null;

                // Expects the body to be a JSON array of checkout objects.
                checkouts = (CheckoutModel[])JsonConvert.DeserializeObject(resultJson, typeof(CheckoutModel[]));

                // The list is sorted here by Title in ascending order, and items with equal titles
                // keep the server's order because OrderBy is stable.
                return checkouts.OrderBy(c => c.Title).ToArray();
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        public async Task<bool> CheckoutDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, string Remarks)
        {
            try
            {
                HttpClient httpClient;
                CheckoutModel docCheckout;
                HttpContent httpContent;
                Uri CabinetURL;
                HttpResponseMessage response;
                string resultJson;


                // Only these three fields are set, so any other CheckoutModel properties keep
                // their default values in the serialized body.
                docCheckout = new CheckoutModel();
                docCheckout.CabinetID = CabinetID;
                docCheckout.DocumentID = DocumentID;
                docCheckout.Remarks = Remarks;

                httpClient = new HttpClient();

                httpContent = new StringContent(JsonConvert.SerializeObject(docCheckout));
                // Replaces StringContent's text/plain default so the server reads the body as
                // JSON.
                httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                CabinetURL = new Uri(string.Format("{0}/api/checkout?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

                response = await httpClient.PostAsync(CabinetURL, httpContent);

                resultJson = await response.Content.ReadAsStringAsync();

                // Returns true only when CheckResponseForError returns false; exceptions reach the
                // caller through the rethrow.
                if (!clsCabinetCommon.CheckResponseForError(response, resultJson))
                    return true;

                return false;

            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Undo a checkout
        /// </summary>
        public async Task<bool> UndoCheckoutDocumentAsync(string CabinetServerURL, string Token, int CabinetID, int DocumentID, string Remarks)
        {
            try
            {
                HttpClient httpClient;
                CheckoutModel docCheckout;
                HttpContent httpContent;
                Uri CabinetURL;
                HttpResponseMessage response;
                string resultJson;

                docCheckout = new CheckoutModel();
                docCheckout.CabinetID = CabinetID;
                docCheckout.DocumentID = DocumentID;
                docCheckout.Remarks = Remarks;

                httpClient = new HttpClient();

                httpContent = new StringContent(JsonConvert.SerializeObject(docCheckout));
                httpContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                CabinetURL = new Uri(string.Format("{0}/api/checkout?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));


                // HttpClient's DeleteAsync takes no body, so the DELETE is built as a request
                // message that carries the same JSON as a checkout.
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Delete, CabinetURL);

                request.Content = httpContent;

                response = await httpClient.SendAsync(request);

                resultJson = await response.Content.ReadAsStringAsync();

                if (!clsCabinetCommon.CheckResponseForError(response, resultJson))
                    return true;

                return false;

            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
