/*
 * Wraps the server's note endpoints in four async calls. Each call builds its own HttpClient,
 * sends one request with the session token in the query string, reads the whole body as a string,
 * and lets clsCabinetCommon.CheckResponseForError judge the response before Json.NET turns the
 * body into a result. No state is kept between calls or instances, so the methods can be called in
 * any order. A caller usually lists notes first, then passes a NoteModel, or a note ID with the
 * same NoteType, back to add, update or delete it. Errors flagged by the check come back as null,
 * 0 or false, while transport failures still surface as exceptions from the awaited request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Cabinet.Portable.Models;

namespace Cabinet.Portable
{
    /// <summary>
    /// Performs actions on Note objects in the Cabinet database.
    /// </summary>
    public class clsNote
    {
        #region "Public methods"

        /// <summary>
        /// Retrieves a list of all Notes of a given type.
        /// </summary>
        /// <param name="CabinetServerURL">The URL of the Cabinet Server API</param>
        /// <param name="Token">A valid session token, used to authenticate the API request</param>
        /// <param name="NoteType">The type of Note to retrieve - these are defined in the Enumerations.NoteType enumerator</param>
        /// <param name="CabinetID">The database ID of the cabinet that the notes should belong to</param>
        /// <param name="FolderID">The database ID of the folder that the notes should belong to. This should be set to 0 if the NoteType is Cabinet or Folder</param>
        /// <returns>List (Of NoteModel)</returns>
        public async Task<List<NoteModel>> GetNotesAsync(
            string CabinetServerURL, 
            string Token,
            Enumerations.NoteType NoteType,
            int CabinetID, 
            int FolderID)
        {
            System.Net.Http.HttpClient oHTTP = new System.Net.Http.HttpClient();
            Uri URI;
            System.Net.Http.HttpResponseMessage Response;
            string ResponseString;

            // CabinetServerURL is inserted as given, so it should carry no trailing slash; only
            // Token is escaped, so a token of "a b" goes out as "a%20b", while the enum is written
            // by its name and the IDs as plain decimal numbers.
            URI = new Uri(string.Format(
                "{0}/api/note/GetNotes?Token={1}&NoteType={2}&CabinetID={3}&FolderID={4}",
                CabinetServerURL, 
                Uri.EscapeDataString(Token), 
                NoteType, 
                CabinetID, 
                FolderID));

            // GetAsync does not throw on a non-success status code, so the body is always read and
            // both status and body are handed to the error check.
            Response = await oHTTP.GetAsync(URI);

            ResponseString = await Response.Content.ReadAsStringAsync();

            // A true result from the check means the response is an error, so deserialization runs
            // only when it returns false.
            if (!clsCabinetCommon.CheckResponseForError(Response, ResponseString))
            {
                // The "as" cast gives null when the body is not a list, as with a JSON null, so
                // callers can receive null even on a successful response.
                return JsonConvert.DeserializeObject(
                        ResponseString,
                        typeof(List<NoteModel>)) as List<NoteModel>;
            }

            // Reached only when the check reports an error; null then stands for failure.
            return null;

        }

        /// <summary>
        /// Adds a new Note to the Cabinet database.
        /// </summary>
        /// <param name="CabinetServerURL">The URL of the Cabinet Server API</param>
        /// <param name="Token">A valid session token, used to authenticate the API request</param>
        /// <param name="NewNote">A new NoteModel object, that will be added to the database</param>
        /// <returns>Int32 - the ID of the Note object in the Cabinet database</returns>
        public async Task<int> AddNoteAsync(string CabinetServerURL, string Token, NoteModel NewNote)
        {
            System.Net.Http.HttpClient oHTTP = new System.Net.Http.HttpClient();
            // The whole NoteModel is serialized to JSON, and the media type is set explicitly
            // because StringContent otherwise labels the body as text/plain.
            System.Net.Http.HttpContent Content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(NewNote));
            Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            Uri URI = new Uri(string.Format(
                "{0}/api/note/AddNote?Token={1}",
                CabinetServerURL, 
                Uri.EscapeDataString(Token)));

            System.Net.Http.HttpResponseMessage Response = await oHTTP.PostAsync(URI, Content);

            string ResponseString = await Response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(Response, ResponseString))
            {
                // The server answers with a bare JSON number, so a body of "42" becomes 42, the
                // new note's ID.
                return Convert.ToInt32(JsonConvert.DeserializeObject(ResponseString, typeof(Int32)));
            }

            // Callers should treat 0 as a failed add, since it is returned whenever the check
            // reports an error.
            return 0;

        }

        /// <summary>
        /// Updates an existing note in the Cabinet database.
        /// </summary>
        /// <param name="CabinetServerURL">The URL of the Cabinet Server API</param>
        /// <param name="Token">A valid session token, used to authenticate the API request</param>
        /// <param name="Note">A completed NoteModel object, that will be updated in the database</param>
        /// <returns>Boolean</returns>
        public async Task<bool> UpdateNoteAsync(string CabinetServerURL, string Token, NoteModel Note)
        {
            System.Net.Http.HttpClient oHTTP = new System.Net.Http.HttpClient();
            System.Net.Http.HttpContent Content = new System.Net.Http.StringContent(JsonConvert.SerializeObject(Note));
            Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");

            Uri URI = new Uri(string.Format(
                "{0}/api/note/UpdateNote?Token={1}",
                CabinetServerURL, 
                Uri.EscapeDataString(Token)));

            // The update goes out as PUT with the serialized note as its body, so the server
            // matches the existing note from the data inside the model.
            System.Net.Http.HttpResponseMessage Response = await oHTTP.PutAsync(URI, Content);

            string ResponseString = await Response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(Response, ResponseString))
            {
                // A body of "true" becomes true; a JSON null converts to false, which reads the
                // same as a failure.
                return Convert.ToBoolean(JsonConvert.DeserializeObject(ResponseString, typeof(Boolean)));
            }

            return false;

        }

        /// <summary>
        /// Permanently removes a Note from the Cabinet database
        /// </summary>
        /// <param name="CabinetServerURL">The URL of the Cabinet Server API</param>
        /// <param name="Token">A valid session token, used to authenticate the API request</param>
        /// <param name="NoteID">The ID of the Note that should be removed</param>
        /// <param name="NoteType">The type of note that should be removed (and was used to retrieve the ID being used - Note IDs are not unique across the Cabinet, Document and Folder tables)</param>
        /// <returns>Boolean</returns>
        public async Task<bool> DeleteNoteAsync(string CabinetServerURL, string Token, int NoteID, Enumerations.NoteType NoteType)
        {
            System.Net.Http.HttpClient oHTTP = new System.Net.Http.HttpClient();

            // DELETE carries no body, so the note ID and its type travel in the query string;
            // NoteType must be the same one used when the ID was fetched.
            Uri URI = new Uri(string.Format(
                "{0}/api/note/DeleteNote?Token={1}&NoteID={2}&NoteType={3}",
                CabinetServerURL, 
                Uri.EscapeDataString(Token), 
                NoteID, 
                NoteType));

            System.Net.Http.HttpResponseMessage Response = await oHTTP.DeleteAsync(URI);

            string ResponseString = await Response.Content.ReadAsStringAsync();

            if (!clsCabinetCommon.CheckResponseForError(Response, ResponseString))
            {
                return Convert.ToBoolean(JsonConvert.DeserializeObject(ResponseString, typeof(Boolean)));
            }

            // Returned on error, which makes it indistinguishable from the server answering false.
            return false;

        }

        #endregion

    }
}
