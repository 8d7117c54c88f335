/*
 * Starts the API service from one command-line argument holding Base64-encoded UTF-8 JSON. Main
 * decodes it into ApiJsonArgs, picks the supported product whose type matches, builds an APIArgs
 * marked as a middleware call, sets rights, stores the arguments in APIController.SavedArgs and
 * opens the service. Missing input or an unknown product ends the process quietly with exit code
 * 0. GenerateArgs builds such an argument string.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

using Tiger.Utility.Product;
using CylaNex.Service;
using CylaNex.Service.Utility;

namespace CylaNex
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                return;
            }

            var argsStr = args[0];
            if (string.IsNullOrEmpty(argsStr))
            {
                return;
            }

            // Malformed Base64 or JSON throws here, outside the try, so it does not become exit
            // code 1.
            var bys = System.Convert.FromBase64String(argsStr);
            var json = Encoding.UTF8.GetString(bys);
            var jsonArgs = JsonConvert.DeserializeObject<ApiJsonArgs>(json);
            if (jsonArgs == null)
            {
                return;
            }

            // The cast is not range-checked; an undefined value matches no product and returns
            // below.
            var type = (ProductType)jsonArgs.ProductType;
            var server = jsonArgs.DatabaseServer;
            var port = jsonArgs.Port;
            // With duplicate product types, the first listed wins.
            var product = APIController.SupportSystems().FirstOrDefault(a => a.ProductType == type);
            if (product == null)
            {
                return;
            }

            var a2 = new APIArgs()
            {
                Port = port,
                DatabaseServer = server,
                Product = product,
                IsMiddlewareCall = true,
            };

            RightsHelper.SetRightsByOcs("1111111111111111");

            APIController.SavedArgs = a2;
            try
            {
                APIController.Instance.Open(a2);
            }
            catch (Exception)
            {
                // Any startup failure ends the process with a non-zero exit code, so the calling
                // middleware sees the error.
                Environment.Exit(1);
            }
            
            // Keeps the process alive after Open returns, until a line or end of input is read on
            // stdin.
            Console.ReadLine();
        }

        /// <summary>
        /// Reverses Main's decoding: object to JSON, then UTF-8 bytes, then Base64.
        /// </summary>
        static string GenerateArgs()
        {
            var jsonArgs = new ApiJsonArgs()
            {
                Port = 9008,
                SerialNo = "218888888885",
                ProductType = 1,
                DatabaseServer = "192.168.8.183",
            };
            var json = JsonConvert.SerializeObject(jsonArgs);
            var bys = Encoding.UTF8.GetBytes(json);
            return System.Convert.ToBase64String(bys);
        }
    }

    /// <summary>
    /// Main reads every property except SerialNo.
    /// </summary>
    class ApiJsonArgs
    {
        public int Port { get; set; }

        public string SerialNo { get; set; }

        public int ProductType { get; set; }

        public string DatabaseServer { get; set; }
    }
}
