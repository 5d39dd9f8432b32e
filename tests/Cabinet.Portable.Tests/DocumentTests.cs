/*
 * L9 document files, L10 lookup, L11 edits, L12 rights, L13 checkout, L14 annotations, L15 notes
 * and L16 previews.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Cabinet.Portable;
using Cabinet.Portable.Models;
using Cabinet.Portable.Models.Document;
using Xunit;
using Segment = Cabinet.Portable.Models.TemplateModel.DocumentSegments.Segment;

public class DocumentTests : LibraryTest
{
    public DocumentTests(CabinetServerFixture server) : base(server) { }

    private readonly clsDocument document = new clsDocument();

    [Fact]
    public async Task DownloadReportsProgressToTheFullLengthAndMatchesTheHash()
    {
        string token = await Login();
        // 40001 seeded random bytes give the same content on every run. The length is checked
        // against the total reported to the progress callback.
        byte[] bytes = new byte[40001];
        new Random(1).NextBytes(bytes);
        int id = await document.AddDocumentAsync(URL, token, 1, 1, 1, 1, 12, 0, 1, 0, 0, "Big scan", ".pdf", new MemoryStream(bytes));
        List<long> seen = new List<long>();
        Stream download = await document.DownloadDocumentAsync(URL, token, await document.GetDocumentAsync(URL, token, 1, id), (position, total) => { Assert.Equal(bytes.Length, total); seen.Add(position); });
        Assert.Equal(bytes, ((MemoryStream)download).ToArray());
        Assert.Equal(bytes.Length, seen.Last());
        // Comparing the positions with a sorted copy shows progress never went backwards. The last
        // position equals the full length.
        Assert.Equal(seen.OrderBy(p => p), seen);
        // Lowercase hex with no dashes, the format the server's hash is compared in.
        string md5 = BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", "").ToLower();
        Assert.Equal(md5, await document.GetDocumentMD5HashAsync(URL, token, 1, id));
        // An unknown document ID makes the download throw with a message naming the ID.
        Exception unknown = await Assert.ThrowsAsync<Exception>(() => document.DownloadDocumentAsync(URL, token, new DocumentModel { CabinetID = 1, DocumentID = 4242, ExtensionName = ".pdf" }, null));
        Assert.Equal("Document 4242 not found", unknown.Message);
    }

    [Fact]
    public async Task CheckInMakesTheNewVersionCurrent()
    {
        string token = await Login();
        int id = await Upload(token, "Contract draft");
        byte[] signed = Pdf(3);
        // After check-in the row reports versions, the download returns the checked-in bytes, and
        // the current version number is "2" as text.
        Assert.True(await document.CheckInDocumentAsync(URL, token, 1, id, "signed", ".pdf", new MemoryStream(signed)));
        DocumentModel row = await document.GetDocumentAsync(URL, token, 1, id);
        Assert.True(row.HasVersions);
        Assert.Equal(signed, ((MemoryStream)await document.DownloadDocumentAsync(URL, token, row, null)).ToArray());
        Assert.Equal("2", (await document.GetDocumentInfoAsync(URL, token, 1, id)).Info[0].DocumentVersionNumber);
    }

    [Fact]
    public async Task DocumentFromTemplateStartsWithTheTemplateFile()
    {
        string token = await Login();
        int id = await document.CreateDocumentFromTemplateAsync(URL, token, 1, 1, "Invoice from template", "paid, 2026", 12, 1, 1, 1, 0, 1, 0);
        DocumentModel row = await document.GetDocumentAsync(URL, token, 1, id);
        Assert.Equal(1, row.TemplateID);
        Assert.Equal("%PDF-1.4 invoice template", Encoding.UTF8.GetString(((MemoryStream)await document.DownloadDocumentAsync(URL, token, row, null)).ToArray()));
        // The keyword string "paid, 2026" is split on the comma into two keywords, and the space
        // after the comma is not kept.
        Assert.Equal(new[] { "paid", "2026" }, (await document.GetDocumentKeywordsAsync(URL, token, 1, id)).Select(k => k.Keyword));
    }

    [Fact]
    public async Task DocumentListFiltersAndChildDocuments()
    {
        string token = await Login();
        int first = await Upload(token, "Lookup invoice B");
        await Upload(token, "Lookup invoice A");
        int child = await Upload(token, "Lookup attachment", parentID: first);

        // The text after "cmd:like:contains:" matches regardless of case. Rows come back sorted by
        // title, so A precedes B. TotalDocumentCount is 2 because the attachment's title does not
        // match.
        List<DocumentModel> invoices = await document.GetDocumentsAsync(URL, token, 1, 1, "cmd:like:contains:lookup invoice");
        Assert.Equal(new[] { "Lookup invoice A", "Lookup invoice B" }, invoices.Select(d => d.Title));
        Assert.Equal(2, invoices[0].TotalDocumentCount);
        // The date range covers none of these uploads, so nothing comes back.
        Assert.Empty(await document.GetDocumentsAsync(URL, token, 1, 1, "cmd:like:contains:Lookup", 0, 1, 50, "documenttitle_asc", 0, 0, "2001-01-01|2001-12-31"));
        await document.SetDocumentKeywordsAsync(URL, token, 1, first, new List<DocumentKeywordModel> { new DocumentKeywordModel { Keyword = "urgent" } });
        // The last argument filters by keyword, which leaves only the document tagged "urgent".
        Assert.Equal(first, Assert.Single(await document.GetDocumentsAsync(URL, token, 1, 1, "cmd:like:contains:", 0, 1, 50, "documenttitle_asc", 0, 0, "", "urgent")).DocumentID);

        Assert.Equal(child, Assert.Single(await document.GetChildDocumentsAsync(URL, token, 1, first)).DocumentID);
        DocumentInfoModel info = await document.GetDocumentInfoAsync(URL, token, 1, first);
        Assert.Equal("Lookup invoice B", info.Info[0].DocumentTitle);
        // HasChildren is text here, "True", because the attachment was uploaded with this document
        // as its parent.
        Assert.Equal("True", info.Info[0].HasChildren);
        Assert.Equal("urgent", Assert.Single(info.Keywords).Keyword);
    }

    [Fact]
    public async Task DBMSKeyLookupsAndPageCount()
    {
        string token = await Login();
        int id = await Upload(token, "Keyed", pages: 3);
        // Setting the key returns 1. Both the single-record and list lookups then find the
        // document by that key in folder 1.
        Assert.Equal(1, await document.UpdateDocumentDBMSKeyAsync(URL, token, 1, id, "ERP-42"));
        Assert.Equal(id, (await document.GetDocumentRecordByDBMSKeyAsync(URL, token, 1, 1, "ERP-42")).DocumentID);
        Assert.Equal(id, Assert.Single(await document.GetDocumentRecordsByDBMSKeyAsync(URL, token, 1, 1, "ERP-42")).DocumentID);
        Assert.Equal(3, await document.GetDocumentPageCountAsync(URL, token, 1, id));
        // The document and preview classes report the same count of 3.
        Assert.Equal(3, await new clsPreview().GetDocumentPageCountAsync(URL, token, 1, id));
    }

    [Fact]
    public async Task EditsTitleTabKeywordsAndDelete()
    {
        string token = await Login();
        int id = await Upload(token, "Old title");
        Assert.True(await document.SetDocumentTitleAsync(URL, token, 1, id, "New title"));
        // Tab 2 is Letters, as the row's TabName shows.
        Assert.True(await document.SetDocumentTab(URL, token, 1, id, 2));
        DocumentModel row = await document.GetDocumentAsync(URL, token, 1, id);
        Assert.Equal("New title", row.Title);
        Assert.Equal("Letters", row.TabName);
        List<DocumentKeywordModel> words = new List<DocumentKeywordModel> { new DocumentKeywordModel { Keyword = "a" }, new DocumentKeywordModel { Keyword = "b" } };
        Assert.True(await document.SetDocumentKeywordsAsync(URL, token, 1, id, words));
        Assert.Equal(new[] { "a", "b" }, (await document.GetDocumentKeywordsAsync(URL, token, 1, id)).Select(k => k.Keyword));
        List<Segment> segments = new List<Segment> { new Segment { Name = "Customer", PrePopulated = "ACME" }, new Segment { Name = "Empty" }, new Segment { Name = "Invoice #", PrePopulated = "A-100 " } };
        // Segment values are joined with single spaces, and the segment with no value adds
        // nothing. The trailing space of "A-100 " does not survive, so the result is "ACME A-100".
        Assert.Equal("ACME A-100", await document.BuildDocumentTitleAsync(URL, token, segments));
        Assert.True(await document.DeleteDocumentAsync(URL, token, 1, id));
        Assert.DoesNotContain(id, (await document.GetDocumentsAsync(URL, token, 1, 1)).Select(d => d.DocumentID));
    }

    [Fact]
    public async Task RightsFollowCheckout()
    {
        string admin = await Login(), jane = await Login("jane", "jane123");
        Assert.Equal(new[] { 1, 2 }, (await document.GetDocumentsClassesAsync(URL, admin, 1, "view")).Select(r => r.SecurityID));
        Assert.Equal("Keep 7 years", Assert.Single(await document.GetDocumentsRetentionAsync(URL, admin)).RetentionName);
        int id = await Upload(admin, "Guarded");
        Assert.True(await new clsCheckout().CheckoutDocumentAsync(URL, admin, 1, id, "editing"));
        // While admin holds the checkout, jane is refused Edit but still allowed View. The View
        // check uses the synchronous DocumentActionCheck.
        Assert.False(await document.DocumentActionCheckAsync(URL, jane, 1, id, Enumerations.DocumentAction.Edit));
        Assert.True(document.DocumentActionCheck(URL, jane, 1, id, Enumerations.DocumentAction.View));
    }

    [Fact]
    public async Task CheckoutIsListedUntilUndone()
    {
        string admin = await Login();
        clsCheckout checkout = new clsCheckout();
        int id = await Upload(admin, "Shared sheet");
        Assert.True(await checkout.CheckoutDocumentAsync(URL, admin, 1, id, "mine"));
        // The checkout list can hold other entries, so the item is picked by DocumentID. It
        // carries the title and the remarks given at checkout.
        CheckoutModel item = Assert.Single(await checkout.GetCheckoutItemsAsync(URL, admin), c => c.DocumentID == id);
        Assert.Equal("Shared sheet", item.Title);
        Assert.Equal("mine", item.Remarks);
        Assert.True(await checkout.UndoCheckoutDocumentAsync(URL, admin, 1, id, ""));
        // A path that does not exist on the server makes the call throw rather than return false.
        await Assert.ThrowsAsync<Exception>(() => checkout.CheckoutDocumentAsync(URL + "/nothere", admin, 1, id, "mine"));
    }

    [Fact]
    public async Task AnnotationsPerPage()
    {
        string token = await Login();
        clsAnnotation annotation = new clsAnnotation();
        int id = await Upload(token, "Annotated", pages: 2);
        Assert.True(await annotation.CreateDocumentPageInfoAsync(URL, token, 1, id, 1, "<a>1</a>"));
        Assert.True(await annotation.CreateDocumentPageInfoAsync(URL, token, 1, id, 2, "<a>2</a>"));
        // Annotations are stored per page, and updating page 2 replaces its XML. After page 1 is
        // deleted, only page 2 remains.
        Assert.True(await annotation.UpdateDocumentPageInfoAsync(URL, token, 1, id, 2, "<a>two</a>"));
        Assert.Equal("<a>two</a>", (await annotation.GetDocumentPageInfoAsync(URL, token, 1, id, 2)).AnnotaionXML);
        Assert.True(await annotation.DeleteDocumentPageInfoAsync(URL, token, 1, id, 1, ""));
        Assert.Equal(2, Assert.Single(await annotation.GetDocumentPageInfoAsync(URL, token, 1, id)).PageNumber);
    }

    [Fact]
    public async Task NotesOfAFolder()
    {
        string token = await Login();
        clsNote notes = new clsNote();
        int id = await notes.AddNoteAsync(URL, token, new NoteModel { NoteType = Enumerations.NoteType.Folder, CabinetID = 1, FolderID = 2, Note = "Call back" });
        // The note on folder 2 of cabinet 1 records the logged-in user as its creator. Updating it
        // changes the text returned by the next read.
        NoteModel note = Assert.Single(await notes.GetNotesAsync(URL, token, Enumerations.NoteType.Folder, 1, 2));
        Assert.Equal(id, note.NoteID);
        Assert.Equal("admin", note.CreateUserName);
        note.Note = "Called";
        Assert.True(await notes.UpdateNoteAsync(URL, token, note));
        Assert.Equal("Called", (await notes.GetNotesAsync(URL, token, Enumerations.NoteType.Folder, 1, 2))[0].Note);
        Assert.True(await notes.DeleteNoteAsync(URL, token, id, Enumerations.NoteType.Folder));
    }

    [Fact]
    public async Task PreviewIsAnImageOfTheRequestedFormat()
    {
        string token = await Login();
        clsPreview preview = new clsPreview();
        int id = await Upload(token, "Previewed", pages: 2);
        // Building the URL needs no request; the URL names the getpreview action.
        Assert.Contains("Action=getpreview", preview.GetDocumentPreviewPageURL(URL, token, 1, id, 2));
        long last = 0, length = -1;
        // Asking for Png returns bytes that start with the PNG signature. The callback's last
        // position and its total both equal the image length.
        Stream png = await preview.GetDocumentPreviewPageAsync(URL, token, 1, id, 2, (p, t) => { last = p; length = t; }, ReturnImageFormat: clsPreview.ImageFormatMode.Png);
        byte[] bytes = ((MemoryStream)png).ToArray();
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take(4));
        Assert.Equal(bytes.Length, last);
        Assert.Equal(bytes.Length, length);
        // Without a format argument and with a null callback, the preview is a JPEG, starting with
        // FF D8. Page 3 of a two-page document throws "Page 3 not found".
        byte[] jpeg = ((MemoryStream)await preview.GetDocumentPreviewPageAsync(URL, token, 1, id, 1, null)).ToArray();
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2));
        Assert.Equal("Page 3 not found", (await Assert.ThrowsAsync<Exception>(() => preview.GetDocumentPreviewPageAsync(URL, token, 1, id, 3, null))).Message);
    }
}
