/*
 * One document to share by e-mail, with the recipient, subject and body as EmailModel names them.
 */
namespace Cabinet.Portable.Models.Share
{
    public class ShareSendDocumentsModel
    {
        public int CabinetID { get; set; }
        public int DocumentID { get; set; }
        public string EmailTo { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
    }
}
