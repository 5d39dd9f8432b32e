/*
 * Wraps the server's folder endpoints under /api/Folder as async calls. Each method puts the
 * escaped Token and its other arguments into a query string and sends the request with a new
 * HttpClient. It reads the body as text and passes the response and body to
 * clsCabinetCommon.CheckResponseForError. Only when that call returns false is the body
 * deserialized with Json.NET or turned into a success value. Otherwise read methods return null,
 * the check, edit, copy and move methods return false, and add returns 0. The methods share no
 * state, so they can be called in any order.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading;
using Cabinet.Portable.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Cabinet.Portable
{
	public class clsFolder
	{
		public async Task<FolderModel> GetFolderAsync(string CabinetServerURL, string Token, CancellationToken CancelToken, int CabinetID, int FolderID)
		{
			StringBuilder _args = new StringBuilder();
			// Uri.EscapeDataString keeps characters such as & or = in the token from splitting the
			// query, and it throws ArgumentNullException for a null token. The ID values are ints
			// and need no escaping.
			_args.Append(string.Format("?Token={0}", Uri.EscapeDataString(Token)));
			_args.Append(string.Format("&CabinetID={0}", CabinetID));
			_args.Append(string.Format("&FolderID={0}", FolderID));

			HttpClient _client = new HttpClient();
			// The base URL is joined without trimming, so a trailing slash gives "//api/...".
			Uri _uri = new Uri(string.Format("{0}/api/Folder/GetFolderByID{1}", CabinetServerURL, _args.ToString()));

			HttpResponseMessage _response = await _client.GetAsync(_uri, CancelToken);
			string _responseString = await _response.Content.ReadAsStringAsync();

			// A false result from CheckResponseForError counts as success, so only then is the
			// body parsed.
			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return (FolderModel)JsonConvert.DeserializeObject(_responseString, typeof(FolderModel));
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// Builds a paged and optionally filtered list request. For example, CabinetID 7 and page 2
		/// with no search or sort give
		/// "?Token=...&amp;CabinetID=7&amp;PageNumber=2&amp;PageSize=50&amp;SearchIndex=-1".
		/// </summary>
		public async Task<List<FolderModel>> GetFoldersAsync(string CabinetServerURL, string Token, CancellationToken CancelToken, int CabinetID, string SearchValue = "", int PageNumber = 1, int PageSize = 50, int SearchIndex = -1, string SortOnColumn = "")
		{
			StringBuilder _args = new StringBuilder();
			_args.Append(string.Format("?Token={0}", Uri.EscapeDataString(Token)));
			_args.Append(string.Format("&CabinetID={0}", CabinetID));

			// Blank or whitespace-only search text is left out, though a non-blank value is sent
			// untrimmed. A null SearchValue throws NullReferenceException here.
			if (SearchValue.Trim() != "")
			{
				_args.Append(string.Format("&SearchValue={0}", Uri.EscapeDataString(SearchValue)));
			}
			_args.Append(string.Format("&PageNumber={0}", PageNumber));
			_args.Append(string.Format("&PageSize={0}", PageSize));
			// SearchIndex is always sent, so the default -1 reaches the server too.
			_args.Append(string.Format("&SearchIndex={0}", SearchIndex));

			// A blank or whitespace-only sort column is left out, and a null one throws
			// NullReferenceException.
			if (SortOnColumn.Trim() != "")
			{
				_args.Append(string.Format("&SortOnColumn={0}", Uri.EscapeDataString(SortOnColumn)));
			}

			HttpClient _client = new HttpClient();
			Uri _uri = new Uri(string.Format("{0}/api/Folder{1}", CabinetServerURL, _args.ToString()));

			HttpResponseMessage _response = await _client.GetAsync(_uri, CancelToken);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return (List<FolderModel>)JsonConvert.DeserializeObject(_responseString, typeof(List<FolderModel>));
			}
			else
			{
				return null;
			}
		}
		public async Task<FolderSensitivityModel[]> GetFolderClassesAsync(string CabinetServerURL, string Token, int CabinetID, string RightsType = "view")
		{
			HttpClient _client = new HttpClient();
			// RightsType is trimmed before escaping. This request takes no CancellationToken, so
			// the caller cannot cancel it.
			Uri _uri = new Uri(string.Format("{0}/api/Folder/class?Token={1}&CabinetID={2}&RightsType={3}", CabinetServerURL, System.Uri.EscapeDataString(Token), CabinetID, System.Uri.EscapeDataString(RightsType.Trim())));

			HttpResponseMessage _response = await _client.GetAsync(_uri);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return (FolderSensitivityModel[])JsonConvert.DeserializeObject(_responseString, typeof(FolderSensitivityModel[]));
			}
			else
			{
				return null;
			}
		}
		public async Task<bool> FolderActionCheckAsync(string CabinetServerURL, string Token, int CabinetID, int FolderID, Enumerations.FolderAction FolderAction)
		{
			HttpClient _client = new HttpClient();
			// string.Format writes the enum member's name, not its number, into the Action
			// parameter.
			Uri _uri = new Uri(string.Format("{0}/api/Folder/ActionCheck?Token={1}&CabinetID={2}&FolderID={3}&Action={4}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, FolderID, FolderAction));

			HttpResponseMessage _response = await _client.GetAsync(_uri);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				// The body must be a JSON boolean. Because errors also return false, a false
				// result does not tell a denied action from a failed request.
				return (bool)JsonConvert.DeserializeObject(_responseString, typeof(bool));
			}
			else
			{
				return false;
			}
		}
		public async Task<FolderInfoModel> GetFolderInfoAsync(string CabinetServerURL, string Token, CancellationToken CancelToken, int CabinetID, int FolderID)
		{
			HttpClient _client = new HttpClient();
			Uri _uri = new Uri(string.Format("{0}/api/Folder/Info?Token={1}&CabinetID={2}&FolderID={3}", CabinetServerURL, Uri.EscapeDataString(Token), CabinetID, FolderID));

			HttpResponseMessage _response = await _client.GetAsync(_uri, CancelToken);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return (FolderInfoModel)JsonConvert.DeserializeObject(_responseString, typeof(FolderInfoModel));
			}
			else
			{
				return null;
			}
		}
		public async Task<int> AddFolderAsync(string CabinetServerURL, string Token, FolderCreateEditModel NewFolder)
		{
			HttpClient _client = new HttpClient();
			// StringContent defaults to text/plain, so the content type is set to application/json
			// for the serialized folder.
			HttpContent _content = new StringContent(JsonConvert.SerializeObject(NewFolder));
			_content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
			Uri _uri = new Uri(string.Format("{0}/api/folder?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

			HttpResponseMessage _response = await _client.PostAsync(_uri, _content);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				// This 500 check runs only after CheckResponseForError found no error, so a 500 it
				// did not flag still yields 0 instead of a parse attempt.
				if (_response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					return 0;
				}
				else
				{
					// The body is read as the new ID, possibly JSON-quoted. Quotes and backslashes
					// are stripped, so "\"42\"" becomes 42, and non-numeric text throws
					// FormatException.
					return Convert.ToInt32(_responseString.Replace("\"", "").Replace("\\", ""));
				}
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Uses the same URL as AddFolderAsync but with PUT. Success is only the absence of an
		/// error, and the response body is ignored.
		/// </summary>
		public async Task<bool> EditFolderAsync(string CabinetServerURL, string Token, FolderCreateEditModel UpdateFolder)
		{
			HttpClient _client = new HttpClient();
			HttpContent _content = new StringContent(JsonConvert.SerializeObject(UpdateFolder));
			_content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
			Uri _uri = new Uri(string.Format("{0}/api/folder?Token={1}", CabinetServerURL, Uri.EscapeDataString(Token)));

			HttpResponseMessage _response = await _client.PutAsync(_uri, _content);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public async Task<bool> CopyFolderAsync(string CabinetServerURL, string Token, int SourceCabinetID, int SourceFolderID, int DestinationCabinetID, bool KeepSourceSecurityForFoldersAndDocuments, bool KeepSourceRetentionForDocuments)
		{
			HttpClient _client = new HttpClient();
			// All copy parameters go in the query string, so the PUT body is empty but still
			// labelled JSON.
			HttpContent _content = new StringContent("");
			_content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
			// string.Format writes the two flags as "True" or "False".
			Uri _uri = new Uri(string.Format("{0}/api/folder/CopyFolder?Token={1}&SourceCabinetID={2}&SourceFolderID={3}&DestinationCabinetID={4}&KeepSourceSecurityForFoldersAndDocuments={5}&KeepSourceRetentionForDocuments={6}", CabinetServerURL, Uri.EscapeDataString(Token), SourceCabinetID, SourceFolderID, DestinationCabinetID, KeepSourceSecurityForFoldersAndDocuments, KeepSourceRetentionForDocuments));

			HttpResponseMessage _response = await _client.PutAsync(_uri, _content);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// Works the same way as CopyFolderAsync but sends no keep-security or keep-retention
		/// flags.
		/// </summary>
		public async Task<bool> MoveFolderAsync(string CabinetServerURL, string Token, int SourceCabinetID, int SourceFolderID, int DestinationCabinetID)
		{
			HttpClient _client = new HttpClient();
			HttpContent _content = new StringContent("");
			_content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
			Uri _uri = new Uri(string.Format("{0}/api/folder/MoveFolder?Token={1}&SourceCabinetID={2}&SourceFolderID={3}&DestinationCabinetID={4}", CabinetServerURL, Uri.EscapeDataString(Token), SourceCabinetID, SourceFolderID, DestinationCabinetID));

			HttpResponseMessage _response = await _client.PutAsync(_uri, _content);
			string _responseString = await _response.Content.ReadAsStringAsync();

			if (!clsCabinetCommon.CheckResponseForError(_response, _responseString))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
