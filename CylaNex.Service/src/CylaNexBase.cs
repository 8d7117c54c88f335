/*
 * Serves the whole service contract from one shared WCF object. Almost every endpoint follows the
 * same path: check a flag on ServiceRightsState, parse conditions or an entity from a JSON string,
 * pass the typed values to DataHelper (or SaveCardHelper), and turn any refusal or exception into
 * a failed result object instead of a fault. Most queries come in pairs: one returns result bytes
 * that may be compressed on request, and its "1" twin asks for uncompressed bytes and decodes them
 * as UTF-8 text. Update and delete calls refuse to run without at least one condition. GetDoc
 * builds a browsable HTML reference by reflecting over the public methods and their XML summaries,
 * and it links to GetAttributeDescribe, which renders the documentation attributes of one model
 * type.
 */
#region Using
using System;
using System.Linq;
using CylaNex.Model;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Collections.Generic;
using Tiger.Utility;
using System.IO;
using System.Text;
using System.Data;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;
using System.Reflection;
using CylaNex.Service.Utility;
using CylaNex.Service.BaseOverride;
using System.Text.RegularExpressions;
using System.IO.Compression;
#endregion
namespace CylaNex.Service
{
    /// <summary>
    /// One service object handles every call, and calls may run on many threads at once with no
    /// synchronization context. Any field added to this class is therefore shared by concurrent
    /// requests and must be guarded. The class declares no fields, and every endpoint reaches its
    /// helpers through their type names.
    /// </summary>
    [System.Web.Services.Protocols.SoapRpcService(RoutingStyle = System.Web.Services.Protocols.SoapServiceRoutingStyle.SoapAction)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ServiceThrottling(1000, 1000, 1000)]
    public class CylaNexBase : ICylaNex
    {
        public CylaNexBase()
        {

        }
        /// <summary>
        /// 验证API数据库是否正确
        /// </summary>
        /// <returns></returns>
        public bool ValidateDataBase()
        {
            return true;
        }
        /// <summary>
        /// 更新对象数据库
        /// </summary>
        /// <returns></returns>
        public bool UpdateDataBase(APIArgs _args, out string errMsg)
        {
            errMsg = "";
            // The three script sets run in a fixed order: plain SQL first, then procedures, then
            // functions. A later set runs only when the earlier ones reported success. The first
            // failure writes errMsg to the error log and ends the call with false, so errMsg holds
            // the error of the set that failed.
            if (!ProductUtility.ExecuteDBUpdate(SqlDefinitions.Instance.SqlList, _args.DatabaseServer, _args.Product, out errMsg))
            {
                Tiger.Utility.LogUtility.WriteErrorLog(errMsg);
                return false;
            }
            // Reached only after the SQL list succeeded. This call overwrites errMsg with its own
            // outcome.
            if (!ProductUtility.ExecuteDBUpdate(ProcDefinitions.Instance.Procdures, _args.DatabaseServer, _args.Product, out errMsg))
            {
                Tiger.Utility.LogUtility.WriteErrorLog(errMsg);
                return false;
            }
            // Reached only after both earlier sets succeeded.
            if (!ProductUtility.ExecuteDBUpdate(FuncDefinitions.Instance.Functions, _args.DatabaseServer, _args.Product, out errMsg))
            {
                Tiger.Utility.LogUtility.WriteErrorLog(errMsg);
                return false;
            }
            // True only when all three ExecuteDBUpdate calls returned true. In that case errMsg is
            // whatever the last call left in it.
            return true;
        }

