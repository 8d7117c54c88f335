/*
 * Builds a fixed set of named enum tables once, mapping each table name to its members and each
 * member to a numeric value and a description. The tables are serialized to JSON. Init caches a
 * hash of that JSON and its UTF-8 bytes. Both public getters call Init first, so callers need no
 * setup order.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ixdenex.Abstracts;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public static class SysFeture
    {
        static bool initFlag = false;
        static object locker = new object();
        static string md5;
        static byte[] scriptBuffer;

        /// <summary>
        /// The first check skips the lock once everything is built. The second check stops a thread
        /// that waited on the lock from building again. initFlag is set last, so it turns true only
        /// after md5 and scriptBuffer are assigned.
        /// </summary>
        public static void Init()
        {
            if (initFlag) return;
            lock (locker)
            {
                if (initFlag) return;

                var dic = new Dictionary<string, Dictionary<string, EnumFieldStruct>>();

                LoadUndefinedEnums(dic);
                var json = JsonConvert.SerializeObject(dic);
                md5 = HashUtility.GetMd5(json);
                scriptBuffer = System.Text.Encoding.UTF8.GetBytes(json);
                initFlag = true;
            }
        }

        /// <summary>
        /// The property names val and desc become the JSON keys for each member.
        /// </summary>
        struct EnumFieldStruct
        {
            public EnumFieldStruct(int _val, string _desc)
            {
                val = _val;
                desc = _desc;
            }

            public int val { get; set; }
            public string desc { get; set; }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so table names and member names must be
        /// unique; otherwise Init throws and initFlag stays false.
        /// </summary>
        static void LoadUndefinedEnums(Dictionary<string, Dictionary<string, EnumFieldStruct>> dic)
        {
            //通用的bool类型
            dic.Add("BoolEnum", new Dictionary<string, EnumFieldStruct> {
                { "Yes",new EnumFieldStruct(1,"是")},
                { "No",new EnumFieldStruct(0,"否")}
            });


            //单据状态
            dic.Add("BillStatus", new Dictionary<string, EnumFieldStruct> {
                { "Unapproved",new EnumFieldStruct(0,"未审核")},
                { "Approved",new EnumFieldStruct(1,"已审核")}
            });

            //会员性别
            dic.Add("VipGender", new Dictionary<string, EnumFieldStruct> {
                { "Female",new EnumFieldStruct(0,"女")},
                { "Male",new EnumFieldStruct(1,"男")}
            });

            //会员状态
            dic.Add("VipStatus", new Dictionary<string, EnumFieldStruct> {
                { "Status0",new EnumFieldStruct(0,"正常")},
                { "Status1",new EnumFieldStruct(1,"无效")},
                { "Status2",new EnumFieldStruct(2,"挂失")},

            });

        }

        /// <summary>
        /// The hash comes from the same JSON text whose bytes GetEnumScript returns.
        /// </summary>
        public static string GetEnumScriptMd5()
        {
            Init();
            return md5;
        }

        /// <summary>
        /// Every call returns the same cached array.
        /// </summary>
        public static async System.Threading.Tasks.Task<byte[]> GetEnumScript()
        {
            Init();
            return scriptBuffer;
        }
    }
}
