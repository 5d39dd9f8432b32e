/*
 * The reply to a login or a session check: the token for later calls and the server's note on
 * the session.
 */
namespace Cabinet.Portable.Models
{
    public class SessionModel
    {
        public string Token { get; set; }
        public string Info { get; set; }
    }
}
