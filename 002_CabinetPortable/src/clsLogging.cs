/*
 * Posts one log entry as JSON to the server's logging endpoint and returns the integer the server
 * sends back. The blocking and async methods build the same URL and LoggingModel body but differ
 * on failure. The blocking one throws when the HTTP status is not a success and returns 0 when the
 * shared check reports an error. The async one skips the status test, relies on the check alone,
 * and returns 0 instead of throwing.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
    public class clsLogging
    {
        public int AddLogEntry(string CabinetServerURL
                              , string Token
                              , string Info1
                              , string Info2
                              , string Details1
                              , string Details2
                              , string AppID = ""
                        )
        {
            using (var client = new HttpClient())
            {
                var uri = new System.Uri(string.Format("{0}/api/Logging?Token={1}",
                                          CabinetServerURL,
                                          System.Uri.EscapeDataString(Token))
                    );

                var logRowModel = new Cabinet.Portable.Models.LoggingModel()
                {
                    Info1 = Info1,
                    Info2 = Info2,
                    Details1 = Details1,
                    Details2 = Details2,
                    AppID = AppID
                };

                HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(logRowModel));

                // StringContent is created without a JSON media type, so the header is replaced
                // here to mark the body as application/json.
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

                // Blocks on .Result until the POST completes, so a transport failure arrives
                // wrapped in an AggregateException.
                var result = client.PostAsync(uri, content).Result;

                if (result.IsSuccessStatusCode)
                {
                    HttpContent logResult = result.Content;
                    string responseMessage = logResult.ReadAsStringAsync().Result;

                    if (!clsCabinetCommon.CheckResponseForError(result, responseMessage))
                        return System.Convert.ToInt32(Newtonsoft.Json.JsonConvert.DeserializeObject(responseMessage) as string);
                    return 0;
                }
                // Reached only for a non-success status code; the using block still disposes the
                // client.
                throw new System.Exception("Log item failed.");
            }



        }
        public async Task<int> AddLogEntryAsync(string CabinetServerURL
                                                , string Token
                                                , string Info1
                                                , string Info2
                                                , string Details1
                                                , string Details2
                                                , string AppID = ""
                                        )
        {
            var RetVal = 0;

            var client = new HttpClient();
            var uri = new System.Uri(
                    string.Format("{0}/api/Logging?Token={1}",
                                  CabinetServerURL,
                                  System.Uri.EscapeDataString(Token)
                                 )
            );

            var logRowModel = new Cabinet.Portable.Models.LoggingModel()
            {
                Info1 = Info1,
                Info2 = Info2,
                Details1 = Details1,
                Details2 = Details2,
                AppID = AppID
            };


            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(logRowModel));

            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            var response = await client.PostAsync(uri, content);

            var responseMessage = await response.Content.ReadAsStringAsync();
            // Unlike AddLogEntry, the status code is not tested here, so an error status leads to
            // 0 only if the check flags it.
            if (!clsCabinetCommon.CheckResponseForError(response, responseMessage))
                RetVal = System.Convert.ToInt32(Newtonsoft.Json.JsonConvert.DeserializeObject(responseMessage) as string);
            return RetVal;

        }
    }
}
