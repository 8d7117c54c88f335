/*
 * Computes a CRC-32/MPEG-2 checksum of a hex string and returns it as eight uppercase hex digits.
 * The public method removes spaces and parses each pair of characters into a byte value. It then
 * runs the bitwise CRC over those bytes, using the polynomial set by the static constructor, and
 * left-pads the result with zeros.
 */
using System;

namespace Ixdenex.MiddleWare.Service.BLL.BalanceEditPriceServer
{
    public static class Crc32
    {
        private static uint POLY_HEX;
        /// <summary>
        /// 获取CRC32校验码
        /// </summary>
        public static string CRC32_MPEG_2_Str(string str)
        {
            uint data;

            string datastr = "";
            var da = strToToHexByte(str);
            data = 0x00;
            data = CRC32_MPEG_2(da, da.Length);
            datastr = data.ToString("X");
            if (datastr.Length < 8)
            {
                // Pads short results so the output is always eight characters; for example, 1A2B3
                // becomes 0001A2B3.
                datastr = new string('0', 8 - datastr.Length) + datastr;
            }
            return datastr;
        }
        /// <summary>
        /// 字符串转hex字节数组
        /// </summary>
        private static uint[] strToToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
            {
                hexString += " ";
            }
            uint[] returnBytes = new uint[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }
        private static uint CRC32_MPEG_2(object data, int length)
        {
            uint crc;
            uint i;
            uint j;
            crc = 0xFFFFFFFF;
            // The register starts at all ones and is returned without reflection or a final XOR,
            // as the MPEG-2 variant requires.
            for (i = 0; length-- != 0; ++i)
            {
                // Each byte enters the top eight bits. Each of the eight shifts XORs in the
                // polynomial when the bit shifted out was set.
                crc ^= ((uint[])data)[i] << 24;
                for (j = 0; j < 8; ++j)
                {
                    if ((crc & 0x80000000) != 0)
                    {
                        crc = (crc << 1) ^ POLY_HEX;
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }
            }
            return crc;
        }

        static Crc32()
        {
            POLY_HEX = 0x04C11DB7;
        }
    }
}
