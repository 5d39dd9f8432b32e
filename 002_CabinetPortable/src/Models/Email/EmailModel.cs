/*
 * Carries the recipient, subject and body of one e-mail.
 */
namespace Cabinet.Portable.Models.Email
{
    public class EmailModel
    {
        public string EmailTo { get; set; }
        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
    }
}
