/*
 * Sign-in result: a success flag, an error message and a byte array for a database update.
 */
namespace Ixdenex.MobileReport.Abstracts
{
    public class ClientSignInResponse
    {
        public bool Succed { get; set; }

        public string ErrorMsg { get; set; }

        public byte[] DbUpdateObject { get; set; }
    }
}