        /// <summary>
        /// 获取文档信息
        /// </summary>
        /// <returns></returns>
        public virtual Stream GetDoc()
        {
            // Any exception while building the page is caught below, for example an image file
            // missing from the base directory or a reflection lookup that cannot decide between
            // overloads. It becomes an HTML page showing the exception text, so the browser never
            // sees a service fault.
            try
            {
                // The page is built as one string: a head with two inlined scripts and the style
                // sheet, then a fixed left pane for the generated menu, then a right pane filled
                // from the sections gathered in SummaryDesc.
                StringBuilder sb = new StringBuilder();
                //加载css 获取文档内容
                #region Html内容
                sb.Append("<html><head><title>星桥第三方API数据接口说明</title>"
                    + "<script type=\"text/javascript\">" + XMLHelper.GetFileStr(@"\Utility\jquery.js") + "</script>"
                    + "<script type=\"text/javascript\">" + XMLHelper.GetFileStr(@"\Utility\SimpleTree.js") + "</script>");
                // This page-load script walks the rendered headings. It inserts anchor 0 before
                // the h1 and gives each h2 an anchor numbered from 1, plus a menu entry. Each h3
                // that follows before the next h2 gets a nested entry with an anchor such as 2_1,
                // meaning the first h3 under the second h2. h4 headings are nested one level
                // deeper.
                sb.Append("<script language=\"javascript\">");
                //封装菜单树
                sb.Append("$(document).ready(function() {");
                // div collects the menu markup as one string. It is written into the element with
                // id l only after every heading has been visited. index counts h2 sections
                // starting from 1.
                sb.Append("var div = \"<div id='st_tree' title='双击展开'><ul>\";var index = 1;");
                sb.Append("$(\"<a name='0' id='0' />\").insertBefore($(\"h1\"));");
                sb.Append("$(\"h2\").each(function() {var test = 0;");
                // The anchor is placed before the heading itself, so a jump to #n shows the
                // heading text at the top of the pane.
                sb.Append("$(\"<a name='\" + index + \"' id='\" + index + \"' />\").insertBefore($(this));");
                // index is incremented right after the h2 entry is written, so inside the nested
                // loops index - 1 is the number of the h2 being processed.
                sb.Append(" div += (\"<li><a href='#\" + index + \"'>\" + $(this).text() + \"</a></li>\"); ++index; var h3Index = 1;");
                // nextUntil stops at the next h2, so only the headings of this section are nested
                // under it.
                sb.Append(" $(this).nextUntil(\"h2\").each(function() {");
                sb.Append("    if ($(this).attr(\"tagName\") == \"H3\") {");
                // A nested list is opened only when the first h3 of the section is found. It is
                // closed at the end only if h3Index moved past 1, so a section without subheadings
                // adds no empty ul.
                sb.Append("        if (h3Index == 1) div += \"<ul>\";");
                sb.Append("        $(\"<a name='\" + (index - 1) + \"_\" + h3Index + \"' id='\" + (index - 1) + \"_\" + h3Index + \"' />\").insertBefore($(this));");
                sb.Append("       div += (\"<li><a href='#\" + (index - 1) + \"_\" + h3Index + \"'>\" + $(this).text() + \"</a></li>\");");
                // h4Index restarts at 1 for every h3, so h4 numbering is local to its h3.
                sb.Append("       h3Index++; var h4Index = 1;");
                // nextUntil stops at the next h3, limiting the h4 scan to this h3's block.
                sb.Append("       $(this).nextUntil(\"h3\").each(function() {");
                sb.Append("           if ($(this).attr(\"tagName\") == \"H4\") {");
                sb.Append("               if (h4Index == 1) div += \"<ul>\";");
                sb.Append("              $(\"<a name='\" + (index - 1) + \"_\" + h4Index + \"' id='\" + (index - 1) + \"_\" + h3Index + \"_\" + h4Index + \"' />\").insertBefore($(this));");
                sb.Append("               div += (\"<li><a href='#\" + (index - 1) + \"_\" + h3Index + \"_\" + h4Index + \"'>\" + $(this).text() + \"</a></li>\");h4Index++;}});");
                // These closing tags mirror the conditional openings above. An index still at 1
                // means no child entry was written, so no close tag is needed.
                sb.Append("        if (h4Index != 1) div += \"</ul>\"; } }); if (h3Index != 1) div += (\"</ul>\"); });");
                // A second pass runs after the menu is complete. Each h2 gets a link to #1, the
                // first h2, and a link to index - 1, which by then is the last h2's anchor. With
                // three sections every h2 links to #1 and #3.
                sb.Append("  $(\"h2\").each(function() {");
                sb.Append("   $(this).append(\"&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;\").append(\"<a style='color:pink' href='#1' >回页首</a>\").append(\"&nbsp;&nbsp;<a style='color:pink' href='#\" + (index - 1) + \"'>到末尾</a>\");");
                // The menu is inserted only now, once every heading has been numbered.
                sb.Append(" }); $(\"#l\").append(div + \"</ul></div>\");");
                sb.Append(" });");
                //树形菜单
                sb.Append("$(document).ready($(function() {$(\"#st_tree\").SimpleTree({dblclick: function(a) {if (!$(a).attr(\"hasChild\"))alert($(a).attr(\"ref\")); }});}));");
                sb.Append("</script>");
                // openUrl and openFuncUrl rebuild the service base address from the current
                // address by removing /document.html, the query string and the hash. They then
                // open either GetAttributeDescribe for a type name or the given relative path,
                // each in a new window.
                sb.Append("<script type=\"text/javascript\">function openUrl(attributeName) { var search=window.location.search; var hash= window.location.hash;"
                    + "var newurl = window.location.href.replace(\"/document.html\", \"\").replace(search,\"\").replace(hash,\"\") + \"/GetAttributeDescribe?attributeName=\" + attributeName + \"\";"
                    + "window.open(newurl);} "
                    + "function openFuncUrl(urlName){var search = window.location.search; var hash = window.location.hash; var newurl = window.location.href.replace(\"/document.html\", \"\").replace(search,\"\").replace(hash,\"\") + urlName;"
                    + "window.open(newurl);}"
                    + "</script>");
                // The style rule makes nested menu links smaller, and the rest of the CSS comes
                // from XMLHelper.GetHtmlCSS.
                sb.Append(@"<style type=""text/css"">ul ul a{font-size:14px;}" + XMLHelper.GetHtmlCSS() + "</style></head><body>");
                // The outer container is fixed in place; the two panes inside it scroll on their
                // own.
                sb.Append("<div style=\"width: 100%; height: 100%; margin-top: 0px; position: fixed;\">");

                sb.Append("<h1>星桥第三方API数据接口说明 </h1>");
                // The left pane with id l starts empty; the page-load script fills it with the
                // generated menu.
                sb.Append("<div style=\"float: left; width: 15%; height: 90%; position: fixed; overflow-y: auto;\"" + "id=\"l\"></div>");

                // The right pane holds all generated h2, h3 and method fragments.
                sb.Append("<div style=\"float: right; width: 80%; height: 100%; overflow-y: auto;\">");
                //添加所有的函数
                Dictionary<string, Dictionary<string, List<string>>> SummaryDesc = new Dictionary<string, Dictionary<string, List<string>>>();
                // The usage section is seeded by hand, so it appears ahead of the sections derived
                // from method summaries.
                SummaryDesc.Add("使用说明", new Dictionary<string, List<string>>());
                // The example images are read from disk on every request and embedded as base64
                // data URIs, so the page needs no separate image requests. A missing file throws,
                // and the catch then returns the error page.
                SummaryDesc["使用说明"].Add("http方式访问", new List<string>() { "<div>1.可通过get或者post请求来获取返回结果</div>", "<div>请求方法封装,一般http请求方法，此处用C#代码举例 例如.</div>", @"<div><img src=""data:image/jpg;base64," + Convert.ToBase64String(File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"utility/getrequest.jpg")) + "\"></div><br/>" });
                SummaryDesc["使用说明"].Add("WCF方式访问", new List<string>() { "<div>1.通过api程序控制台生成wcf契约文件，然后程序通过契约文件生成客户端引用</div>", @"<div><img src=""data:image/jpg;base64," + Convert.ToBase64String(File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"utility/wcffile.jpg")) + "\"></div><br/>" });
                // The text is passed through AddClick, so the !@!Conditions!@! marker becomes a
                // link that opens the attribute page for Conditions.
                SummaryDesc["使用说明"].Add("注意事项", new List<string>() { "<div>" + AddClick("不管是http方式还是wcf方式 whereStr查询条件的内容为：传入转换为json之后的条件对象集合。对象名：List<!@!Conditions!@!>,提供条件对象属性名参数值的对象；") + "</div>", "<div> 例如查询指定单位信息 W83TYUnitInfo的属性名：[{ \"AttributeName\":\"UnitNo\",\"Value\":\"01\",\"Symbols\":0,\"Relation\":0}] 表示查询单位编号为01的单位信息</div>", "<div> 多条件可以用多个集合来处理如：[{ \"AttributeName\":\"UnitNo\",\"Value\":\"01\",\"Symbols\":0,\"Relation\":1},{ \"AttributeName\":\"UnitNo\",\"Value\":\"02\",\"Symbols\":0,\"Relation\":1}] 表示查询单位编号为01和02的单位信息</div>" });
                // GetType returns the runtime type, so in a derived service the derived class's
                // public methods, its overrides and inherited ones are all examined. Methods
                // without a readable summary drop out in the checks below.
                foreach (MethodInfo m in this.GetType().GetMethods())
                {
                    // ParInstructions starts as an empty list, so the parameter loop below can run
                    // even when the summary has no parameter notes. isSee starts as true, so a
                    // method stays visible unless the reader clears it.
                    XMLSummary xmlsm = new XMLSummary() { ParInstructions = new List<string>(), isSee = true };
                    // RedXMLSummary fills xmlsm from the XML documentation for this method. When
                    // it returns false the method gets no entry at all.
                    if (XMLHelper.RedXMLSummary(m.DeclaringType.Namespace, m, ref xmlsm))
                    {
                        StringBuilder sbMethod = new StringBuilder();
                        // A method with a null summary is skipped even when RedXMLSummary returns
                        // true.
                        if (xmlsm.isSee && xmlsm.Summery != null)
                        {
                            sbMethod.Append("<h4>" + xmlsm.Summery + "</h4>");
                            sbMethod.Append("<h5><br/>");
                            // Each method gets a one-row table: the call description, the
                            // parameters and the return value.
                            sbMethod.Append("<table border=\"1\" width=\"100%\">" +
                                "<tr>" +
                                "<th width=\"40%\"><h5>方法名</h5></th>" +
                                "<th width=\"25%\"><h5>参数</h5></th>" +
                                "<th width=\"35%\"><h5>返回值</h5></th>" +
                                "</tr>");
                            // pars joins every parameter note after AddClick, which adds a <br/>
                            // to each note, so the notes render one per line.
                            string pars = "";
                            foreach (string s in xmlsm.ParInstructions)
                            {
                                pars += AddClick(s);
                            }
                            // AddClick needs a non-null string, because Regex.Matches throws on
                            // null input. A missing returns note therefore ends in the catch and
                            // produces the error page.
                            xmlsm.Returns = AddClick(xmlsm.Returns);
                            // Searches the interfaces of the class that declares the method for a
                            // method with the same name. GetMethod by name alone throws when an
                            // interface has overloads of that name, so each contract method name
                            // is expected to be unique.
                            foreach (Type t in m.DeclaringType.GetInterfaces())
                            {
                                var inter = t.GetMethod(m.Name);
                                if (inter != null)
                                {
                                    // The WebGet attribute is read from the interface method,
                                    // where the HTTP route is declared, rather than from this
                                    // implementation.
                                    var val = inter.GetCustomAttributes(typeof(WebGetAttribute), true);
                                    if (val != null && val.Count() > 0)
                                    {
                                        // The link target fills the route template for a quick
                                        // try-out: {isCompress} becomes true, and {whereStr} and
                                        // {result} become empty. A template such as
                                        // Items/{isCompress}/{whereStr} opens Items/true/, while
                                        // the link text keeps the raw template. The SOAP
                                        // description already in Instance follows after it.
                                        xmlsm.Instance = "HTTP方式访问:<a onclick=\"openFuncUrl('" + (val[0] as WebGetAttribute).UriTemplate.Trim().Replace("{isCompress}", "true").Replace("{whereStr}", "").Replace("{result}", "") + "')\">" + (val[0] as WebGetAttribute).UriTemplate.Trim() + "</a><br/>Soap方式:" + xmlsm.Instance;
                                        // The first interface with a WebGet route wins; the rest
                                        // are not examined.
                                        break;
                                    }
                                }
                            }
                            // Instance is left unchanged when no interface declares a WebGet
                            // route, so such methods show only their SOAP description.
                            sbMethod.Append("<tr>" +
                                "<td>" + xmlsm.Instance + "</td>" +
                                "<td>" + pars + "</td>" +
                                "<td>" + xmlsm.Returns + "</td>" +
                                "</tr>");
                            sbMethod.Append("</table><br/><br/>");

                            sbMethod.Append("</h5>");
                            // The h2 key is H2, else H3, else the summary; the h3 key is H3, else
                            // H2, else the summary. With H2 set and H3 null, both keys equal H2.
                            // With neither set, both keys are the summary text, so the method gets
                            // its own h2 and h3 named after itself.
                            if (SummaryDesc.Keys.Count == 0 || !SummaryDesc.Keys.Contains(xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2))
                            {
                                // A new h2 section is created together with its first h3 entry,
                                // which holds this method's fragment.
                                SummaryDesc.Add(xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2, new Dictionary<string, List<string>>());
                                SummaryDesc[xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2].Add(xmlsm.H3 == null ? (xmlsm.H2 == null ? xmlsm.Summery : xmlsm.H2) : xmlsm.H3, new List<string>() { sbMethod.ToString() });
                            }
                            else if (!SummaryDesc[xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2].Keys.Contains(xmlsm.H3 == null ? (xmlsm.H2 == null ? xmlsm.Summery : xmlsm.H2) : xmlsm.H3))
                            {
                                // The h2 section exists but this h3 does not, so a new h3 entry is
                                // started under it.
                                SummaryDesc[xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2].Add(xmlsm.H3 == null ? (xmlsm.H2 == null ? xmlsm.Summery : xmlsm.H2) : xmlsm.H3, new List<string>() { sbMethod.ToString() });
                            }
                            else
                            {
                                // Both headings exist, so the fragment is appended. Methods
                                // sharing both headings are listed in the order GetMethods
                                // returned them.
                                SummaryDesc[xmlsm.H2 == null ? (xmlsm.H3 == null ? xmlsm.Summery : xmlsm.H3) : xmlsm.H2][xmlsm.H3 == null ? (xmlsm.H2 == null ? xmlsm.Summery : xmlsm.H2) : xmlsm.H3].Add(sbMethod.ToString());
                            }
                        }
                    }
                }
                // The sections are written out as h2, then h3, then the method fragments. These
                // are the headings the page-load script numbers into the menu.
                foreach (string s in SummaryDesc.Keys)
                {
                    sb.Append("<h2>" + s + "</h2>");
                    foreach (string r in SummaryDesc[s].Keys)
                    {
                        sb.Append("<h3>" + r + "</h3>");
                        foreach (string m in SummaryDesc[s][r])
                        {
                            sb.Append(m);
                        }
                    }
                }

