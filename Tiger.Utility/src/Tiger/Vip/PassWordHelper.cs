using System;

namespace Tiger.Vip
{
    /// <summary>
    /// The members' card-number cipher (the middleware service's ObmeNiaService decrypts a member
    /// number that starts "9527000d" with it). Its algorithm and key are not part of this source
    /// and are not rebuilt:
    /// it fails with NotSupportedException naming itself, which the request catches and answers
    /// as a failure.
    /// </summary>
    public static class PassWordHelper
    {
        public static string GetDecrypt(string text)
        {
            throw new NotSupportedException("Tiger.Vip.PassWordHelper.GetDecrypt");
        }
    }
}
