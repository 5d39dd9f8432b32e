/*
 * Wraps each workflow endpoint of the server as one async method. Each method builds a URI from
 * the caller's server base and token, then sends a GET, POST, PUT or DELETE through a new
 * HttpClient and reads the whole body as a string. It passes the response and body to
 * clsCabinetCommon.CheckResponseForError, where a true result counts as failure. On failure it
 * returns null, false or 0. Otherwise it returns true, deserializes the JSON with Newtonsoft, or
 * parses the body as an integer. No state is kept between calls, so every call must be given the
 * server URL and token again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Cabinet.Portable {
    /// <summary>
    /// Stateless and has no fields, so one instance can serve any number of servers or tokens, and
    /// methods can be called in any order; identifiers returned by one call (for example a workflow
    /// main id) are what the caller feeds into the next.
    /// </summary>
    public class clsWorkflow {

        /// <summary>
        /// Lists the workflow items visible to the token; on failure the result is null rather than
        /// an empty list, so callers must test for null before iterating.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.Workflow.WorkflowModel>> GetWorkFlowItemsAsync(string CabinetServerURL, string Token) {

            HttpClient client = new HttpClient();
            // The token is percent-escaped because it sits in the query string; with token a+b/c
            // it becomes a%2Bb%2Fc. Uri.EscapeDataString throws on a null token, so the token must
            // be set. The base URL is expected without a trailing slash since the format adds one.
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetWorkFlowItems?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))));
            string responseString = await response.Content.ReadAsStringAsync();

            // The body is read before this check so the error helper can inspect both the status
            // and the server's text; returning here skips deserialization of an error body.
            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            List<Cabinet.Portable.Models.Workflow.WorkflowModel> objResponse = (List<Cabinet.Portable.Models.Workflow.WorkflowModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.Workflow.WorkflowModel>));
            // Stamps each item with the server URL and token used for the fetch, so code holding
            // only an item can issue follow-up calls for it; no other method here does this.
            foreach (Cabinet.Portable.Models.Workflow.WorkflowModel objItem in objResponse) {
                objItem.Token = Token;
                objItem.CabinetServerURL = CabinetServerURL;
            }
            return objResponse;

        }

        /// <summary>
        /// Fetches one item by its main id; unlike the list call, the returned model is not stamped
        /// with the token or server URL.
        /// </summary>
        public async Task<Cabinet.Portable.Models.Workflow.WorkflowModel> GetWorkFlowItemInfoAsync(string CabinetServerURL, string Token, int WFMainID) {

            HttpClient client = new HttpClient();
            // WFMainID is formatted with ToString, which for an int gives the same digits as the
            // implicit formatting the other calls use, e.g. 1234 becomes WFMainID=1234.
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetWorkflowItemInfo?Token={1}&WFMainID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID.ToString())));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (Cabinet.Portable.Models.Workflow.WorkflowModel)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(Cabinet.Portable.Models.Workflow.WorkflowModel));

        }

        /// <summary>
        /// Returns the documents bundled under a workflow main id, or null when the server reports
        /// an error.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.Workflow.BundleItemModel>> GetWorkflowBundleItemsAsync(string CabinetServerURL, string Token, int WFMainID) {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetWorkflowBundleItems?Token={1}&WFMainID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.Workflow.BundleItemModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.Workflow.BundleItemModel>));
        }

        /// <summary>
        /// Returns every rule the token may use; a failed call yields null, while a successful call
        /// with no rules yields whatever list the JSON holds.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.Workflow.WorkflowRuleModel>> GetRulesAsync(string CabinetServerURL, string Token) {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetRules?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.Workflow.WorkflowRuleModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.Workflow.WorkflowRuleModel>));
        }

        /// <summary>
        /// Returns the possible destinations for manual routing; null signals a server error.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>> GetSendToListAsync(string CabinetServerURL, string Token) {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetSendToList?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>));
        }

        /// <summary>
        /// Same shape as the send-to list but from the exception endpoint; both deserialize into
        /// the same model type.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>> GetSendToExceptionListAsync(string CabinetServerURL, string Token) {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetSendToExceptionList?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.Workflow.WorkflowSendToModel>));
        }

        #region Route

        /// <summary>
        /// Routes one item to a single user or a group, with IsGroup telling the server how to read
        /// ToID. Only the fields set here go into the JSON body; rule fields keep their defaults.
        /// Returns the integer the server sends back, or 0 on error, so 0 cannot be told apart from
        /// a failed call.
        /// </summary>
        public async Task<int> RouteViaUserOrGroupAsync(string CabinetServerURL, string Token, int CabinetID, int ItemID, string ItemType, int ToID, bool IsGroup, string Notes, bool IsPrivateRoute) {
            Cabinet.Portable.Models.Workflow.RouteItemModel objItem = new Cabinet.Portable.Models.Workflow.RouteItemModel();
            objItem.CabinetID = CabinetID;
            objItem.ItemID = ItemID;
            objItem.ItemType = ItemType;
            objItem.ToID = ToID;
            objItem.IsGroup = IsGroup;
            objItem.Notes = Notes;
            objItem.IsPrivateRoute = IsPrivateRoute;

            HttpClient client = new HttpClient();
            // The route model is serialized to JSON and the content type is set explicitly to
            // application/json so the server binds the body to its model.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(objItem));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/RouteViaUserOrGroup?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))), content);
            string responseString = await response.Content.ReadAsStringAsync();

            // A successful body must be a bare integer; Trim removes surrounding whitespace or a
            // line break, so " 57\r\n" becomes 57. A quoted or non-numeric body makes
            // Convert.ToInt32 throw a FormatException instead of returning 0.
            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return System.Convert.ToInt32(responseString.Trim());
            else return 0;
        }

        /// <summary>
        /// Routes one item through a rule. DestinationType and EvaluateCondition tell the server
        /// how to pick the next step, and ToID and IsGroup stay at their defaults. The result is
        /// parsed like the user or group route, with 0 meaning an error.
        /// </summary>
        public async Task<int> RouteViaRuleAsync(string CabinetServerURL, string Token, int CabinetID, int ItemID, string ItemType, int RuleID, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowDestinationType DestinationType, string EvaluateCondition, string Notes, bool IsPrivateRoute) {
            Cabinet.Portable.Models.Workflow.RouteItemModel objItem = new Cabinet.Portable.Models.Workflow.RouteItemModel();
            objItem.CabinetID = CabinetID;
            objItem.ItemID = ItemID;
            objItem.ItemType = ItemType;
            objItem.RuleID = RuleID;
            // EvaluateCondition travels inside the JSON body, so it needs no URL escaping, unlike
            // the evaluate-value calls that put the value in the query string.
            objItem.EvaluateCondition = EvaluateCondition;
            objItem.DestinationType = DestinationType;
            objItem.Notes = Notes;
            objItem.IsPrivateRoute = IsPrivateRoute;

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(objItem));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/RouteViaRule?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token))), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return System.Convert.ToInt32(responseString.Trim());
            else return 0;
        }

        /// <summary>
        /// Sends many route models in one request under a shared title; each model in the list
        /// should already carry its own cabinet, item and destination fields, because this method
        /// changes none of them.
        /// </summary>
        public async Task<int> RouteBundleAsync(string CabinetServerURL, string Token, List<Cabinet.Portable.Models.Workflow.RouteItemModel> BundleItems, string BundleTitle) {

            HttpClient client = new HttpClient();
            // The list is serialized as a JSON array, so an empty list sends [] and a null list
            // sends null; what the server does with either is decided there.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(BundleItems));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // BundleTitle is escaped for the query string, so spaces and ampersands survive; a
            // null title makes Uri.EscapeDataString throw before any request is sent.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/RouteBundle?Token={1}&BundleTitle={2}", CabinetServerURL, Uri.EscapeDataString(Token), Uri.EscapeDataString(BundleTitle))), content);
            string responseString = await response.Content.ReadAsStringAsync();

            // The returned integer is parsed exactly as in the single-item routes, with 0 standing
            // for a reported error.
            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return System.Convert.ToInt32(responseString.Trim());
            else return 0;
        }

        #endregion

        #region Hold

        /// <summary>
        /// One endpoint with two verbs: IsHold true places a hold with POST, false releases it with
        /// DELETE on the same URI. Either way the result is true when the error check passes and
        /// false otherwise.
        /// </summary>
        public async Task<bool> SetHoldStatusAsync(string CabinetServerURL, string Token, int WFMainID, bool IsHold) {
            // The POST carries an empty body labelled application/json because all parameters
            // travel in the query string.
            if (IsHold) {
                HttpClient client = new HttpClient();
                HttpContent content = new StringContent("");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/SetHoldStatus?Token={1}&WFMainID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID)), content);
                string responseString = await response.Content.ReadAsStringAsync();
                if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
                else return false;
            } else {
                HttpClient client = new HttpClient();
                // DeleteAsync takes no content, so the release request is the URI alone with the
                // same token and main id as the hold.
                HttpResponseMessage response = await client.DeleteAsync(new Uri(string.Format("{0}/api/workflow/SetHoldStatus?Token={1}&WFMainID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID)));
                string responseString = await response.Content.ReadAsStringAsync();
                if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
                else return false;
            }
        }

        #endregion

        #region Trace

        /// <summary>
        /// Reads the routing history for one workflow main id; null means the server reported an
        /// error.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.TraceModel>> GetTraceAsync(string CabinetServerURL, string Token, int WFMainID) {

            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetTrace?Token={1}&WFMainID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.TraceModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.TraceModel>));
        }

        /// <summary>
        /// Overload that finds history by cabinet, item and type instead of by main id; both
        /// overloads call the same endpoint and only the query parameters differ.
        /// </summary>
        public async Task<List<Cabinet.Portable.Models.TraceModel>> GetTraceAsync(string CabinetServerURL, string Token, int CabinetID, int ItemID, string Type) {

            HttpClient client = new HttpClient();
            // Type is placed in the query as given, while the numeric ids are written as plain
            // digits.
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/GetTrace?Token={1}&CabinetID={2}&ItemID={3}&Type={4}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, ItemID, Type)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (List<Cabinet.Portable.Models.TraceModel>)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(List<Cabinet.Portable.Models.TraceModel>));
        }

        #endregion

        #region Bundle

        /// <summary>
        /// Adds a document to an existing bundle; returns true only when the error check finds
        /// nothing.
        /// </summary>
        public async Task<bool> AddBundleItemAsync(string CabinetServerURL, string Token, int WFMainID, int CabinetID, int DocumentID, bool IsPrivateAccess) {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // string.Format writes the bool as True or False, so the query ends with
            // IsPrivateAccess=True or IsPrivateAccess=False.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/BundleItem?Token={1}&WFMainID={2}&CabinetID={3}&DocumentID={4}&IsPrivateAccess={5}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID, CabinetID, DocumentID, IsPrivateAccess)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        /// <summary>
        /// Removes a document from a bundle with DELETE on the same resource path used for adding,
        /// identified by main id, cabinet and document.
        /// </summary>
        public async Task<bool> RemoveBundleItemAsync(string CabinetServerURL, string Token, int WFMainID, int CabinetID, int DocumentID) {
            HttpClient client = new HttpClient();
            HttpResponseMessage response = await client.DeleteAsync(new Uri(string.Format("{0}/api/workflow/BundleItem?Token={1}&WFMainID={2}&CabinetID={3}&DocumentID={4}", CabinetServerURL, Uri.EscapeDataString(Token), WFMainID, CabinetID, DocumentID)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }
        #endregion

        #region Action

        /// <summary>
        /// Completes a manual routing step for a workflow item. The destination id and type and the
        /// action are sent as numbers, and TraceAction defaults to Approved when the caller omits
        /// it.
        /// </summary>
        public async Task<bool> ProcessRouteManualAsync(string CabinetServerURL, string Token, int WFItemID, int SendToID, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowDestinationType SendToType, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowActionType WorkflowActionType, Enumerations.TraceAction TraceAction = Enumerations.TraceAction.Approved) {

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Each enum is cast to int so the query carries its numeric value; a member whose
            // value is 2 is sent as 2, not as its name, so the server and enum values must stay in
            // step.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/ProcessRouteManual?Token={1}&WFItemID={2}&SendToID={3}&SendToType={4}&Action={5}&TraceAction={6}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, SendToID, (int)SendToType, (int)WorkflowActionType, (int)TraceAction)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        /// <summary>
        /// Completes a step routed by a rule. Depending on DestinationType, the string argument
        /// holds either a destination id or a condition value for the server to evaluate.
        /// </summary>
        public async Task<bool> ProcessRouteRuleAsync(string CabinetServerURL, string Token, int WFItemID, string SendToIDorConditionValue, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowDestinationType DestinationType, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowActionType WorkflowActionType, Enumerations.TraceAction TraceAction = Enumerations.TraceAction.Approved) {

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // SendToIDorConditionValue is escaped, so characters such as & or + reach the server as
            // written, while the enums are sent as their integer values, as in the manual variant.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/ProcessRouteRule?Token={1}&WFItemID={2}&SendToIDorConditionValue={3}&DestinationType={4}&Action={5}&TraceAction={6}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, Uri.EscapeDataString(SendToIDorConditionValue), (int)DestinationType, (int)WorkflowActionType, (int)TraceAction)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        #endregion

        #region First Touch

        /// <summary>
        /// Tells the server that the item has been opened; the POST body is empty and the item id
        /// is the only parameter besides the token.
        /// </summary>
        public async Task<bool> SetFirstTouchAsync(string CabinetServerURL, string Token, int WFItemID) {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/SetFirstTouch?Token={1}&WFItemID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        /// <summary>
        /// Bundle version of the first-touch mark, naming the specific cabinet and document inside
        /// the bundled item.
        /// </summary>
        public async Task<bool> SetFirstTouchBundleAsync(string CabinetServerURL, string Token, int WFItemID, int CabinetID, int DocumentID) {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/SetFirstTouchBundle?Token={1}&WFItemID={2}&CabinetID={3}&DocumentID={4}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, CabinetID, DocumentID)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        #endregion

        #region Remarks

        /// <summary>
        /// Stores remarks for an item. The text goes in a JSON body rather than the query, so long
        /// or multi-line remarks need no escaping.
        /// </summary>
        public async Task<bool> SetRemarksAsync(string CabinetServerURL, string Token, int WFItemID, string Remarks) {
            Cabinet.Portable.Models.Workflow.RemarksModel objRemarks = new Cabinet.Portable.Models.Workflow.RemarksModel();
            objRemarks.Remarks = Remarks;

            HttpClient client = new HttpClient();
            // Only the Remarks property is set, so any other members of the remarks model are
            // serialized with their defaults.
            HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(objRemarks));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/SetRemarks?Token={1}&WFItemID={2}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        #endregion

        #region Rule

        /// <summary>
        /// Moves the current workflow item onto another rule with PUT, the only PUT in the class,
        /// and returns whether the error check passed.
        /// </summary>
        public async Task<bool> SetNewRuleIDForCurrentItemAsync(string CabinetServerURL, string Token, int WFItemID, int RuleID) {

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // The PUT carries an empty application/json body because both ids travel in the query
            // string.
            HttpResponseMessage response = await client.PutAsync(new Uri(string.Format("{0}/api/workflow/SetNewRuleIDForCurrentItem?Token={1}&WFItemID={2}&RuleID={3}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, RuleID)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }
        /// <summary>
        /// Asks the server to evaluate a value against a rule before any workflow item exists,
        /// using the cabinet, folder and document as context. It returns the server's integer
        /// answer, or 0 on error.
        /// </summary>
        public async Task<int> EvaluateValueForRuleOnStartAsync(string CabinetServerURL, string Token, int RuleID, int CabinetID, int FolderID, int DocumentID, string EvaluateValue) {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // EvaluateValue is escaped for the query, so a value such as a&b arrives intact as
            // a%26b; a null value throws before the request is sent.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/EvaluateValueForRuleOnStart?Token={1}&RuleID={2}&CabinetID={3}&FolderID={4}&DocumentID={5}&EvaluateValue={6}", CabinetServerURL, Uri.EscapeDataString(Token), RuleID, CabinetID, FolderID, DocumentID, Uri.EscapeDataString(EvaluateValue))), content);
            string responseString = await response.Content.ReadAsStringAsync();

            // The integer comes from the trimmed body as in the route calls, so 0 can mean either
            // a real answer of 0 or an error.
            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return System.Convert.ToInt32(responseString.Trim());
            else return 0;
        }

        /// <summary>
        /// Same evaluation for an item already in a workflow, where the item id replaces the rule
        /// and location parameters.
        /// </summary>
        public async Task<int> EvaluateValueForRuleOnMoveAsync(string CabinetServerURL, string Token, int WFItemID, string EvaluateValue) {
            HttpClient client = new HttpClient();
            HttpContent content = new StringContent("");
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/EvaluateValueForRuleOnMove?Token={1}&WFItemID={2}&EvaluateValue={3}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, Uri.EscapeDataString(EvaluateValue))), content);
            string responseString = await response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return System.Convert.ToInt32(responseString.Trim());
            else return 0;
        }

        /// <summary>
        /// Reads what a rule needs before starting a route, identified only by rule id; null means
        /// the server reported an error.
        /// </summary>
        public async Task<Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel> PreProcessRouteRuleAsync(string CabinetServerURL, string Token, int RuleID) {

            HttpClient client = new HttpClient();
            // The request is a GET, so only the query string reaches the server.
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/PreProcessRouteRule?Token={1}&RuleID={2}", CabinetServerURL, Uri.EscapeDataString(Token), RuleID)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel));
        }

        /// <summary>
        /// Overload for an existing item that also passes the intended action, so the server can
        /// prepare the rule for that action.
        /// </summary>
        public async Task<Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel> PreProcessRouteRuleAsync(string CabinetServerURL, string Token, int WFItemID, Cabinet.Portable.Models.Workflow.Enumerations.WorkflowActionType WorkflowActionType) {

            HttpClient client = new HttpClient();
            // The action enum is sent as its integer value, matching how the process-route calls
            // send it.
            HttpResponseMessage response = await client.GetAsync(new Uri(string.Format("{0}/api/workflow/PreProcessRouteRule?Token={1}&WFItemID={2}&WorkflowActionType={3}", CabinetServerURL, Uri.EscapeDataString(Token), WFItemID, (int)WorkflowActionType)));
            string responseString = await response.Content.ReadAsStringAsync();

            if (clsCabinetCommon.CheckResponseForError(response, responseString)) return null;

            return (Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel)Newtonsoft.Json.JsonConvert.DeserializeObject(responseString, typeof(Cabinet.Portable.Models.Workflow.PreProcessRouteRuleModel));
        }

        #endregion

        #region Recall

        /// <summary>
        /// Recalls a workflow item with a note. Unlike every other method, the token travels in the
        /// JSON body, and the URI has no query string.
        /// </summary>
        public async Task<bool> RecallWorkflowItemAsync(string CabinetServerURL, string Token, int WFItemID, string Remarks) {
            StringBuilder sb = new StringBuilder();
            // The JSON is written by hand into the StringBuilder through a StringWriter. It is
            // read only after the using block has disposed the writer, which closes the object so
            // the text is complete. A null token or remarks is written as JSON null.
            using (Newtonsoft.Json.JsonTextWriter writer = new Newtonsoft.Json.JsonTextWriter(new StringWriter(sb))) {
                writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                writer.WriteStartObject();
                writer.WritePropertyName("Token");
                writer.WriteValue(Token);
                writer.WritePropertyName("WFItemID");
                writer.WriteValue(WFItemID);
                writer.WritePropertyName("Remarks");
                writer.WriteValue(Remarks);
                writer.WriteEndObject();
            }

            HttpClient client = new HttpClient();
            HttpContent content = new StringContent(sb.ToString());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The URI is just the base plus the endpoint path, so everything the server needs must
            // be in the body written above.
            HttpResponseMessage response = await client.PostAsync(new Uri(string.Format("{0}/api/workflow/RecallWorkflowItem", CabinetServerURL)), content);
            string responseString = await response.Content.ReadAsStringAsync();

            // Reports success as a bool in the same way as the other action calls: true when the
            // error check finds nothing, false otherwise.
            if (!clsCabinetCommon.CheckResponseForError(response, responseString)) return true;
            else return false;
        }

        #endregion
    }

}
