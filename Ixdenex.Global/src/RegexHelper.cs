/*
 * Runs a regular expression over a string and collects the text of every match into a list. The
 * count-checking overload builds a fresh list, delegates to the list overload, and returns true
 * only when that succeeds and exactly getvalNum matches were found. Failure text comes back
 * through the ref message parameter, which is left as it was on success.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ixdenex.Global
{
    /// <summary>
    /// 정규식의 내용 양식유효성 검증
    /// </summary>
    public class RegexHelper
    {

        /// <summary>
        /// 유효성검증
        /// </summary>
        /// <param name="regex">정규식</param>
        /// <param name="sourceVal"></param>
        /// <param name="getvalNum"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool CheckRegexVal(string regex, string sourceVal, int getvalNum, ref string message)
        {
            List<string> list = new List<string>();
            if (CheckRegexVal(regex, sourceVal, ref list, ref message))
            {
                // Example: pattern \d+ on "a1b22" yields "1" and "22", so getvalNum 2 returns true
                // while 3 returns false. On this count mismatch message is not set.
                if (list.Count == getvalNum)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 유효성검증
        /// </summary>
        /// <param name="regex">정규식</param>
        /// <param name="sourceVal"></param>
        /// <param name="valList"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool CheckRegexVal(string regex, string sourceVal, ref List<string> valList, ref string message)
        {
            try
            {
                // An invalid pattern throws here, and a null sourceVal throws in IsMatch; both
                // leave through the catch block below.
                Regex rgx = new Regex(regex);
                // With no match at all, valList gets nothing added and only the message reports
                // the failure.
                if (!rgx.IsMatch(sourceVal))
                {
                    message = "정규식이 잘못되었습니다.";
                    return false;
                }
                //반환
                var matchs = rgx.Matches(sourceVal);
                if (matchs != null && matchs.Count > 0)
                {
                    foreach (Match mat in matchs)
                    {
                        // Matches are appended, so entries already in the caller's list are kept
                        // ahead of them.
                        valList.Add(mat.Value);
                    }
                    return true;
                }
                message = "비번이 잘못되었습니다";
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
