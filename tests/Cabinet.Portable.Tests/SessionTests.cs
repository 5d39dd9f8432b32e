/*
 * L1 session, L2 server info, L3 databases and L25 the response check and global events.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Cabinet.Portable;
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Xunit;
using GlobalEvent = Cabinet.Portable.clsCabinetCommon.GlobalEvent;

/// <summary>
/// Covers the session lifecycle, server and database queries, the shared response check and the
/// static global events. Most tests log in through the base class and pass URL and token to each
/// client. The response-check test instead calls clsCabinetCommon.CheckResponseForError directly
/// with hand-built responses. GlobalEvent events are static, so every test that subscribes also
/// detaches its handlers, in finally blocks or before asserting, so no handler stays attached for a
/// later test that fires the same event.
/// </summary>
public class SessionTests : LibraryTest
{
    public SessionTests(CabinetServerFixture server) : base(server) { }

    [Fact]
    public async Task SessionLivesFromLoginToLogout()
    {
        clsSession session = new clsSession();
        string token = await Login();
        Assert.True(await session.IsTokenValidAsync(URL, token));
        // A live token yields a link handle starting with LNK-; after logout the same call returns
        // an empty string rather than throwing.
        Assert.StartsWith("LNK-", await session.GetLinkHandleAsync(URL, token));
        Assert.True(await session.LogoutAsync(URL, token));
        Assert.False(await session.IsTokenValidAsync(URL, token));
        Assert.Equal("", await session.GetLinkHandleAsync(URL, token));

        // A second token is needed for the synchronous Logout, since the first one has already
        // been ended.
        string second = await Login();
        Assert.True(session.Logout(URL, second));
        Assert.False(await session.IsTokenValidAsync(URL, second));
    }

    [Fact]
    public async Task RefusedLoginGivesLoginFailedWithTheReason()
    {
        SessionModel refused = await new clsSession().LoginAsync(URL, "admin", "wrong", "CabinetMain");
        // A refused login still returns a SessionModel: Token is the literal LoginFailed and Info
        // carries the reason, here mentioning the password.
        Assert.Equal("LoginFailed", refused.Token);
        Assert.Contains("password", refused.Info);
        // An unknown database name also gives LoginFailed, even with correct credentials.
        Assert.Equal("LoginFailed", (await new clsSession().LoginAsync(URL, "admin", "admin123", "NoSuchDatabase")).Token);
    }

    [Fact]
    public async Task ChangedPasswordReplacesTheOldOne()
    {
        clsSession session = new clsSession();
        // A wrong old password returns false and changes nothing; after the real change the base
        // Login helper must return LoginFailed for the old password and a real token for the new
        // one.
        Assert.False(await session.ChangePasswordAsync(URL, "jane", "wrong", "new-secret", "CabinetMain"));
        Assert.True(await session.ChangePasswordAsync(URL, "jane", "jane123", "new-secret", "CabinetMain"));
        Assert.Equal("LoginFailed", await Login("jane", "jane123"));
        Assert.NotEqual("LoginFailed", await Login("jane", "new-secret"));
    }

    [Fact]
    public async Task ServerInfoAnonymousAndSignedIn()
    {
        clsServer server = new clsServer();
        string token = await Login();
        Assert.Equal("1.0.0-stand-in", await server.GetServerVersionAsync(URL));
        // The settings call returns raw JSON text, so the test parses it and reads
        // WebServiceVersion; the token overload of GetServerVersionAsync returns a model with that
        // same field.
        Assert.Equal("1.0.0-stand-in", (string)Newtonsoft.Json.Linq.JObject.Parse(await server.GetAllServerSettingsAsync(URL, token))["WebServiceVersion"]);
        Assert.Equal("1.0.0-stand-in", (await server.GetServerVersionAsync(URL, token)).WebServiceVersion);
    }

    [Fact]
    public async Task DatabasesOfACustomerCode()
    {
        clsDatabase databases = new clsDatabase();
        // The databases are compared as strings in this exact order, while an unknown customer
        // code must throw instead of returning an empty array.
        Assert.Equal(new[] { "CabinetMain", "CabinetArchive" }, Array.ConvertAll(await databases.GetCabinetDatabasesAsync(URL), d => d.ToString()));
        await Assert.ThrowsAsync<Exception>(() => databases.GetCabinetDatabasesAsync(URL, "nobody"));
    }

    [Fact]
    public async Task DeadTokenRaisesInvalidTokenEventOrThrows()
    {
        string token = await Login();
        await new clsSession().LogoutAsync(URL, token);
        // With no InvalidTokenEvent subscriber, a call made with a logged-out token throws an
        // Exception whose message is exactly InvalidTokenException.
        Exception e = await Assert.ThrowsAsync<Exception>(() => new clsCabinet().GetRepositoriesAsync(URL, token));
        Assert.Equal("InvalidTokenException", e.Message);

        int raised = 0;
        EventHandler handler = (s, a) => raised++;
        // With a handler attached, the same call raises the event once and returns null instead of
        // throwing; the finally block detaches the handler even if the assertion fails.
        GlobalEvent.InvalidTokenEvent += handler;
        try
        {
            Assert.Null(await new clsCabinet().GetRepositoriesAsync(URL, token));
        }
        finally
        {
            GlobalEvent.InvalidTokenEvent -= handler;
        }
        Assert.Equal(1, raised);
    }

    /// <summary>
    /// Builds a response with the given status and, only when cabinetError is not null, the
    /// cabineterror header that the check reads.
    /// </summary>
    private static HttpResponseMessage Response(HttpStatusCode status, string cabinetError = null)
    {
        HttpResponseMessage response = new HttpResponseMessage(status);
        if (cabinetError != null) response.Headers.Add("cabineterror", cabinetError);
        return response;
    }

    [Fact]
    public void CheckResponseForErrorRules()
    {
        // The cases fix the rules: a success status returns false; 404 and 400 throw a message
        // naming the code and its enum name; a 500 with a non-blank cabineterror header throws the
        // header text; a blank or missing header falls back to the body; the InvalidTokenException
        // body throws just that name while nobody listens.
        Assert.False(clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.OK), "[]"));
        Assert.Equal("Server returned status code 404 NotFound.", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.NotFound), "gone")).Message);
        Assert.Equal("Server returned status code 400 BadRequest.", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.BadRequest), "why")).Message);
        Assert.Equal("Folder 9 not found", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.InternalServerError, "Folder 9 not found"), "body")).Message);
        // A header of a single space counts as blank, so the body text becomes the message.
        Assert.Equal("body", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.InternalServerError, " "), "body")).Message);
        Assert.Equal("body", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.InternalServerError), "body")).Message);
        Assert.Equal("InvalidTokenException", Assert.Throws<Exception>(() => clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.InternalServerError), "InvalidTokenException: expired")).Message);

        object sender = "unset";
        EventHandler handler = (s, a) => sender = s;
        GlobalEvent.InvalidTokenEvent += handler;
        try
        {
            // With a subscriber attached, the InvalidTokenException body makes the check return
            // true rather than throw, and the handler must receive a null sender; sender starts as
            // "unset", so a handler that never ran would fail the check after the finally block.
            Assert.True(clsCabinetCommon.CheckResponseForError(Response(HttpStatusCode.InternalServerError), "InvalidTokenException"));
        }
        finally
        {
            GlobalEvent.InvalidTokenEvent -= handler;
        }
        Assert.Null(sender);
    }

    [Fact]
    public void FireMethodsReachSubscribersAndTolerateNone()
    {
        FolderModel folder = new FolderModel { FolderID = 7 };
        DocumentModel document = new DocumentModel { DocumentID = 8 };
        // Firing with no handler attached must not throw; this runs before any subscription in
        // this test.
        GlobalEvent.FireGlobalFolderFavoriteChangedEvent(folder);
        GlobalEvent.FireGlobalDocumentWorkflowedEvent(new List<DocumentModel> { document });

        List<object> seen = new List<object>();
        GlobalEvent.FolderFavoriteChangedEventHandler folderFavorite = f => seen.Add(f);
        GlobalEvent.DocumentFavoriteChangedEventHandler documentFavorite = d => seen.Add(d);
        GlobalEvent.DocumentCheckoutChangedEventHandler checkout = d => seen.Add(d);
        GlobalEvent.DocumentWorkflowedEventHandler documents = l => seen.Add(l);
        GlobalEvent.FolderWorkflowedEventHandler folders = l => seen.Add(l);
        GlobalEvent.FolderFavoriteChangedEvent += folderFavorite;
        GlobalEvent.DocumentFavoriteChangedEvent += documentFavorite;
        GlobalEvent.DocumentCheckoutChangedEvent += checkout;
        GlobalEvent.DocumentWorkflowedEvent += documents;
        GlobalEvent.FolderWorkflowedEvent += folders;
        List<DocumentModel> documentList = new List<DocumentModel> { document };
        List<FolderModel> folderList = new List<FolderModel> { folder };
        GlobalEvent.FireGlobalFolderFavoriteChangedEvent(folder);
        GlobalEvent.FireGlobalDocumentFavoriteChangedEvent(document);
        GlobalEvent.FireGlobalDocumentCheckoutChangedEvent(document);
        GlobalEvent.FireGlobalDocumentWorkflowedEvent(documentList);
        GlobalEvent.FireGlobalFolderWorkflowedEvent(folderList);
        GlobalEvent.FolderFavoriteChangedEvent -= folderFavorite;
        GlobalEvent.DocumentFavoriteChangedEvent -= documentFavorite;
        GlobalEvent.DocumentCheckoutChangedEvent -= checkout;
        GlobalEvent.DocumentWorkflowedEvent -= documents;
        GlobalEvent.FolderWorkflowedEvent -= folders;
        // Handlers were detached first so later tests are unaffected; seen must hold the five
        // fired arguments in firing order, one per event, which shows each Fire method reaches
        // only its own event.
        Assert.Equal(new object[] { folder, document, document, documentList, folderList }, seen);
    }
}
