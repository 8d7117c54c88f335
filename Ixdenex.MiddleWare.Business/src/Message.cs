/*
 * Gathers text lines in the order they arrive. An error is stored both among the lines and in a
 * separate error list, so ToString shows it in its place while GetErrorsText shows the errors
 * alone.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Business
{
    /// <summary>
    /// 加载、校验、连接时收集的消息：按顺序记下每一行，错误另记一份（GetErrorsText）；
    /// Body 为注册校验失败的原因。ToString 给出 Body 和全部行，供日志和提示框显示。
    /// </summary>
    [Serializable]
    public class Message
    {
        private readonly List<string> lines = new List<string>();
        private readonly List<string> errors = new List<string>();

        public string Body { get; set; }

        public void Append(string text)
        {
            lines.Add(text);
        }

        /// <summary>
        /// Same as Append; neither this nor AddMessageEnd marks the line in any way.
        /// </summary>
        public void AddMessage(string text)
        {
            Append(text);
        }

        public void AddMessageEnd(string text)
        {
            Append(text);
        }

        public void AppendError(string text)
        {
            lines.Add(text);
            errors.Add(text);
        }

        public string GetErrorsText()
        {
            return string.Join(Environment.NewLine, errors);
        }

        public override string ToString()
        {
            List<string> all = new List<string>();
            // A null or empty Body adds no line, so the text starts with the first collected line
            // instead of a blank one.
            if (!string.IsNullOrEmpty(Body))
                all.Add(Body);
            all.AddRange(lines);
            return string.Join(Environment.NewLine, all);
        }
    }
}
