/*
 * Outcome of validating a connection. Succed sets IsValid and a token, while Error clears IsValid,
 * leaves the token null and stores a message. Neither factory sets Tag.
 */
namespace GalriDex
{
    public struct ValidateResponse
    {
        public static ValidateResponse Succed(string token)
        {
            return new ValidateResponse()
            {
                IsValid = true,
                Token = token,
            };
        }

        public static ValidateResponse Error(string msg)
        {
            return new ValidateResponse()
            {
                IsValid = false,
                Token = null,
                ErrorMsg = msg
            };
        }

        public bool IsValid { get; set; }

        public string Token { get; set; }

        public object Tag { get; set; }

        public string ErrorMsg { get; set; }
    }
}
