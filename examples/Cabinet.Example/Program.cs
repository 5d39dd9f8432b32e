/*
 * The library's short example: log in, list repositories, cabinets and tabs, add a folder, upload
 * a file, then download it with progress and fetch a preview of its first page.
 *   dotnet run --project examples/Cabinet.Example -- http://127.0.0.1:5080
 */
using System;
using System.IO;
using System.Text;
using Cabinet.Portable;
using Cabinet.Portable.Models;

// The first command-line argument, when given, replaces the local default address.
string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
// Every later call in this example passes the token returned here.
string token = (await new clsSession().LoginAsync(url, "admin", "admin123", "CabinetMain")).Token;
Console.WriteLine("Token: " + token);

clsCabinet cabinets = new clsCabinet();
foreach (RepositoryModel repository in await cabinets.GetRepositoriesAsync(url, token))
{
    Console.WriteLine("Repository " + repository.Name);
    foreach (CabinetModel cabinet in await cabinets.GetCabinetsAsync(url, token, repository.RepositoryID))
    {
        // The tabs are fetched inside the loop, so each cabinet is printed with its own tab names
        // joined by commas.
        Console.WriteLine("  Cabinet " + cabinet.Name + ", tabs: " + string.Join(", ", Array.ConvertAll(await new clsTab().GetTabsAsync(url, token, cabinet.CabinetID), t => t.Name)));
    }
}

// The folder goes into cabinet 1 with two index entries, each written as a number and a value
// joined by a bar.
FolderCreateEditModel folder = new FolderCreateEditModel { CabinetID = 1, Indexes = { "1|Example Ltd", "2|E-1" } };
int folderID = await new clsFolder().AddFolderAsync(url, token, folder);
Console.WriteLine("FolderID: " + folderID);

// A tiny PDF held in memory, with a single page object, is the file that gets uploaded.
byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj <</Type /Page>> endobj\n%%EOF\n");
clsDocument documents = new clsDocument();
int documentID = await documents.AddDocumentAsync(url, token, 1, folderID, 1, 1, 12, 0, 1, 0, 0, "Example upload", ".pdf", new MemoryStream(pdf));
Console.WriteLine("DocumentID: " + documentID);

// The download needs the document's record, so GetDocumentAsync runs first. The callback prints
// each progress report as a position out of a total.
Stream download = await documents.DownloadDocumentAsync(url, token, await documents.GetDocumentAsync(url, token, 1, documentID), (position, total) => Console.WriteLine("Downloaded " + position + " of " + total));
Console.WriteLine("Download: " + download.Length + " bytes");
// This asks for the preview of the first page.
Stream preview = await new clsPreview().GetDocumentPreviewPageAsync(url, token, 1, documentID, 1, null);
Console.WriteLine("Preview: " + preview.Length + " bytes of JPEG");
