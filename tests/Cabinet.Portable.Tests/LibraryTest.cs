/*
 * Base of the library tests: each test class runs against its own Cabinet server stand-in.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cabinet.Portable;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class LibraryTest : IClassFixture<CabinetServerFixture>
{
    protected string URL;

    protected LibraryTest(CabinetServerFixture server)
    {
        URL = server.URL;
    }

    protected async Task<string> Login(string user = "admin", string password = "admin123")
    {
        return (await new clsSession().LoginAsync(URL, user, password, "CabinetMain")).Token;
    }

    /// <summary>
    /// A small PDF with the given number of pages.
    /// </summary>
    protected static byte[] Pdf(int pages)
    {
        string kids = string.Join(" ", Enumerable.Range(0, pages).Select(i => (3 + i) + " 0 R"));
        StringBuilder pdf = new StringBuilder("%PDF-1.4\n1 0 obj <</Type /Catalog /Pages 2 0 R>> endobj\n");
        pdf.Append("2 0 obj <</Type /Pages /Kids [" + kids + "] /Count " + pages + ">> endobj\n");
        for (int i = 0; i < pages; i++)
        {
            pdf.Append((3 + i) + " 0 obj <</Type /Page /Parent 2 0 R /MediaBox [0 0 612 792]>> endobj\n");
        }
        return Encoding.ASCII.GetBytes(pdf.Append("%%EOF\n").ToString());
    }

    /// <summary>
    /// Uploads a PDF into the seeded folder ACME (cabinet 1, tab Scans) and returns its id.
    /// </summary>
    protected async Task<int> Upload(string token, string title, int pages = 1, int parentID = 0, int tabID = 1)
    {
        return await new clsDocument().AddDocumentAsync(URL, token, 1, 1, tabID, 1, 12, parentID, 1, 0, 0, title, ".pdf", new MemoryStream(Pdf(pages)));
    }
}
