// Stand-ins for the obfuscator's hidden-string tables that BLL files read
// (ConstLib.lEelK2[n] in JMDUploadDataHelper, Ixdenex.Base.Language.GetData(n) in
// ElementaryHelper, the SQL texts XMLHelper.GetSqlText("n") in SaveCardHelper): nothing is decoded; each number stands for itself as "#n" (HiddenText), a
// text that equals no real value, so a job that needs the hidden text stops where it is read.
namespace Ixdenex.MiddleWare.Service.BLL
{
    public static class XMLHelper
    {
        public static string GetSqlText(string id)
        {
            return "#" + id;
        }
    }

    /// <summary>
    /// The SQL text resource that _168shlPayHelper._168Init reads by name; this source holds
    /// no such resource, so the name stands for itself as "#name" (a text that is no SQL): the
    /// query fails, the caller's catch logs it and no 168 store is loaded.
    /// </summary>
    public static class Service
    {
        public static readonly string idx_proc_object_12_sys_system_setting_server_idx_8_search_shl_url = XMLHelper.GetSqlText("idx_proc_object_12_sys_system_setting_server_idx_8_search_shl_url");
    }

    public static class ConstLib
    {
        public static readonly HiddenTable lEelK2 = new HiddenTable();

        public class HiddenTable
        {
            public object this[int id]
            {
                get { return HiddenText.Get(id); }
            }
        }
    }
}

namespace Ixdenex.Base
{
    public static class Language
    {
        public static string GetData(int id)
        {
            return Ixdenex.MiddleWare.Service.HiddenText.Get(id);
        }
    }
}
