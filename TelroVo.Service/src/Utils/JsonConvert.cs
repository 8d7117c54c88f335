/*
 * Deserializes JSON text into T with JavaScriptSerializer, raising MaxJsonLength to int.MaxValue
 * so long input is not rejected by the default limit; parse errors reach the caller.
 */
using System;
using System.Linq.Expressions;
using System.Web.Script.Serialization;

namespace TelroVo.Service.Utils
{
    public class JsonConvert
    {
        internal static T JsonToObject<T>(string jsonString)
        {
            try
            {
                var javaScriptSerializer = new JavaScriptSerializer
                {
                    MaxJsonLength = int.MaxValue // 设置最大长度  
                };
                return javaScriptSerializer.Deserialize<T>(jsonString);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
