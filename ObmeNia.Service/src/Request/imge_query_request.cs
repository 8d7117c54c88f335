/*
 * Looks up a stored image file and returns its relative address, serialized as JSON. address
 * builds a directory from the base path given by Utility.getCurrentPath, then key, then oper_id
 * for non-admin operators. It checks that the directory and file exist and formats an address from
 * key, serial_no, an optional oper_id and filename. Any failed check yields an empty string.
 * Execute wraps that string in a TigerResult.
 */
using System;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.IO;
using Globals.Result;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    public class imge_query_request : base_request, IRequest
    {
        private const string OperImageFormat = "{0}/{1}/{2}/{3}";
        private const string AdminImageFormat = "{0}/{1}/{2}";

        public string key { get; set; }
        public string branch_no { get; set; }
        public string filename { get; set; }


        public string address()
        {
            string path = "";

            // An empty oper_id is written back as "admin", which leaves the operator segment out
            // of both the directory and the returned address.
            if (string.IsNullOrEmpty(oper_id))
            {
                oper_id = "admin";
            }

            // Each part must stay a single path segment, so "." and ".." and any name with invalid
            // file-name characters are rejected; empty names pass, since an empty filename is
            // chosen below.
            if (!IsPlainName(key) || !IsPlainName(oper_id) || !IsPlainName(filename))
            {
                return "";
            }

            path = Utility.Utility.getCurrentPath(serial_no, @"config.ini");

            path = path + @"\" + key;

            if (oper_id != "admin")
            {
                path = path + @"\" + oper_id;
            }

            if (!Directory.Exists(path))
            {
                return "";
            }

            // With no filename given, the first file in Directory.GetFiles order whose name ends
            // in a listed suffix is used, taking the text after its last backslash.
            if (string.IsNullOrEmpty(filename))
            {
                string[] drs;
                drs = Directory.GetFiles(path);

                for (int i = 0; i < drs.Length; i++)
                {
                    string file = drs[i];

                    if (file.EndsWith("print_queue")
                        || file.EndsWith("product")
                        || file.EndsWith("Default.exe")
                        || file.EndsWith("suffix_four")
                        || file.EndsWith("suffix_five"))
                    {
                        filename = file.Substring(file.LastIndexOf(@"\") + 1);
                        break;
                    }
                }

                if (drs.Length == 0)
                {
                    return "";
                }
            }

            if (!File.Exists(path + @"\" + filename))
            {
                return "";
            }

            if (oper_id != "admin")
            {
                // For example, key "k", serial_no "s", oper_id "op" and filename "f.png" give
                // "k/s/op/f.png"; for admin the result is "k/s/f.png".
                return string.Format(OperImageFormat, new object[] { key, serial_no, oper_id, filename });
            }
            else
            {
                return string.Format(AdminImageFormat, key, serial_no, filename);
            }
        }
        public string Execute()
        {
            return JsonConvert.SerializeObject(new TigerResult<string>(address()));
        }

        private static bool IsPlainName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return true;
            }
            if (name == "." || name == "..")
            {
                return false;
            }
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public string RequestName()
        {
            return "imge_query_request";
        }

    }
}
