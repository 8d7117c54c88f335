/*
 * Defines two result envelopes sharing State and Message: W83ResultInfo carries its payload as a
 * JSON string, W83ResultByteInfo as raw bytes. A new instance of either has State false and null
 * Message and Result until filled in, so an unfilled result reads as a failure.
 */
namespace CylaNex.Model
{
    [ObjectDoc("W83ResultInfo", "class", "泰格第三方API数据接口返回值对象", "Blue", 22, "", typeof(W83ResultInfo))]
    public class W83ResultInfo
    {
        [ObjectDoc("State", "bool", "状态，true为成功false为失败。", "Black", 18, "", typeof(bool))]
        public bool State { get; set; }
        [ObjectDoc("Message", "string", "说明信息", "Black", 18, "", typeof(string))]
        public string Message { get; set; }
        [ObjectDoc("Value", "String", "返回的数据对象JSON", "Black", 18, "", typeof(string))]
        public string Result { get; set; }
    }

    [ObjectDoc("W83ResultByteInfo", "class", "泰格第三方API数据接口返回值对象", "Blue", 22, "", typeof(W83ResultByteInfo))]
    public class W83ResultByteInfo
    {
        [ObjectDoc("State", "bool", "状态，true为成功false为失败。", "Black", 18, "", typeof(bool))]
        public bool State { get; set; }
        [ObjectDoc("Message", "string", "说明信息", "Black", 18, "", typeof(string))]
        public string Message { get; set; }
        [ObjectDoc("Result", "String", "返回的对象数据流", "Black", 18, "", typeof(byte))]
        public byte[] Result { get; set; }
    }
}
