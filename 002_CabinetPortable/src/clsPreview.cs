/*
 * Gets page previews of a document from the server. GetDocumentPreviewPageURL builds the preview
 * address from base URL, token, IDs and image options. GetDocumentPreviewPageAsync fetches that
 * address and copies the image into memory through clsDocument.CopyStream, reporting progress. It
 * returns the copy rewound to its start. The page count comes from clsDocument, so a caller can
 * read it first and then fetch pages by number.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.IO;

namespace Cabinet.Portable
{
    public class clsPreview
    {
        public async Task<int> GetDocumentPageCountAsync(String CabinetServerURL, string Token, int CabinetID, int DocumentID)
        {
            clsDocument objDoc = new clsDocument();
            return await objDoc.GetDocumentPageCountAsync(CabinetServerURL, Token, CabinetID, DocumentID);
        }

        /// <summary>
        /// Parameters are appended in a fixed order. Only the token is escaped, and the base URL is
        /// used as given, so a trailing slash on it yields a double slash. Enums are written by
        /// member name, so the defaults produce
        /// ColorMode=Original&amp;SizeMode=size640x480&amp;RotationDegrees=0&amp;ImageFormat=Jpeg.
        /// </summary>
        public string GetDocumentPreviewPageURL(String CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber, ColorMode ReturnColorMode = ColorMode.Original, SizeMode ReturnSizeMode = SizeMode.size640x480, int RotationDegrees = 0, ImageFormatMode ReturnImageFormat = ImageFormatMode.Jpeg)
        {
            StringBuilder ReturnString = new StringBuilder();

            ReturnString.Append(String.Format("{0}/transfer/FileTransfer.aspx?Action=getpreview", CabinetServerURL));
            ReturnString.Append(String.Format("&Token={0}", Uri.EscapeDataString(Token)));
            ReturnString.Append(String.Format("&CabinetID={0}", CabinetID));
            ReturnString.Append(String.Format("&DocumentID={0}", DocumentID));
            ReturnString.Append(String.Format("&PageNumber={0}", PageNumber));
            ReturnString.Append(String.Format("&ColorMode={0}", ReturnColorMode));
            ReturnString.Append(String.Format("&SizeMode={0}", ReturnSizeMode));
            ReturnString.Append(String.Format("&RotationDegrees={0}", RotationDegrees));
            ReturnString.Append(String.Format("&ImageFormat={0}", ReturnImageFormat));

            return ReturnString.ToString();
        }

        public async Task<Stream> GetDocumentPreviewPageAsync(String CabinetServerURL, string Token, int CabinetID, int DocumentID, int PageNumber, clsDocument.ProgressCallback progress, ColorMode ReturnColorMode = ColorMode.Original, SizeMode ReturnSizeMode = SizeMode.size640x480, int RotationDegrees = 0, ImageFormatMode ReturnImageFormat = ImageFormatMode.Jpeg)
        {
            Uri PreviewURI = new Uri(this.GetDocumentPreviewPageURL(CabinetServerURL, Token, CabinetID, DocumentID, PageNumber, ReturnColorMode, ReturnSizeMode, RotationDegrees, ReturnImageFormat));

            HttpClient httpClient = new HttpClient();
            // ResponseHeadersRead returns once the headers arrive, so the body is read as a stream
            // and progress can be reported while it downloads.
            HttpResponseMessage response = await httpClient.GetAsync(PreviewURI, HttpCompletionOption.ResponseHeadersRead);
            // An error status goes to the shared error check instead of being copied as the image.
            if (!response.IsSuccessStatusCode && clsCabinetCommon.CheckResponseForError(response, await response.Content.ReadAsStringAsync()))
                return null;

            var result = new MemoryStream();
            clsDocument objDoc = new clsDocument();
            // The Content-Length header gives the total used for progress. Without that header,
            // reading Value throws InvalidOperationException.
            objDoc.CopyStream(await response.Content.ReadAsStreamAsync(), result, progress, response.Content.Headers.ContentLength.Value);
            // Rewinds the copy so the caller reads the image from its first byte.
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Member names go into the address as text, so renaming a member of these enums changes
        /// what the server receives.
        /// </summary>
        public enum SizeMode
        {
            sizeOriginal,
            size640x480,
            size800x600,
            size1024x768,
            size1280x1024,
            size1400x1050,
            size1600x1200
        }

        public enum ColorMode
        {
            Original,
            BlackAndWhite,
            Grayscale,
            Color
        }

        public enum ImageFormatMode
        {
            Bmp,
            Emf,
            Exif,
            Gif,
            Icon,
            Jpeg,
            Png,
            Tiff,
            Wmf
        }

    }
}
