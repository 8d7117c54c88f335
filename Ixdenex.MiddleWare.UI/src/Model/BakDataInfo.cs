/*
 * Holds backup settings as auto-properties with no logic. Bools start false, strings start null
 * and BakNumber starts at zero, and nothing here checks ranges or formats.
 */
namespace Ixdenex.MiddleWare.Models.OpenToolInfo
{
    /// <summary>
    /// 日结备份 settings (backup times, paths, restart rules), read and saved by BakDataHelper.
    /// </summary>
    public class BakDataInfo
    {
        /// <summary>
        /// The seven Restart_Week flags are separate values, not a bit set; any number of them can
        /// be true at once, including none.
        /// </summary>
        public bool Restart_Week1 { get; set; }
        public bool Restart_Week2 { get; set; }
        public bool Restart_Week3 { get; set; }
        public bool Restart_Week4 { get; set; }
        public bool Restart_Week5 { get; set; }
        public bool Restart_Week6 { get; set; }
        public bool Restart_Week7 { get; set; }
        public bool BakZip { get; set; }
        public string BakZipPath { get; set; }
        public string BakZipUserName { get; set; }
        public string BakZipPwd { get; set; }
        public bool Check_File { get; set; }
        /// <summary>
        /// Time and Restart_Time are kept as free text; this class parses neither of them.
        /// </summary>
        public string Time { get; set; }
        public bool TimeBak { get; set; }
        public bool TimeDaysum { get; set; }
        public string BakPath { get; set; }
        public int BakNumber { get; set; }
        public bool CloseSystem { get; set; }
        public string Account { get; set; }
        public string PassWord { get; set; }
        public bool Remove_Ruffix { get; set; }
        public string Ruffix_Name { get; set; }
        public bool Restart_PC { get; set; }
        public bool Restart_Soft { get; set; }
        public string Restart_Time { get; set; }
    }
}
