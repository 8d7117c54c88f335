/*
 * Reads member documentation from a C# XML documentation file in the application directory, and
 * loads text files from that directory. RedXMLSummary turns a method or property into the member
 * ID used in that file. GetParameterString builds both the ID's parameter list and a readable
 * signature for it. The matching member's summary, returns, param, see, h2 and h3 elements are
 * copied into an XMLSummary passed in by the caller. GetFileStr and GetHtmlCSS return a file's
 * whole text, or a message string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Tiger.Utility;

namespace CylaNex.Service.Utility
{
    public class XMLHelper
    {
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <param name="pars"></param>
        /// <returns></returns>
        private static bool GetParameterString(ParameterInfo[] pars, ref string xmlAttributeName, ref string instancePar)
        {
            // With no parameters, xmlAttributeName stays "" and instancePar becomes "()", which
            // fits the ID form, where a parameterless method has no parentheses; the return value
            // says whether parameters exist.
            StringBuilder sb = new StringBuilder();

            xmlAttributeName = "";
            sb.Append("(");
            instancePar = "(";

            if (pars == null || pars.Count() == 0)
            {
                instancePar += ")";
                return false;
            }

            foreach (ParameterInfo par in pars)
            {
                sb.Append(par.ParameterType.FullName + ",");

                // By-ref type names end in '&'; a parameter whose attribute set is exactly Out is
                // written with out, and any other by-ref one with ref.
                if (par.ParameterType.IsByRef)
                {
                    if (par.Attributes.ToString() == "Out")
                    {
                        instancePar += "out " + par.ParameterType.Name + " " + par.Name + ",";
                    }
                    else
                    {
                        instancePar += "ref " + par.ParameterType.Name + " " + par.Name + ",";
                    }
                }
                else
                {
                    instancePar += par.ParameterType.Name + " " + par.Name + ",";
                }
            }

            // xmlAttributeName was set to "" above, so this always runs: the trailing comma is cut
            // and '&' becomes '@', the by-ref marker in documentation IDs. Example: Foo(string a,
            // out int b) gives "(System.String,System.Int32@)" here and "(String a,out Int32 b)"
            // as instancePar.
            if (xmlAttributeName.ToString() != "(")
            {
                xmlAttributeName = xmlAttributeName + sb.ToString().Replace("&", "@").Substring(0, sb.Length - 1) + ")";
            }

            if (instancePar != "(")
            {
                instancePar = instancePar.Substring(0, instancePar.Length - 1).Replace("&", "");
            }

            instancePar = instancePar + ")";

            return true;
        }

        /// <summary>
        /// 读取文档注释文件
        /// </summary>
        /// <param name="assemblyName">工程名称,必须是工程所关联的工程名称</param>
        /// <param name="memberInfo">要读取注释的方法或属性</param>
        /// <param name="summery">注释体</param>
        /// <returns></returns>
        public static bool RedXMLSummary(string assemblyName, MemberInfo memberInfo, ref XMLSummary summery)
        {
            // Without this file next to the application, the method returns false and leaves
            // summery untouched.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + assemblyName + ".XML"))
            {
                return false;
            }

            string fullNameKey = "";

            // Only methods and properties get a lookup key; every other member type returns false.
            switch (memberInfo.MemberType)
            {
                case MemberTypes.Constructor:
                    return false;
                case MemberTypes.Custom:
                    return false;
                case MemberTypes.Event:
                    return false;
                case MemberTypes.Field:
                    return false;
                case MemberTypes.Method:
                    MethodInfo methodInfo = memberInfo as MethodInfo;

                    string xmlParName = "";

                    string instanceParName = "";

                    GetParameterString(methodInfo.GetParameters(), ref xmlParName, ref instanceParName);

                    // Instance is set as soon as the key is built, whether or not a match is found
                    // later; for the example above it reads "Void Foo(String a,out Int32 b)".
                    summery.Instance = (methodInfo.ReturnParameter.ParameterType.Name + " " + methodInfo.Name + instanceParName);

                    // Example key: "M:Ns.Type.Foo(System.String,System.Int32@)"; a parameterless
                    // method gives "M:Ns.Type.Foo", and property keys carry no parameter list.
                    fullNameKey = "M:" + methodInfo.DeclaringType.FullName + "." + methodInfo.Name + xmlParName;

                    break;
                case MemberTypes.NestedType:
                    return false;
                case MemberTypes.Property:
                    PropertyInfo propertyInfo = memberInfo as PropertyInfo;
                    fullNameKey = "P:" + propertyInfo.DeclaringType.FullName + "." + propertyInfo.Name;
                    break;
                case MemberTypes.TypeInfo:
                default:
                    return false;
            }

            XmlDocument xml = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xml.XmlResolver = null;
            //加载程序目录下对应的XML文件
            xml.Load(AppDomain.CurrentDomain.BaseDirectory + "\\" + assemblyName + ".xml");
            //查找XML 文件标记获取注释
            if (xml.DocumentElement.HasChildNodes)
            {
                foreach (XmlNode item in xml.DocumentElement.ChildNodes)
                {
                    if (item.Name == "members")
                    {
                        //查找XML 文件标记获取注释
                        if (item.HasChildNodes)
                        {
                            foreach (XmlNode node in item.ChildNodes)
                            {
                                // Relies on every child of members having a name attribute. Each
                                // matching node is applied in turn, so a duplicate entry
                                // overwrites single values and appends more param lines.
                                if (node.Attributes["name"].Value.Trim() == fullNameKey)
                                {
                                    //找到属性值开始标记
                                    foreach (XmlNode itemSummary in node.ChildNodes)
                                    {
                                        switch (itemSummary.Name)
                                        {
                                            case "param":
                                                if (summery.ParInstructions == null)
                                                {
                                                    summery.ParInstructions = new List<string>();
                                                }
                                                // Entries accumulate as "name：text", the list being
                                                // created on first use. InnerXml keeps nested markup
                                                // as raw text, and only the comment delimiters are
                                                // removed, leaving the commented text in place.
                                                summery.ParInstructions.Add(itemSummary.Attributes["name"].Value + "：" + itemSummary.InnerXml.Replace("<!--", "").Replace("-->", ""));
                                                break;
                                            case "summary":
                                                summery.Summery = itemSummary.InnerXml.Replace("<!--", "").Replace("-->", "");
                                                break;
                                            case "returns":
                                                summery.Returns = itemSummary.InnerXml.Replace("<!--", "").Replace("-->", "");
                                                break;
                                            case "see":
                                                // bool.Parse accepts only true or false, and other
                                                // text throws out of this method, which has no
                                                // handler.
                                                summery.isSee = bool.Parse(itemSummary.InnerText);
                                                break;
                                            case "h2":
                                                summery.H2 = itemSummary.InnerText;
                                                break;
                                            case "h3":
                                                summery.H3 = itemSummary.InnerText;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // True means only that the file exists and the member is a method or property, not
            // that documentation was found.
            return true;
        }

        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFileStr(string fileName)
        {
            // fileName is appended to the base directory with no separator added, so the two must
            // form a valid path as they stand.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileName))
            {
                try
                {
                    // If the file cannot be opened after the existence check, the exception is
                    // logged and a message is returned in place of content.
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + fileName, FileMode.Open);

                    //根据文件流创建StreamReader对象
                    StreamReader sr = new StreamReader(fs);

                    //读文件
                    string readStr = sr.ReadToEnd();

                    //释放资源
                    sr.Close();
                    sr.Dispose();
                    fs.Close();
                    fs.Dispose();

                    //返回读取的内容
                    return readStr;
                }
                catch (Exception e)
                {
                    LogUtility.WriteSysLog("读取脚本文件失败，详细错误信息：" + e.ToString() ?? "");
                    // Callers get this text instead of file content, so failure can be told apart
                    // only by comparing strings.
                    return "读取脚本文件失败,详细信息请查看示例第三方API数据接口程序日志。";
                }
            }
            else
            {
                return "找不到脚本文件";
            }
        }

        /// <summary>
        /// 获取CSS文件
        /// </summary>
        /// <returns></returns>
        public static string GetHtmlCSS()
        {
            // Same pattern as GetFileStr with a fixed path under the Utility folder: the result is
            // the CSS text, a read-failure message or a not-found message.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Utility\\style.css"))
            {
                try
                {
                    FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "\\Utility\\style.css", FileMode.Open);

                    //根据文件流创建StreamReader对象
                    StreamReader sr = new StreamReader(fs);

                    //读文件
                    string readStr = sr.ReadToEnd();

                    //释放资源
                    sr.Close();
                    sr.Dispose();
                    fs.Close();
                    fs.Dispose();

                    //返回读取的内容
                    return readStr;
                }
                catch (Exception e)
                {
                    LogUtility.WriteSysLog("读取css文件失败，详细错误信息：" + e.ToString() ?? "");
                    return "读取css文件失败,详细信息请查看示例第三方API数据接口程序日志。";
                }
            }
            else
            {
                return "找不到css文件";
            }
        }
    }

    /// <summary>
    /// 文档注释体实体
    /// </summary>
    public class XMLSummary
    {
        /// <summary>
        /// 方法、属性实例
        /// </summary>
        public string Instance { get; set; }

        /// <summary>
        /// 描述属性或方法实例的用途
        /// </summary>
        public string Summery { get; set; }
        /// <summary>
        /// 返回值描述属性或方法实例的用途
        /// </summary>
        public string Returns { get; set; }
        /// <summary>
        /// 参数集合
        /// </summary>
        public List<string> ParInstructions { get; set; }
        /// <summary>
        /// 是否显示到列表
        /// </summary>
        public bool isSee { get; set; }

        /// <summary>
        /// 备用
        /// </summary>
        public string H2 { get; set; }
        /// <summary>
        /// 备用
        /// </summary>
        public string H3 { get; set; }
    }
}
