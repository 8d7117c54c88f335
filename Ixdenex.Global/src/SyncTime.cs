/*
 * Calls Win32 kernel32 functions to change the machine's regional formats and its clock.
 * SetDateTimeFormat reads the system default locale ID and writes a 24-hour time pattern and a
 * year-month-day pattern for both short and long dates. Any exception from that is caught and
 * dropped. UpdateTime copies a DateTime field by field into a SYSTEMTIME and returns the success
 * flag from SetLocalTime. The value is applied as local time whatever its Kind.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixdenex.Global
{
    public class SyncTime
    {
        public const int LOCALE_SLONGDATE = 0x20;
        public const int LOCALE_SSHORTDATE = 0x1F;
        public const int LOCALE_STIME = 0x1003;
        /// <summary>
        /// The eight 16-bit fields follow the order of the native SYSTEMTIME, so reordering them
        /// would scramble the values SetLocalTime reads.
        /// </summary>
        private struct SYSTEMTIME
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short milliseconds;
        }


        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern Int32 GetSystemDefaultLCID();  //대상 시스템에 기본으로 설정된 로캘을 얻어옵니다.


        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern int SetLocaleInfo(
        int Locale, //로캘 식별자
        int LCType, //식별자 값
        string lpLCData //지정한 형식의 정보
        );

        [StructLayout(LayoutKind.Sequential)]
        private class SystemTime
        {
            public short Year;
            public short Month;
            public short DayOfWeek;
            public short Day;
            public short Hour;
            public short Minute;
            public short Second;
            public short Milliseconds;
        }


        [DllImport("kernel32.dll")]
        private static extern bool SetLocalTime(
          ref SYSTEMTIME time
        );

        public static void SetDateTimeFormat()
        {
            try
            {
                Int32 Local_ID = SyncTime.GetSystemDefaultLCID();
                // All three writes target the same locale ID, and the long date gets the same
                // pattern as the short date.
                SyncTime.SetLocaleInfo(Local_ID, SyncTime.LOCALE_STIME, "HH:mm:ss");
                SyncTime.SetLocaleInfo(Local_ID, SyncTime.LOCALE_SSHORTDATE, "yyyy-MM-dd");
                SyncTime.SetLocaleInfo(Local_ID, SyncTime.LOCALE_SLONGDATE, "yyyy-MM-dd");
            }
            catch (Exception ex)
            {
            }
        }

        public static bool UpdateTime(DateTime dt)
        {
            SYSTEMTIME st = new SYSTEMTIME();
            st.year = (short)dt.Year;
            st.month = (short)dt.Month;
            // The DayOfWeek enum numbers Sunday as 0, the same numbering the native structure
            // uses.
            st.dayOfWeek = (short)dt.DayOfWeek;
            st.day = (short)dt.Day;
            st.hour = (short)dt.Hour;
            st.minute = (short)dt.Minute;
            st.second = (short)dt.Second;
            // Millisecond is 0 to 999 and Year at most 9999, so none of these short casts
            // overflow.
            st.milliseconds = (short)dt.Millisecond;

            // The result is false when the system refuses the change, such as when the process
            // lacks the right to set the clock.
            return SetLocalTime(ref st);
        }
    }
}
