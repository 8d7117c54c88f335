using System;
using System.Collections.Generic;
using System.Linq;

namespace ObmeNia.Service.Models
{
    /// <summary>
    /// One licence connection for a machine, holding the points and registered machines per edition
    /// in ocss.
    /// </summary>
    public class connection
    {
        /// <summary>
        /// 機械編號
        /// </summary>
        public string serial_no { get; set; }
        /// <summary>
        /// [BIZ或OL或NOR]
        /// </summary>
        public string connection_type { get; set; }
        /// <summary>
        /// 連線來源(MACHINE or AGENT)
        /// </summary>
        public string connection_source { get; set; }
        /// <summary>
        /// AGENT連線使用者帳號
        /// </summary>
        public string agent_user { get; set; }
        /// <summary>
        /// AGENT 連線 API WEB 路徑
        /// </summary>
        public string agent_webaddress { get; set; }
        /// <summary>
        /// 連線時間
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 版本 及 點數 
        /// </summary>
        public List<ocs> ocss { get; set; }


        /// <summary>
        /// 取得對應版本號的點數
        /// </summary>
        /// <param name="edition">版本號</param>
        /// <returns>對應版本號的剩餘點數</returns>
        public int GetPoints(string edition)
        {
            // Throws NullReferenceException when ocss is null or holds no entry whose version
            // equals edition exactly; the match is case-sensitive and does not pass through
            // GetEdition first.
            return (ocss.FirstOrDefault(t => t.version == edition)).points;
        }

        //v221231:有以下情況以New+V1進行修改
        //1.等同售價885版(33以後／VSTO)新V2版本(內容一樣但對應不同付費條件／版號)，
        //2.舊版authorized user版本(33版以前)，也直接給新Ｖ２設定，
        //3.新V1版客戶直接可用，不需要舊版客戶線上昇級處理機制
        public string GetEdition(string edition)
        {
            // The checks run in order on the reassigned value, so "Professional" becomes
            // "Enterprise", while "New+V1" and "office" both become "New+V2"; any other name is
            // returned unchanged.
            if (edition == "Professional")
            {
                edition = "Enterprise";
            }
            if (edition == "New+V1" || edition == "office")
            {
                edition = "New+V2";
            }
            if (edition == "Customer")
            {
                edition = "Standard";
            }

            return edition;
        }

        /// <summary>
        /// 版號轉代碼
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public String GetEditionName(string version)
        {
            // Reverses GetEdition only in part: "New+V2" always comes back as "New+V1", never
            // "office", and "Customer" cannot be recovered because "Standard" maps to itself.
            switch (version)
            {
                case "Enterprise":
                    return "Professional";
                case "New+V2":
                    return "New+V1";
                case "Standard":
                    return "Standard";
                default:
                    return version;
            }
        }



        
    }

    public class ocs
    {
        /// <summary>
        /// 機械編號
        /// </summary>
        public string serial_no { get; set; }
        /// <summary>
        /// 版本(各版本點數都不同) (需轉 Tiger.UtilityEx.ConditionTypeAssistant)
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 版號對應的版本名稱
        /// </summary>
        public string version_name
        {
            get
            {
                // Only the three current edition names get a display name; old names such as
                // "Professional" or "New+V1" fall to the empty string, so run them through
                // GetEdition before reading this.
                switch (this.version)
                {
                    case "New+V2":
                        //新增彈性的OCS授權狀態
                        return "Professional";
                    case "Enterprise":
                        return "Professional";
                    case "Standard":
                        return "Standard";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// 剩餘點數
        /// </summary>
        public int points { get; set; }
        /// <summary>
        /// 有效日期
        /// </summary>
        public DateTime valid_date { get; set; }
        /// <summary>
        /// 創建日期
        /// </summary>
        public DateTime create_date { get; set; }
        /// <summary>
        /// 機械資訊
        /// </summary>
        public machinery[] machinerys { get; set; }
    }

    /// <summary>
    /// Dates here are kept as strings, unlike the DateTime fields on connection and ocs.
    /// </summary>
    public class machinery
    {
        /// <summary>
        /// 機械ID
        /// </summary>
        public string uuid { get; set; }
        /// <summary>
        /// 機械型號
        /// </summary>
        public string model { get; set; }
        /// <summary>
        /// 機械建立日期
        /// </summary>
        public string create_date { get; set; }
        /// <summary>
        /// 上次登入時間
        /// </summary>
        public string last_login { get; set; }
    }
   

}
