/*
 * Holds settings as plain read-write properties: a random-pay flag with four integer values, a
 * last_edit_time kept as a long, and a pos-pay flag with three string values.
 */
using System;

namespace MiteDor.Console.Models
{
    internal class GlobalSetting
    {
        public bool open_random_pay { set; get; }
        public int zfb_random_pay { set; get; }
        public int wx_random_pay { set; get; }
        public int ls_random_pay { set; get; }
        public int sxf_random_pay { set; get; }

        public long last_edit_time { set; get; }

        //扫码枪秒缩收款码
        public bool open_pos_pay { set; get; }
        public string zfb_pos_pay { set; get; }
        public string wx_pos_pay { set; get; }
        public string ls_pos_pay { set; get; }
    }
}
