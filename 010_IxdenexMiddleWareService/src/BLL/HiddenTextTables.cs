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
