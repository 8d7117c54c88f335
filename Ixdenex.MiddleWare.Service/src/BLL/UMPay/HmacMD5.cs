using System.IO;

namespace Ixdenex.MiddleWare.Service.BLL.UMPay
{
    /// <summary>
    /// The incremental MD5 that NormalSignUtil builds its HMAC with (init, update, finalize), on the
    /// framework's MD5: update collects bytes, finalize gives the digest of all bytes since init and
    /// starts again.
    /// </summary>
    public class HmacMD5
    {
        private MemoryStream buffer = new MemoryStream();

        public void init()
        {
            buffer = new MemoryStream();
        }

        public void update(byte[] data, uint length)
        {
            buffer.Write(data, 0, (int)length);
        }

        public byte[] finalize()
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] digest = md5.ComputeHash(buffer.ToArray());
                init();
                return digest;
            }
        }
    }
}
