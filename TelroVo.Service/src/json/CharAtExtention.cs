/*
 * Extension that returns the character at index as a one-character string, or an empty string when
 * index is out of range.
 */
using System;

namespace TelroVo.Service.json
{
    public static class CharAtExtention
    {
        public static string CharAt(this String s, int index)
        {
            if (index >= s.Length || index < 0)
            {
                return "";
            }
            return s.Substring(index, 1);
        }
    }
}