                // Closes the right pane, the left-pane wrapper and the fixed container opened
                // above.
                sb.Append("</div></div></div></body></html>");
                #endregion
                // The content type is set on the outgoing web response so a browser renders the
                // stream as a page and does not download it.
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
                // The page is encoded as GB2312. Characters outside that encoding are replaced
                // during the conversion.
                return new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(sb.ToString()));
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, goes both to the log and
                // into the error page.
                Tiger.Utility.LogUtility.WriteErrorLog("获取文档异常，" + ex.ToString());
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
                return new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes("<html><head><title>文档异常</title></head><body>" + ex.ToString() + "</body></html>"));
            }
        }

        /// <summary>
        /// 添加链接标签
        /// </summary>
        /// <param name="str">原文本</param>
        /// <returns>添加链接标签之后的文本</returns>
        private string AddClick(string str)
        {
            //匹配链接的正则
            Regex regex = new Regex(@"(!@!)(\w+)(!@!)");
            // Markers have the form !@!Name!@!, where Name is made of word characters.
            // "List<!@!Conditions!@!>" becomes "List<<a
            // onclick=\"openUrl('Conditions')\">Conditions</a>>", and the link opens the attribute
            // page for Conditions.
            MatchCollection mc = regex.Matches(str);
            if (mc.Count > 0)
            {
                foreach (Match m in mc)
                {
                    if (m.Success)
                    {
                        // Replace swaps every copy of the marker at once. If the same marker
                        // occurs twice, its first match converts both copies, and the later match
                        // finds nothing left to replace.
                        str = str.Replace(m.Value, "<a onclick=\"openUrl('" + m.Value.Replace("!@!", "") + "')\">" + m.Value.Replace("!@!", "") + "</a>");
                    }
                }
            }
            // A <br/> is appended even when nothing matched, so each string passed in occupies its
            // own line.
            return str + "<br/>";
        }

        /// <summary>
        /// 获取对象描述信息
        /// </summary>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        public virtual Stream GetAttributeDescribe(string attributeName)
        {
            // This method has no catch, so an exception during reflection reaches the caller as a
            // service fault rather than as an error page.
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><title>星桥接口对象说明</title></head><body>");
            // This openUrl removes /GetAttributeDescribe and the query string from the current
            // address, so a link on one type's page opens the page of another type.
            sb.Append("<script type=\"text/javascript\">function openUrl(attributeName) { var search=window.location.search; var hash= window.location.hash;"
                + "   var newurl = window.location.href.replace(\"/GetAttributeDescribe\", \"\").replace(search,\"\").replace(hash,\"\") + \"/GetAttributeDescribe?attributeName=\" + attributeName + \"\";"
                + "window.open(newurl);}</script>");
            // Only types in the assembly that defines DefaultCustomAttribute can be described;
            // names from other assemblies never match.
            Assembly modelAssembly = Assembly.GetAssembly(typeof(DefaultCustomAttribute));
            if (modelAssembly != null)
            {
                foreach (Type entity in modelAssembly.GetTypes())
                {
                    // Matching is on the simple type name only. Every type in the assembly with
                    // that name, in any namespace, gets its own section. An unknown name returns a
                    // page with just the script and an empty body.
                    if (entity.Name == attributeName)
                    {
                        // The type-level documentation is printed first: the description in the
                        // attribute's colour and size, then its name.
                        foreach (object description in entity.GetCustomAttributes(typeof(ObjectDocAttribute), true))
                        {
                            if (description is ObjectDocAttribute)
                            {
                                ObjectDocAttribute describe = description as ObjectDocAttribute;
                                sb.Append("<br/><DIV style=\"color:" + describe.FontColor + ";font-size:" + describe.FontSize + ";\">" + describe.Describe + "</DIV>");
                                sb.Append("<div style=\"font-size:" + describe.FontSize + ";\">" + describe.Name + "</div><br/>");
                            }
                        }
                        // One table per matched type lists each documented member's type, name and
                        // description.
                        sb.Append("<table border=\"1\" width=\"100%\">" +
                            "<tr>" +
                            "<th width=\"20%\"><h5>参数类型</h5></th>" +
                            "<th width=\"30%\"><h5>参数名</h5></th>" +
                            "<th width=\"50%\"><h5>参数描述</h5></th>" +
                            "</tr>");
                        // Enums are recognised by their base type's name. Their members are
                        // fields, not properties, so fields are read instead.
                        if (entity.BaseType.Name == "Enum")//解析枚举
                        {
                            foreach (FieldInfo property in entity.GetFields())
                            {
                                //获取属性的说明
                                foreach (object description in property.GetCustomAttributes(typeof(DocAttribute), true))
                                {
                                    // Attributes are fetched by DocAttribute, but only instances
                                    // that are also ObjectDocAttribute produce a row; any other
                                    // DocAttribute is skipped.
                                    if (description is ObjectDocAttribute)
                                    {
                                        string click = "";
                                        ObjectDocAttribute describe = description as ObjectDocAttribute;
                                        // A clickable type cell is produced only when ObjectType
                                        // is set and its namespace is not exactly System. A string
                                        // column therefore shows plain text, while a model type
                                        // opens its own description through openUrl.
                                        if (describe.ObjectType != null && describe.ObjectType.Namespace != "System")
                                            click = "onclick=\"openUrl('" + describe.ObjectType.Name + "')\"";
                                        sb.Append("<tr>" +
                                            "<td " + click + "><b style=\"color:Blue\">" + describe.Type + "</b></td>" +
                                            "<td><b style=\"font-size:" + describe.FontSize + ";color:" + describe.FontColor + "\"> " + describe.Name + "</b></td>" +
                                            "<td><b style=\"color:Gray\">" + describe.Describe + "</b></td>" +
                                            "</tr>");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For any other type only public properties are listed. Undocumented
                            // properties produce no row, so a type without doc attributes shows an
                            // empty table.
                            foreach (PropertyInfo property in entity.GetProperties())
                            {
                                //获取属性的说明
                                foreach (object description in property.GetCustomAttributes(typeof(DocAttribute), true))
                                {
                                    if (description is ObjectDocAttribute)
                                    {
                                        string click = "";
                                        ObjectDocAttribute describe = description as ObjectDocAttribute;
                                        // Same link rule as for enum fields: no link for members
                                        // whose type is in the System namespace.
                                        if (describe.ObjectType != null && describe.ObjectType.Namespace != "System")
                                            click = "onclick=\"openUrl('" + describe.ObjectType.Name + "')\"";
                                        sb.Append("<tr>" +
                                            "<td " + click + "><b style=\"color:Blue\">" + describe.Type + "</b></td>" +
                                            "<td><b style=\"font-size:" + describe.FontSize + ";color:" + describe.FontColor + "\"> " + describe.Name + "</b></td>" +
                                            "<td><b style=\"color:Gray\">" + describe.Describe + "</b></td>" +
                                            "</tr>");
                                    }
                                }
                            }
                        }
                        sb.Append("</table><br/><br/>");
                    }
                }
            }
            // The body is closed after every matching type has been written, including when there
            // were none.
            sb.Append("</body></html>");
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
            // The page is encoded as GB2312, the same as GetDoc.
            return new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(sb.ToString()));
        }

        #region 基本信息相关接口
        /// <summary>
        /// 从基本信息中获取单位信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetUnitInfo(string whereStr)
        {
            try
            {
                // Reads of basic data need the BasicRead right. A refusal is returned as a failed
                // result and not thrown, so callers always get a W83ResultInfo back.
                if (!ServiceRightsState.BasicRead)
                    return new W83ResultInfo { State = false, Message = "没有权限使用此功能" };
                List<Conditions> wheres;
                // Only text that fails to parse is rejected. Text that parses to no conditions is
                // passed on as it is, so a read, unlike a write, may run with no conditions at
                // all.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return new W83ResultInfo { State = false, Message = "传入的条件数据解析失败" };
                }
                return DataHelper.GetUnitInfo(wheres);
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, and the caller receives a fixed text that points to
                // the log, so exception details stay on the server.
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return new W83ResultInfo { State = false, Message = "发生未知错误，详细错误信息请查看API接口日志！" };
            }
        }

        /// <summary>
        /// 从基本信息中修改单位信息
        /// </summary>
        /// <param name="unitInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateUnitInfo(string unitInfo, string columns, string whereStr)
        {
            try
            {
                // Writes to basic data need BasicWrite; BasicRead is not enough.
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83TYUnitInfo unit;
                // Conditions are checked before the entity, so an update whose condition list is
                // unparsable, missing or empty never reaches the data layer. For example, whereStr
                // "[]" is refused here with the message that update conditions are required.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                // The entity must parse to a non-null object. A JSON literal null fails this check
                // even if parsing itself succeeds.
                if (!JsonTools.JavaJsonToObject<W83TYUnitInfo>(unitInfo, out unit) || unit == null)
                {
                    return false.GetResultInfoStr("单位信息Json转换成对象失败，请确认单位Json结构是否正确.");
                }
                // columns is passed on without checking; DataHelper decides which fields of unit
                // are written.
                return DataHelper.UpdateUnitInfo(unit, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中删除单位信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteUnitInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // Same guard as for updates: a delete with no conditions is refused, so no call
                // here can remove every unit.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteUnitInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中新增单位信息
        /// </summary>
        /// <param name="unitInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertUnitInfo(string unitInfo)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83TYUnitInfo unit;
                // Inserts take no conditions; the only precondition is a unit that parses to a
                // non-null object.
                if (!JsonTools.JavaJsonToObject<W83TYUnitInfo>(unitInfo, out unit) || unit == null)
                {
                    return false.GetResultInfoStr("单位信息转换成对象失败，请确认单位信息Json格式是否正确。");
                }
                return DataHelper.InsertUnitInfo(unit);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取品牌信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetBrandInfo(string whereStr)
        {
            try
            {
                // Same read pattern as GetUnitInfo, but the refusal is built through the
                // GetResultInfoStr extension instead of a literal result object.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // An unparsable whereStr stops the call; a parsed empty list goes through.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // The parsed list goes to DataHelper unchanged.
                return DataHelper.GetBrandInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中修改品牌信息
        /// </summary>
        /// <param name="brandInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateBrandInfo(string brandInfo, string columns, string whereStr)
        {
            try
            {
                // Brand changes are gated by BasicWrite, like units.
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83TYBrandInfo brand;
                // At least one parsed condition is required before the brand JSON is even read.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                if (!JsonTools.JavaJsonToObject<W83TYBrandInfo>(brandInfo, out brand) || brand == null)
                {
                    return false.GetResultInfoStr("品牌信息Json转换成对象失败，请确认品牌Json结构是否正确.");
                }
                // The update is applied through DataHelper to the selected columns of every brand
                // matching wheres.
                return DataHelper.UpdateBrandInfo(brand, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中删除品牌信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteBrandInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // An empty or missing condition list is refused before any delete is attempted.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteBrandInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中新增品牌信息
        /// </summary>
        /// <param name="brandInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertBrandInfo(string brandInfo)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83TYBrandInfo brand;
                // A brand that fails to parse or comes out null is refused with a brand-specific
                // message.
                if (!JsonTools.JavaJsonToObject<W83TYBrandInfo>(brandInfo, out brand) || brand == null)
                {
                    return false.GetResultInfoStr("品牌信息Json转换成对象失败，请确认品牌信息Json格式是否正确。");
                }
                return DataHelper.InsertBrandInfo(brand);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取类别信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetClassInfo(string whereStr)
        {
            try
            {
                // Classes follow the same read pattern: BasicRead, then parse, then DataHelper.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                return DataHelper.GetClassInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中修改类别信息
        /// </summary>
        /// <param name="classInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateClassInfo(string classInfo, string columns, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83TYClassInfo pclass;
                // The update needs conditions first and a non-null class object second, in that
                // order.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                if (!JsonTools.JavaJsonToObject<W83TYClassInfo>(classInfo, out pclass) || pclass == null)
                {
                    return false.GetResultInfoStr("类别信息Json转换成对象失败，请确认类别Json结构是否正确.");
                }
                // pclass carries the new values and columns names the fields to write.
                return DataHelper.UpdateClassInfo(pclass, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中删除类别信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteClassInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // A delete with no conditions is refused.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteClassInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中新增类别信息
        /// </summary>
        /// <param name="classInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertClassInfo(string classInfo)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83TYClassInfo pclass;
                // Insert needs only a class object that parses to a non-null value.
                if (!JsonTools.JavaJsonToObject<W83TYClassInfo>(classInfo, out pclass) || pclass == null)
                {
                    return false.GetResultInfoStr("类别信息Json转换成对象失败，请确认类别信息Json格式是否正确。");
                }
                return DataHelper.InsertClassInfo(pclass);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取商品信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetItemInfo(bool isCompress, string whereStr)
        {
            try
            {
                // The compressed-capable variant refuses through GetResultByteInfoStr, so even
                // refusals come back in the byte-result shape.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // isCompress is passed to DataHelper, which produces the bytes in the requested
                // form. W83ResultByteInfo returns them to the caller unchanged.
                return DataHelper.GetItemInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 从基本信息中获取商品信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetItemInfo1(string whereStr)
        {
            try
            {
                // Same rights and parsing as GetItemInfo, but the result is text.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off, so the returned bytes are plain text that UTF-8
                // decoding can turn into the Result string.
                W83ResultByteInfo resultByte = DataHelper.GetItemInfo(false, wheres);
                // A null Result is not decoded. State and Message are still copied, so the data
                // layer's outcome reaches the caller either way.
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中修改商品信息
        /// </summary>
        /// <param name="itemInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateItemInfo(string itemInfo, string columns, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83ItemInfo item;
                // The condition check comes first, so a missing or empty condition list is refused
                // before the item JSON is parsed.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");

                if (!JsonTools.JavaJsonToObject<W83ItemInfo>(itemInfo, out item) || item == null)
                {
                    return false.GetResultInfoStr("商品信息Json转换成对象失败，请确认商品Json结构是否正确.");
                }
                // The typed item and the column list go to DataHelper together with the
                // conditions.
                return DataHelper.UpdateItemInfo(item, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中删除商品信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteItemInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // Deletes of items, like every other delete here, need at least one condition.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");

                return DataHelper.DeleteItemInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中新增商品信息
        /// </summary>
        /// <param name="itemInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertItemInfo(string itemInfo)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83ItemInfo item;
                // The typed parse must succeed and produce a non-null item before anything else
                // happens.
                if (!JsonTools.JavaJsonToObject<W83ItemInfo>(itemInfo, out item) || item == null)
                {
                    return false.GetResultInfoStr("商品信息Json转换成对象失败，请确认商品信息Json格式是否正确。");
                }
                Dictionary<string, object> retSummary;
                // itemInfo is parsed a second time into a loose map from property name to value,
                // and the map is passed along with the typed item. The return value of this parse
                // is not checked, so whatever it leaves in retSummary goes to DataHelper.
                JsonTools.JavaJsonToObject<Dictionary<string, object>>(itemInfo, out retSummary);
                return DataHelper.InsertItemInfo(item, retSummary);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从单品多码中新增商品条码
        /// </summary>
        /// <param name="itemBarcodeInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertMultiItemBarcode(string itemBarcodeInfo)
        {
            try
            {
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<W83ItemMultiBarcodeInfo> multiBarcodList;
                // Expects a JSON array of barcode entries. Only a failed parse or null is refused,
                // so an empty array reaches DataHelper.
                if (!JsonTools.JavaJsonToObject<List<W83ItemMultiBarcodeInfo>>(itemBarcodeInfo, out multiBarcodList) || multiBarcodList == null)
                {
                    return false.GetResultInfoStr("商品一品多码信息Json转换成对象失败，请确认商品一品多码信息Json格式是否正确。");
                }
                // The whole list is handed over in one call.
                return DataHelper.InsertMultiItemBarcode(multiBarcodList);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取特殊售价信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSpecPriceInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Special price reads need BasicRead, the same right as the other basic data.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // isCompress chooses whether DataHelper returns compressed or plain bytes.
                return DataHelper.GetSpecPriceInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 从基本信息中获取特殊售价信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSpecPriceInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Uncompressed bytes are requested so they can be decoded as UTF-8 text.
                W83ResultByteInfo resultByte = DataHelper.GetSpecPriceInfo(false, wheres);
                // Without a Result, only State and Message are returned.
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中修改特殊售价信息
        /// </summary>
        /// <param name="specPriceInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateSpecPriceInfo(string specPriceInfo, string columns, string whereStr)
        {
            LogUtility.WriteErrorLog("未知异常，详细错误信息：未实现该方法或操作。");
            return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
        }

        /// <summary>
        /// 从基本信息中删除特殊售价信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteSpecPriceInfo(string whereStr)
        {
            try
            {
                // Special price deletes need BasicWrite and at least one condition.
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteSpecPriceInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中新增特殊售价信息
        /// </summary>
        /// <param name="specPriceInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSpecPriceInfo(string specPriceInfo)
        {
            try
            {
                return false.GetResultInfoStr("此功能未开放");
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取柜组信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetCounterInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Counter reads need BasicRead.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The result bytes are passed through in the form isCompress asked for.
                return DataHelper.GetCounterInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取柜组信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetCounterInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the text decoding below is valid.
                W83ResultByteInfo resultByte = DataHelper.GetCounterInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 从基本信息中获取部门信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetDepartInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Department reads need BasicRead.
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // Conditions and the compression flag go straight to DataHelper.
                return DataHelper.GetDepartInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从基本信息中获取部门信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetDepartInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BasicRead)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for the text variant.
                W83ResultByteInfo resultByte = DataHelper.GetDepartInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        #endregion

        #region 商品库存相关接口
        /// <summary>
        /// 从商品库存中获取分店库存信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetItemStockInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Stock reads need only StockInterface.
                if (!ServiceRightsState.StockInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The compressed or plain bytes are returned as DataHelper produced them.
                return DataHelper.GetItemStockInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中获取分店库存信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetItemStockInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.StockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off, and the bytes are decoded as UTF-8 below.
                W83ResultByteInfo resultByte = DataHelper.GetItemStockInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中修改分店库存信息
        /// </summary>
        /// <param name="itemStockInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateItemStockInfo(string itemStockInfo, string columns, string whereStr)
        {
            try
            {
                // Stock writes need both StockInterface and SuperRights. If either flag is off the
                // call is refused, while stock reads need only the first.
                if (!ServiceRightsState.StockInterface || !ServiceRightsState.SuperRights)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83BranchStock stockInfo;
                // A condition list is required, as for every update.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                // The new values must parse into a non-null W83BranchStock.
                if (!JsonTools.JavaJsonToObject<W83BranchStock>(itemStockInfo, out stockInfo) || stockInfo == null)
                {
                    return false.GetResultInfoStr("库存信息Json转换成对象失败，请确认库存Json结构是否正确.");
                }
                return DataHelper.UpdateItemStockInfo(stockInfo, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中删除分店库存信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteItemStockInfo(string whereStr)
        {
            try
            {
                // Deletes use the same two-flag rule as stock updates.
                if (!ServiceRightsState.StockInterface || !ServiceRightsState.SuperRights)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // An empty condition list is refused, so no call here can delete every stock row.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteItemStockInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中新增分店库存信息
        /// </summary>
        /// <param name="itemStockInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertItemStockInfo(string itemStockInfo)
        {
            try
            {
                // Inserting stock also needs both StockInterface and SuperRights.
                if (!ServiceRightsState.StockInterface || !ServiceRightsState.SuperRights)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83BranchStock stockInfo;
                if (!JsonTools.JavaJsonToObject<W83BranchStock>(itemStockInfo, out stockInfo) || stockInfo == null)
                {
                    return false.GetResultInfoStr("库存信息Json转换成对象失败，请确认Json格式是否正确。");
                }
                return DataHelper.InsertItemStockInfo(stockInfo);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中获取商品实时库存信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "StartDate,BranchNo,ItemNo")]
        public virtual W83ResultByteInfo GetItemRealTimeStockInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Real-time stock reads need only StockInterface.
                if (!ServiceRightsState.StockInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The conditions are forwarded as parsed. This method adds no defaults of its own.
                return DataHelper.GetItemRealTimeStockInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从商品库存中获取商品实时库存信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "StartDate,BranchNo,ItemNo")]
        public virtual W83ResultInfo GetItemRealTimeStockInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.StockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // The uncompressed query result is converted to a string below.
                W83ResultByteInfo resultByte = DataHelper.GetItemRealTimeStockInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        #endregion

        #region 日常进销相关接口
        /// <summary>
        /// 从日常进销中获取供应商信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSupInfo(bool isCompress, string whereStr)
        {
            try
            {
                // All supplier, order and in-out sheet endpoints are gated by InStockInterface,
                // for reads and writes alike.
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The bytes come back compressed or plain, as isCompress asked.
                return DataHelper.GetSupInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中获取供应商信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSupInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so UTF-8 decoding yields readable text.
                W83ResultByteInfo resultByte = DataHelper.GetSupInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中修改供应商信息
        /// </summary>
        /// <param name="supInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateSupInfo(string supInfo, string columns, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83SupInfo sup;
                // Supplier updates need at least one parsed condition before the supplier JSON is
                // read.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                if (!JsonTools.JavaJsonToObject<W83SupInfo>(supInfo, out sup) || sup == null)
                {
                    return false.GetResultInfoStr("供应商信息Json转换成对象失败，请确认供应商信息Json结构是否正确.");
                }
                // The supplier's new values, the columns to write and the conditions go to
                // DataHelper together.
                return DataHelper.UpdateSupInfo(sup, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中删除供应商信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteSupInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // Supplier deletes require conditions, like every other delete.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteSupInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中新增供应商信息
        /// </summary>
        /// <param name="supInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSupInfo(string supInfo)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83SupInfo sup;
                // The supplier must parse to a non-null object.
                if (!JsonTools.JavaJsonToObject<W83SupInfo>(supInfo, out sup) || sup == null)
                {
                    return false.GetResultInfoStr("供应商信息Json转换成对象失败，请确认Json结构是否正确。");
                }
                return DataHelper.InsertSupInfo(sup);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 一个简单的接口用于添加供应商
        /// </summary>
        /// <param name="SupNo">供应商编号</param>
        /// <param name="SupName">供应商名称</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo AddSupplier(string SupNo, string SupName)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // The number is checked before the name, so when both are empty the caller is told
                // only about the number.
                if (string.IsNullOrEmpty(SupNo))
                {
                    return false.GetResultInfoStr("供应商编号不能为空");
                }
                else if (string.IsNullOrEmpty(SupName))
                {
                    return false.GetResultInfoStr("供应商名称不能为空");
                }
                // The other supplier fields get fixed values: type 1, displayed, the payment mode,
                // payment term and voucher type all "0", and the current local time as the
                // operation date. AddSupplier("S01", "Fresh") inserts exactly that record through
                // the same DataHelper call that InsertSupInfo uses.
                W83SupInfo sup = new W83SupInfo
                {
                    SupNo = SupNo,
                    SupName = SupName,
                    SupType = 1,
                    OperDate = DateTime.Now,
                    DisplayFlag = true,
                    PaymentMode = "0",
                    PaymentTerm = "0",
                    VoucherType = "0"
                };
                return DataHelper.InsertSupInfo(sup);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中获取订单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSupOrderInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Order reads use InStockInterface.
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The order query goes to DataHelper.GetOrderInfo, even though this endpoint's
                // name mentions suppliers.
                return DataHelper.GetOrderInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中获取订单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSupOrderInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for text decoding.
                W83ResultByteInfo resultByte = DataHelper.GetOrderInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中修改订单信息
        /// </summary>
        /// <param name="supOrderInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateSupOrderInfo(string supOrderInfo, string columns, string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        /// 从日常进销中删除订单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteSupOrderInfo(string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        ///新增订单信息
        /// </summary>
        /// <param name="supOrderInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSupOrderInfo(string supOrderInfo)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83OrderInfo order;
                // The order JSON must parse to a non-null object.
                if (!JsonTools.JavaJsonToObject<W83OrderInfo>(supOrderInfo, out order) || order == null)
                {
                    return false.GetResultInfoStr("单据信息Json转换成对象失败，请确认Json格式是否正确.");
                }
                // An order with no detail lines is refused before anything is written.
                if (order.Details == null || order.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // The fixed sheet type code "PO" is passed along with the order and tells
                // DataHelper which kind of sheet to create.
                return DataHelper.InsertOrderInfo(order, "PO");
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 进销货商品
        /// </summary>
        /// <param name="isCompress">是否压缩返回信息</param>
        /// <param name="whereStr">条件</param>
        /// <returns>返回单据信息</returns>
        public virtual W83ResultByteInfo GetSupInOutSheetInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // If the parsed list is null it is replaced by an empty one, so the fixed
                // condition can always be added. That condition, SheetNo Equal "PI" with Relation
                // 0, goes after the caller's own conditions.
                if (wheres == null)
                    wheres = new List<Conditions>();
                //添加供应商销售单特有的条件 单据类型为进货开发票PI
                wheres.Add(new Conditions { AttributeName = "SheetNo", Relation = 0, Symbols = ConditionSymbols.Equal, Value = "PI" });
                // The caller's conditions plus the added SheetNo condition are sent to DataHelper.
                return DataHelper.GetSupInOutSheetInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中获取供应商销售单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSupInOutSheetInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // The same null-to-empty step and fixed SheetNo condition as GetSupInOutSheetInfo.
                if (wheres == null)
                    wheres = new List<Conditions>();
                //添加供应商销售单特有的条件 单据类型为进货开发票PI
                wheres.Add(new Conditions { AttributeName = "SheetNo", Relation = 0, Symbols = ConditionSymbols.Equal, Value = "PI" });
                // Compression is forced off for the text variant.
                W83ResultByteInfo resultByte = DataHelper.GetSupInOutSheetInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常进销中修改供应商销售单信息
        /// </summary>
        /// <param name="supOrderInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateSupInOutSheetInfo(string supOrderInfo, string columns, string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        /// 从日常进销中删除供应商销售单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteSupInOutSheetInfo(string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        ///新增供应商销售单信息
        /// </summary>
        /// <param name="supOrderInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSupInOutSheetInfo(string supOrderInfo)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83SupInOutSheetInfo info;
                // The sheet JSON must parse to a non-null object.
                if (!JsonTools.JavaJsonToObject<W83SupInOutSheetInfo>(supOrderInfo, out info) || info == null)
                {
                    return false.GetResultInfoStr("单据信息转换成对象失败，请确认Json格式是否正确.");
                }
                // A sheet without detail lines is refused.
                if (info.Details == null || info.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // Master.DBNo selects the sheet type: "+" gives "PI", and any other value, null
                // included, gives "RO". A null Master throws here and ends in the catch. The false
                // argument is the only difference from InsertSupInOutSheetInfoNew.
                return DataHelper.InsertSupInOutSheetInfo(info, info.Master.DBNo == "+" ? "PI" : "RO",false);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        ///新增供应商销售单信息带门店库存修改
        /// </summary>
        /// <param name="supOrderInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSupInOutSheetInfoNew(string supOrderInfo)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83SupInOutSheetInfo info;
                if (!JsonTools.JavaJsonToObject<W83SupInOutSheetInfo>(supOrderInfo, out info) || info == null)
                {
                    return false.GetResultInfoStr("单据信息转换成对象失败，请确认Json格式是否正确.");
                }
                if (info.Details == null || info.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // Identical to InsertSupInOutSheetInfo except that the last argument is true.
                return DataHelper.InsertSupInOutSheetInfo(info, info.Master.DBNo == "+" ? "PI" : "RO", true);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        ///新增供应商销售单信息带门店库存修改
        /// </summary>
        /// <param name="sheet">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertSupInOutSheetInfoPost(W83SupInOutSheetInfo sheet)
        {
            try
            {
                if (!ServiceRightsState.InStockInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // The sheet arrives already deserialized by WCF, so no JSON parsing happens here
                // and only a null sheet is refused.
                if (sheet == null)
                {
                    return false.GetResultInfoStr("单据信息对象不能为空.");
                }
                if (sheet.Details == null || sheet.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // The same DBNo rule and true flag as InsertSupInOutSheetInfoNew.
                return DataHelper.InsertSupInOutSheetInfo(sheet, sheet.Master.DBNo == "+" ? "PI" : "RO", true);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        #endregion

        #region 日常销售相关接口

        /// <summary>
        /// 从日常销售基本信息中获取客户信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetCustInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Customer and wholesale endpoints are gated by BaseSaleInterface.
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // Customer rows come back as bytes, compressed when isCompress is true.
                return DataHelper.GetCustInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常销售基本信息中获取客户信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetCustInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the bytes can be decoded as text.
                W83ResultByteInfo resultByte = DataHelper.GetCustInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常销售基本信息中修改客户信息
        /// </summary>
        /// <param name="custInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateCustInfo(string custInfo, string columns, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                W83CustInfo cust;
                // Customer updates need at least one condition before the customer JSON is parsed.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                if (!JsonTools.JavaJsonToObject<W83CustInfo>(custInfo, out cust) || cust == null)
                {
                    return false.GetResultInfoStr("客户信息转换成对象失败，请确认客户信息Json结构是否正确.");
                }
                return DataHelper.UpdateCustInfo(cust, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常销售基本信息中删除客户信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteCustInfo(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // An empty condition list is refused.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，删除操作必须提供限制条件，请确认删除条件是否传入或者json格式是否有误。");
                return DataHelper.DeleteCustInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从日常销售基本信息中新增客户信息
        /// </summary>
        /// <param name="custInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public W83ResultInfo InsertCustInfo(string custInfo)
        {
            // Unlike most endpoints here this method is not virtual, so a derived service cannot
            // override it.
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83CustInfo cust;
                if (!JsonTools.JavaJsonToObject<W83CustInfo>(custInfo, out cust) || cust == null)
                {
                    return false.GetResultInfoStr("客户信息Json转换成对象失败，请确认客户信息Json结构是否正确。");
                }
                // A non-null parsed customer is inserted as it is.
                return DataHelper.InsertCustInfo(cust);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从零售批发获取零售批发单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetCustWholeSaleSheetInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The compression flag and conditions are forwarded unchanged.
                return DataHelper.GetCustWholeSaleSheetInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从零售批发获取零售批发单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetCustWholeSaleSheetInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for UTF-8 decoding.
                W83ResultByteInfo resultByte = DataHelper.GetCustWholeSaleSheetInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从零售批发修改零售批发单信息
        /// </summary>
        /// <param name="supOrderInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateCustWholeSaleSheetInfo(string supOrderInfo, string columns, string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        /// 从零售批发中删除零售批发单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public virtual W83ResultInfo DeleteCustWholeSaleSheetInfo(string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        ///从零售批发中新增零售批发单信息
        /// </summary>
        /// <param name="sheetInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertCustWholeSaleSheetInfo(string sheetInfo)
        {
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83WholeSaleSheet sheet;
                // The wholesale sheet must parse to a non-null object.
                if (!JsonTools.JavaJsonToObject<W83WholeSaleSheet>(sheetInfo, out sheet) || sheet == null)
                {
                    return false.GetResultInfoStr("单据Json转换成单据对象失败，请确认Json结构是否正确。");
                }
                // Sheets without detail lines are refused.
                if (sheet.Details == null || sheet.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // The sheet is inserted with the fixed type code "SO".
                return DataHelper.InsertCustWholeSaleSheetInfo(sheet, "SO");
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从零售批发中新增零售批发单信息
        /// </summary>
        /// <param name="sheetInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertCustWholeSaleOrder(string sheetInfo){
            try
            {
                if (!ServiceRightsState.BaseSaleInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83WholeSaleOrder order;
                // This endpoint parses a W83WholeSaleOrder, not a W83WholeSaleSheet, although its
                // input has the same name.
                if (!JsonTools.JavaJsonToObject<W83WholeSaleOrder>(sheetInfo, out order) || order == null)
                {
                    return false.GetResultInfoStr("单据Json转换成单据对象失败，请确认Json结构是否正确。");
                }
                if (order.Details == null || order.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                // The order is inserted with the fixed type code "SS".
                return DataHelper.InsertCustWholeSaleOrder(order, "SS");
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        #endregion

        #region 大客户销售
        /// <summary>
        /// 从大客户销售单中获取大客户销售单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public W83ResultByteInfo GetBigBuySheetInfo(bool isCompress, string whereStr)
        {
            // The large-customer sheet endpoints are not virtual and are gated by
            // BigSaleSheetInterface.
            try
            {
                if (!ServiceRightsState.BigSaleSheetInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // Bytes are returned in the form requested by isCompress.
                return DataHelper.GetBigBuySheetInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从大客户销售单中获取大客户销售单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public W83ResultInfo GetBigBuySheetInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.BigSaleSheetInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the text conversion below is meaningful.
                W83ResultByteInfo resultByte = DataHelper.GetBigBuySheetInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从大客户销售单中修改大客户销售单信息
        /// </summary>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public W83ResultInfo UpdateBigBuySheetInfo(string sheetInfo, string columns, string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        /// 从大客户销售单中删除大客户销售单信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回删除结果</returns>
        public W83ResultInfo DeleteBigBuySheetInfo(string whereStr)
        {
            return false.GetResultInfoStr("此功能未开放");
        }

        /// <summary>
        /// 往大客户销售单中新增大客户销售单信息
        /// </summary>
        /// <param name="sheetInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public W83ResultInfo InsertBigBuySheetInfo(string sheetInfo)
        {
            try
            {
                if (!ServiceRightsState.BigSaleSheetInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83BigBuySheet sheet;
                // The sheet JSON must parse to a non-null W83BigBuySheet.
                if (!JsonTools.JavaJsonToObject<W83BigBuySheet>(sheetInfo, out sheet) || sheet == null)
                {
                    return false.GetResultInfoStr("单据Json转换成单据对象失败，请确认传入的单据Json是否正确。");
                }
                // A sheet with no detail lines is refused.
                if (sheet.Details == null || sheet.Details.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据明细，请检查数据是否正确！.");
                }
                return DataHelper.InsertBigBuySheetInfo(sheet);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 往大客户销售单中新增大客户销售单的收款信息
        /// </summary>
        /// <param name="sheetInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public W83ResultInfo InsertBigBuySheetPayRecordsInfo(string sheetInfo)
        {
            try
            {
                if (!ServiceRightsState.BigSaleSheetInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                W83BigBuySheet sheet;
                // The same sheet type is parsed as for InsertBigBuySheetInfo.
                if (!JsonTools.JavaJsonToObject<W83BigBuySheet>(sheetInfo, out sheet) || sheet == null)
                {
                    return false.GetResultInfoStr("单据Json转换成单据对象失败，请确认传入的单据Json是否正确。");
                }
                // Here payment records, not detail lines, are required. A sheet with details but
                // no PayRecords is refused.
                if (sheet.PayRecords == null || sheet.PayRecords.Count == 0)
                {
                    return false.GetResultInfoStr("没有获取到单据付款明细，请检查数据是否正确！.");
                }
                return DataHelper.InsertBigBuySheetPayRecordsInfo(sheet);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        #endregion

        #region VIP会员
        /// <summary>
        /// 获取会员销售记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSaleFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Either VipInterface or SaveCardInterface is enough; the call is refused only
                // when both are off.
                if (!ServiceRightsState.VipInterface && !ServiceRightsState.SaveCardInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // Sale flow rows are returned as bytes, compressed on request.
                return DataHelper.GetSaleFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员销售记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSaleFlow1(string whereStr)
        {
            try
            {
                // Same either-flag rule as GetSaleFlow.
                if (!ServiceRightsState.VipInterface && !ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off before the bytes are decoded.
                W83ResultByteInfo resultByte = DataHelper.GetSaleFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetPayFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Either VipInterface or SaveCardInterface allows this query.
                if (!ServiceRightsState.VipInterface && !ServiceRightsState.SaveCardInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // This is the same DataHelper.GetPayFlow that the member and stored-value card pay
                // flow endpoints use.
                return DataHelper.GetPayFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetPayFlow1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.VipInterface && !ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for UTF-8 decoding.
                W83ResultByteInfo resultByte = DataHelper.GetPayFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从主菜单--VIP会员获取会员卡类型
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual Stream GetVipTypeInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // This endpoint returns a raw stream, so a refusal is built as JSON with isSuccess
                // false and a message. When isCompress is true that JSON is compressed in the same
                // way as real data, and a client can decode every reply the same way.
                if (!ServiceRightsState.VipInterface)
                {
                    if (!isCompress)
                        return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })));
                    else
                        return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })), CompressionMode.Compress));
                }
                // DataHelper returns the bytes already in the requested form; they are only
                // wrapped in a stream.
                return new MemoryStream(DataHelper.GetVipTypeInfo(isCompress, where));
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                // Unlike the W83Result endpoints, this catch sends ex.Message back to the caller,
                // compressed or plain to match the request.
                if (!isCompress)
                    return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })));
                else
                    return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })), CompressionMode.Compress));
            }
        }

        /// <summary>
        /// 从VIP模块中修改会员信息
        /// </summary>
        /// <param name="vipCardInfo">修改之后的值</param>
        /// <param name="columns">要修改的列名</param>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回修改结果</returns>
        public virtual W83ResultInfo UpdateVipCardInfo(W83VipCardInfo vipCardInfo, string columns, string whereStr)
        {
            try
            {
                // Member updates are gated by BasicWrite here, not by VipInterface.
                if (!ServiceRightsState.BasicWrite)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                // The member arrives as a typed object while the conditions still come as JSON
                // text, and the conditions must not be empty.
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres) || wheres == null || wheres.Count == 0)
                    return false.GetResultInfoStr("为防止误操作，修改操作必须提供限制条件，请确认修改条件是否传入或者json格式是否有误。");
                // vipCardInfo is not null-checked here before it goes to DataHelper.
                return DataHelper.UpdateVipCardInfo(vipCardInfo, columns, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 往VIP模块中新增会员信息
        /// </summary>
        /// <param name="vipCardInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertVipCardInfo(W83VipCardInfo vipCardInfo)
        {
            try
            {
                // The header allowing any origin is added before the rights check, so a browser
                // page on another site can read every reply, refusals included.
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // The typed member object goes straight to DataHelper without any checks here.
                return DataHelper.InsertVipCardInfo(vipCardInfo);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }


        /// <summary>
        /// 往VIP模块中新增会员信息
        /// </summary>
        /// <param name="vipCardInfo">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertVipCardInfoTest(W83VipCardInfo vipCardInfo)
        {
            try
            {
                // Same body as InsertVipCardInfo: the header, the VipInterface check, then the
                // same DataHelper insert.
                WebOperationContext.Current.OutgoingResponse.Headers.Add("Access-Control-Allow-Origin", "*");
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                return DataHelper.InsertVipCardInfo(vipCardInfo);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }


        /// <summary>
        /// 从VIP模块中获取会员信息
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual Stream GetVipCardInfo(bool isCompress, List<Conditions> where)
        {
            try
            {
                // A refusal is JSON with isSuccess false, compressed when isCompress is true, so
                // it has the same shape as normal replies.
                if (!ServiceRightsState.VipInterface)
                {
                    if (!isCompress)
                        return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })));
                    else
                        return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })), CompressionMode.Compress));
                }
                // The where list arrives already typed and is passed on unchanged, null included.
                return new MemoryStream(DataHelper.GetVipCardInfo(isCompress, where));
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                // The exception message is returned to the caller in the requested encoding.
                if (!isCompress)
                    return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })));
                else
                    return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })), CompressionMode.Compress));
            }
        }

        /// <summary>
        /// 往会员积分调整模块中新增会员积分信息
        /// </summary>
        /// <param name="integralFlow">添加的对象</param>
        /// <returns>返回添加结果</returns>
        public virtual W83ResultInfo InsertVipCardAdjustIntergralFlow(W83VipCardAdjustIntergralFlow integralFlow)
        {
            try
            {
                // Points adjustments are gated by VipInterface.
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // The typed adjustment is inserted without further checks here.
                return DataHelper.InsertVipCardAdjustIntergralFlow(integralFlow);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从会员积分调整模块中获取会员信息
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual Stream GetVipCardAdjustIntergralFlow(bool isCompress, List<Conditions> where)
        {
            try
            {
                // The refusal reply matches the compressed or plain form of the data replies.
                if (!ServiceRightsState.VipInterface)
                {
                    if (!isCompress)
                        return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })));
                    else
                        return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = "没有权限使用此功能" })), CompressionMode.Compress));
                }
                // The DataHelper bytes are wrapped into the returned stream unchanged.
                return new MemoryStream(DataHelper.GetVipCardAdjustIntergralFlow(isCompress, where));
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                if (!isCompress)
                    return new MemoryStream(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })));
                else
                    return new MemoryStream(JsonTools.Compression(Encoding.UTF8.GetBytes(JsonTools.JavaObjectToJson(new { isSuccess = false, message = ex.Message })), CompressionMode.Compress));
            }
        }

        /// <summary>
        /// 获取会员付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetVipCardPayFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Member pay flow needs only VipInterface.
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据格式错误");
                }
                // At least one condition on VipNo is required. A list holding
                // {"AttributeName":"VipNo","Value":"8001"} passes, while a list with only BranchNo
                // conditions is refused. Checking null first keeps Where from running on a null
                // list.
                if (wheres == null || wheres.Where(a => a.AttributeName == "VipNo").Count() == 0)
                {
                    return false.GetResultByteInfoStr("请传入要获取会员销售记录的卡号");
                }
                // The query is the shared GetPayFlow; the VipNo condition narrows it to one
                // member.
                return DataHelper.GetPayFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetVipCardPayFlow1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据格式错误");
                }
                // Same VipNo requirement as GetVipCardPayFlow.
                if (wheres == null || wheres.Where(a => a.AttributeName == "VipNo").Count() == 0)
                {
                    return false.GetResultInfoStr("请传入要获取会员销售记录的卡号");
                }
                // Compression is forced off so the pay flow text can be decoded.
                W83ResultByteInfo resultByte = DataHelper.GetPayFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员兑换商品明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetVipEncashItemFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Redemption history needs VipInterface.
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据格式错误");
                }
                // The conditions are passed on as parsed, with no required attribute.
                return DataHelper.GetVipEncashItemFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取会员兑换商品明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetVipEncashItemFlow1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据格式错误");
                }
                // Compression is forced off for UTF-8 decoding.
                W83ResultByteInfo resultByte = DataHelper.GetVipEncashItemFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        #endregion

        #region 储值卡

        /// <summary>
        /// 获取储值卡信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSaveCardInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Stored-value card reads need SaveCardInterface.
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // Card rows are returned compressed or plain as requested.
                return DataHelper.GetSaveCardInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取储值卡信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSaveCardInfo1(string whereStr)
        {
            try
            {
                if (DateTime.Now<DateTime.Parse("2021-07-15"))
                {
                    LogUtility.WriteErrorLog("获取储值卡，请求参数" + whereStr);
                }
                // The rights check still applies to the text variant.
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                
                if (DateTime.Now < DateTime.Parse("2021-07-15"))
                {
                    LogUtility.WriteErrorLog("开始获取" + whereStr);
                    if (wheres != null)
                    {
                        foreach (var where in wheres)
                        {
                            LogUtility.WriteErrorLog("解析参数" + where.AttributeName +"值"+ where.Value);

                        }
                    }
                }
                // Compression is forced off so the Result can be decoded as UTF-8.
                W83ResultByteInfo resultByte = DataHelper.GetSaveCardInfo(false, wheres);
                if (DateTime.Now < DateTime.Parse("2021-07-15"))
                {
                    LogUtility.WriteErrorLog("获取完成" + resultByte.Message);
                }
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取储值卡退款明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSaveCardAdjustAmountFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Adjustment history for stored-value cards is gated by VipInterface, not by
                // SaveCardInterface.
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The bytes from DataHelper are passed through in the requested form.
                return DataHelper.GetSaveCardAdjustAmountFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取储值卡退款明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSaveCardAdjustAmountFlow1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.VipInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for decoding.
                W83ResultByteInfo resultByte = DataHelper.GetSaveCardAdjustAmountFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取储值卡付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultByteInfo GetSaveCardPayFlow(bool isCompress, string whereStr)
        {
            try
            {
                // Stored-value card pay flow needs SaveCardInterface.
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据格式错误");
                }
                // At least one condition on CardNo is required. A list holding only a VipNo
                // condition is refused here even though it would pass GetVipCardPayFlow.
                if (wheres == null || wheres.Where(a => a.AttributeName == "CardNo").Count() == 0)
                {
                    return false.GetResultByteInfoStr("请传入要获取储值卡销售记录的卡号");
                }
                // This is the same GetPayFlow as the member variant, narrowed by the CardNo
                // condition.
                return DataHelper.GetPayFlow(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 获取储值卡付款记录明细
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        public virtual W83ResultInfo GetSaveCardPayFlow1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据格式错误");
                }
                // Same CardNo requirement as GetSaveCardPayFlow.
                if (wheres == null || wheres.Where(a => a.AttributeName == "CardNo").Count() == 0)
                {
                    return false.GetResultInfoStr("请传入要获取储值卡销售记录的卡号");
                }
                // Compression is forced off so the text can be decoded.
                W83ResultByteInfo resultByte = DataHelper.GetPayFlow(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 储值卡赠值
        /// </summary>
        /// <param name="operID">操作员编号</param>
        /// <param name="cardID">储值卡卡号</param>
        /// <returns></returns>
        public virtual W83ResultInfo SaveCardCharge(string operID, string cardID, decimal addAmount, decimal realAmount, decimal ResidualAmount, string branchNo)
        {
            try
            {
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // retMsg starts empty and SaveCardHelper fills it through ref. The helper's bool
                // result is turned into a result object by GetResultInfoStr with retMsg as the
                // message, so the helper's own reason reaches the caller and not the generic text.
                string retMsg = "";
                return SaveCardHelper.SaveCardCharge(operID, cardID, addAmount, realAmount, ResidualAmount, branchNo, ref retMsg).GetResultInfoStr(retMsg);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 储值卡移动支付
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="cardId"></param>
        /// <param name="payDate"></param>
        /// <param name="voucherNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="payAmt"></param>
        /// <param name="residualAmount"></param>
        /// <returns></returns>
        public virtual W83ResultInfo SaveCardPay(string accountId, string cardId, string payDate, string voucherNo, string branchNo, decimal payAmt, decimal residualAmount, string pwd)
        {
            try
            {
                if (!ServiceRightsState.SaveCardInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                // retMsg is filled by SaveCardHelper.SaveCardPay.
                string retMsg = "";
                // All arguments, the password and the unparsed payDate string included, are passed
                // to SaveCardHelper in order, and the bool result is wrapped with retMsg in the
                // same way as in SaveCardCharge.
                return SaveCardHelper.SaveCardPay(accountId, cardId, payDate, voucherNo, branchNo, payAmt, residualAmount, pwd, ref retMsg).GetResultInfoStr(retMsg);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        #endregion

        #region 流水账统计相关
        /// <summary>
        /// 从流水账统计信息中获取商品进销存汇总信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportStockItemStockSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                // Every report endpoint in this region is gated by OtherInterface.
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The summary rows are returned compressed or plain as requested.
                return DataHelper.GetStockItemStockSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取商品进销存汇总信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultInfo GetReportStockItemStockSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the report can be decoded as UTF-8.
                W83ResultByteInfo resultByte = DataHelper.GetStockItemStockSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取类别统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportItemClassProfitsDayInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The class profit report is produced by DataHelper from the parsed conditions.
                return DataHelper.GetItemClassProfitsDayInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取类别统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultInfo GetReportItemClassProfitsDayInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for the text variant.
                W83ResultByteInfo resultByte = DataHelper.GetItemClassProfitsDayInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取商品统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportItemProfitsDayInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The item profit report bytes are passed through unchanged.
                return DataHelper.GetItemProfitsDayInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取商品统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultInfo GetReportItemProfitsDayInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off before decoding.
                W83ResultByteInfo resultByte = DataHelper.GetItemProfitsDayInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取供应商进销汇总信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportSupInOutSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The supplier summary is returned in the form requested by isCompress.
                return DataHelper.GetSupInOutSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取供应商进销汇总信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultInfo GetReportSupInOutSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the Result string is readable text.
                W83ResultByteInfo resultByte = DataHelper.GetSupInOutSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }
        /// <summary>
        /// 从流水账统计信息中获取日常销售商品统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportCustItemSaleSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The customer item sales summary is passed through as bytes.
                return DataHelper.GetCustItemSaleSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取日常销售商品统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ItemNo,ClassNo")]
        public virtual W83ResultInfo GetReportCustItemSaleSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for UTF-8 decoding.
                W83ResultByteInfo resultByte = DataHelper.GetCustItemSaleSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS商品统计
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,ItemNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportPosItemSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The POS item summary is returned compressed or plain.
                return DataHelper.GetPosItemSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS商品统计
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,ItemNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo")]
        public virtual W83ResultInfo GetReportPosItemSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off so the bytes decode as text.
                W83ResultByteInfo resultByte = DataHelper.GetPosItemSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS类别统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo")]
        public virtual W83ResultByteInfo GetReportPosClassSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The POS class summary is returned in the requested form.
                return DataHelper.GetPosClassSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS类别统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "SupNo,BranchNo,StartDate,EndDate,CounterNo,DepartNo,ClassNo")]
        public virtual W83ResultInfo GetReportPosClassSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off for the text variant.
                W83ResultByteInfo resultByte = DataHelper.GetPosClassSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS收银员统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "BranchNo,StartDate,EndDate")]
        public virtual W83ResultByteInfo GetReportPosCashierSummaryInfo(bool isCompress, string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultByteInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultByteInfoStr("传入的条件数据解析失败");
                }
                // The cashier summary is returned compressed or plain.
                return DataHelper.GetPosCashierSummaryInfo(isCompress, wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultByteInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS收银员统计信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>
        [AutoParameter(Parameters = "BranchNo,StartDate,EndDate")]
        public virtual W83ResultInfo GetReportPosCashierSummaryInfo1(string whereStr)
        {
            try
            {
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // Compression is forced off before decoding.
                W83ResultByteInfo resultByte = DataHelper.GetPosCashierSummaryInfo(false, wheres);
                if (resultByte.Result != null)
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message, Result = Encoding.UTF8.GetString(resultByte.Result) };
                else
                    return new W83ResultInfo { State = resultByte.State, Message = resultByte.Message };
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        /// <summary>
        /// 从流水账统计信息中获取POS商品销售明细信息
        /// </summary>
        /// <param name="whereStr">查询条件</param>
        /// <returns>返回查询结果</returns>

        [AutoParameter(Parameters = "StartDate,EndDate")]
        public virtual W83ResultInfo GetPosItemDetailInfo(string whereStr)
        {
            try
            {
                // This detail report has no compressed twin and returns a text result directly.
                if (!ServiceRightsState.OtherInterface)
                    return false.GetResultInfoStr("没有权限使用此功能");
                List<Conditions> wheres;
                if (!JsonTools.JavaJsonToObject<List<Conditions>>(whereStr, out wheres))
                {
                    return false.GetResultInfoStr("传入的条件数据解析失败");
                }
                // DataHelper returns the W83ResultInfo itself, so no byte decoding happens here.
                return DataHelper.GetPosItemDetailInfo(wheres);
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog("未知异常，详细错误信息：" + ex.Message);
                return false.GetResultInfoStr("发生未知错误，详细错误信息请查看API接口日志！");
            }
        }

        #endregion
        /// <summary>
        /// 获取接口参数示例
        /// </summary>
        /// <returns></returns>
        public string GetFunctionConditionsSample(string funcName)
        {
            try
            {
                var info = this.GetType().GetMethod(funcName);
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

    }
}
