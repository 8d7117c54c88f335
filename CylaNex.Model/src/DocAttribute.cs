/*
 * Declares documentation attributes that record a member's name, type, description, display colour
 * and font size. FuncDocAttribute adds SOAP and HTTP paths and a comma-separated parameter list
 * for callable functions. ObjectDocAttribute adds a database column type and a runtime Type for
 * classes, fields and properties. Each value lives in a private auto-property behind a public
 * wrapper, and the base wrappers can be set. DatabaseType and the function-only values have no
 * setters, so only constructors fill them. ObjectDocAttribute also adds settable aliases, so the
 * same values can be given as named arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CylaNex.Model
{
    /// <summary>
    /// 文档说明的特性
    /// </summary>
   public class DocAttribute : Attribute
    {
       /// <summary>
       /// 功能、属性、字段的说明特性
       /// </summary>
       /// <param name="name">属性名 </param>
       /// <param name="type">函数的返回类型，属性的类型</param>
       /// <param name="describe">说明简介</param>
       /// <param name="fontColor">生成文档后字体的颜色，如blue等</param>
       /// <param name="fontSize">字体大小</param>
        public DocAttribute(string name,string type, string describe, string fontColor,int fontSize)
        {
            // Stores the arguments as given, without checks; null strings and a size of 0 are
            // kept, which is what the parameterless ObjectDocAttribute constructor passes.
            _FontSize = fontSize;
            _FontColor = fontColor;
            _Type = type;
            _Name = name;
            _Describe = describe;
        }
       /// <summary>
       /// A private auto-property serves as the backing field, and the public Name wrapper below
       /// reads and writes it unchanged. The same pattern repeats for Type, Describe, FontColor and
       /// FontSize.
       /// </summary>
       private string _Name{get;set;}
       public string Name
       {
           get { return _Name; }
           set { _Name = value; }
       }
       private string _Type{get;set;}
       public string Type
       {
           get { return _Type; }
           set { _Type = value; }
       }
       private string _Describe{get;set;}
       public string Describe
       {
           get { return _Describe; }
           set { _Describe = value; }
       }
       private string _FontColor{get;set;}
       public string FontColor
       {
           get { return _FontColor; }
           set { _FontColor = value; }
       }
       private int _FontSize{get;set;}
       public int FontSize
       {
           get { return _FontSize; }
           set { _FontSize = value; }
       }
    }
    /// <summary>
    /// 功能文档说明的特性
    /// </summary>
    public class FuncDocAttribute : DocAttribute
    {
        /// <summary>
        /// 功能说明的特性
        /// </summary>
        /// <param name="funcName">功能名称</param>
        /// <param name="soapFunction">访问的路径(SOAP方式)</param>
        /// <param name="hTTPFunction">访问的路径(HTTP方式)</param>
        /// <param name="resultType">返回数据类型</param>
        /// <param name="parameters">参数名称，用法parameters="code,num,node"</param>
        /// <param name="parametersDescribe">参数描述</param>
        /// <param name="funcDescribe">功能描述</param>
        /// <param name="fontColor">生成文档后的字体颜色</param>
        /// <param name="fontSize">字体大小</param>
        public FuncDocAttribute(string funcName,string soapFunction,string hTTPFunction, string resultType, string parameters, string parametersDescribe, string funcDescribe, string fontColor, int fontSize) :
            base(funcName, resultType, funcDescribe, fontColor, fontSize)
       {
           // funcName, resultType and funcDescribe have already gone to the base as Name, Type and
           // Describe, so only the four function-specific strings are kept here.
           _Parameters = parameters;
           _ParametersDescribe = parametersDescribe;
           _SoapFunction = soapFunction;
           _HTTPFunction = hTTPFunction;
       }
        /// <summary>
        /// SoapFunction and HTTPFunction have no setters, so these paths can only come from the
        /// constructor.
        /// </summary>
        private string _SoapFunction { get; set; }
       /// <summary>
       /// 功能的调用方式(.Net Soap 方式)
       /// </summary>
        public string SoapFunction
        {
            get { return _SoapFunction; }
        }
        private string _HTTPFunction { get; set; }
        /// <summary>
        /// 功能的调用方式(HTTP方式)
        /// </summary>
        public string HTTPFunction
        {
            get { return _HTTPFunction; }
        }
       private string _ParametersDescribe{get;set;}
       /// <summary>
       /// 参数描述,用法如下parametersDescribe="参数1描述,参数2描述,参数3描述"
       /// </summary>
       public string ParametersDescribe
       {
           get { return _ParametersDescribe; }
       }
       private string _Parameters{get;set;}
       /// <summary>
       /// 参数,用法如lparameters="code,num,node"
       /// </summary>
       public List<string> Parameters
       {
           // Splits the stored text on every read and returns a new list each time. For example,
           // "code,num,node" gives three entries, spaces after commas stay part of the names, and
           // "a,,b" keeps an empty middle entry.
           get { return _Parameters.Split(new char[] { ',' }).ToList();
           }
       }
    }
    /// <summary>
    /// 字段，属性的说明特性
    /// </summary>
    public class ObjectDocAttribute : DocAttribute
    {
        /// <summary>
        /// 变量、对象说明特性
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="type">字段或属性的类型</param>
        /// <param name="describe">描述</param>
        /// <param name="fontColor">生成文档后的字体颜色</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="databaseType">在数据库中对应的字段类型，如varchar(50)not null等</param>
        /// <param name="objectType">在系统中对应的类型</param>
        public ObjectDocAttribute(string name, string type, string describe, string fontColor, int fontSize, string databaseType,Type objectType) :
            base(name,type, describe, fontColor, fontSize)
        {
            // databaseType is "" when an overload without it is used, and objectType is null when
            // none is given. The parameterless constructor leaves both null.
            _DatabaseType = databaseType;
            _ObjectType = objectType;
        }
        /// <summary>
        /// Filled only through the constructors, because DatabaseType below has no setter and no
        /// named-argument alias.
        /// </summary>
        private string _DatabaseType {get;set;}
        /// <summary>
        /// 在数据库中对应的字段类型，如varchar(50) not null等
        /// </summary>
        public string DatabaseType
        {
            get { return _DatabaseType; }
        }
        /// <summary>
        /// 命名参数形式：[ObjectDoc(Name = .., Type = .., Comment = .., Color = .., Size = .., ViewModel = .., RealType = ..)]
        /// </summary>
        public ObjectDocAttribute() : base(null, null, null, null, 0) { }
        /// <param name="objectType">在系统中对应的类型（无数据库字段类型）</param>
        public ObjectDocAttribute(string name, string type, string describe, string fontColor, int fontSize, Type objectType) :
            this(name, type, describe, fontColor, fontSize, "", objectType) { }
        /// <param name="databaseType">在数据库中对应的字段类型（无系统类型）</param>
        public ObjectDocAttribute(string name, string type, string describe, string fontColor, int fontSize, string databaseType) :
            this(name, type, describe, fontColor, fontSize, databaseType, null) { }
        /// <summary>
        /// 枚举成员的说明特性
        /// </summary>
        public ObjectDocAttribute(string name, string type, string describe) :
            this(name, type, describe, null, 0, "", null) { }
        /// <summary>描述（同 Describe）</summary>
        public string Comment { get { return Describe; } set { Describe = value; } }
        /// <summary>字体颜色（同 FontColor）</summary>
        public string Color { get { return FontColor; } set { FontColor = value; } }
        /// <summary>字体大小（同 FontSize）</summary>
        public int Size { get { return FontSize; } set { FontSize = value; } }
        /// <summary>对应的视图模型名</summary>
        public string ViewModel { get; set; }
        /// <summary>在系统中对应的类型（同 ObjectType）</summary>
        public Type RealType { get { return _ObjectType; } set { _ObjectType = value; } }
        /// <summary>
        /// One backing value serves both RealType, which can be set as a named argument, and the
        /// read-only ObjectType, so both report the same Type.
        /// </summary>
        private Type _ObjectType { get; set; }
        /// <summary>
        /// 在系统中对应的类型
        /// </summary>
        public Type ObjectType
        {
            get { return _ObjectType; }
        }
    }
   
}
