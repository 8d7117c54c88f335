/*
 * Checks an item-list JSON string. A top-level array whose first element is an object with a first
 * property other than goodstype is wrapped as {"item_list": [...]}. Objects, other arrays and
 * unreadable input come back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Service.BLL.Wechat
{
    internal static class WechatItemJsonRepair
    {
        public static string Repair(object itemInfo)
        {
            var shouldUsePython = false;

            try
            {
                using (var reader = new StringReader((string)itemInfo))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    jsonReader.Read();

                    if (jsonReader.TokenType == JsonToken.StartObject)
                    {
                        jsonReader.Read();
                    }
                    else if (jsonReader.TokenType == JsonToken.StartArray)
                    {
                        jsonReader.Read();
                        // For [{"name":"a"}] the reads give StartArray, StartObject, then
                        // PropertyName "name", so the check below wraps it. The array [1,2] stops
                        // on Integer instead and is kept as is.
                        jsonReader.Read();

                        if (jsonReader.TokenType == JsonToken.PropertyName && (string)jsonReader.Value != "goodstype")
                        {
                            shouldUsePython = true;
                        }
                    }
                }

                if (shouldUsePython)
                {
                    return JsonConvert.SerializeObject(new { item_list = JsonConvert.DeserializeObject<List<object>>((string)itemInfo) });
                }
            }
            catch
            {
            }

            return (string)itemInfo;
        }
    }
}
