/*
 * Holds a fixed set of comparison operators for SQL conditions, each one wrapping the SQL text it
 * stands for. ToString returns that text.
 */
using System;

namespace Ixdenex.DataAccessEx.Common
{
    [Serializable]
    public class CondOpr
    {
        public static readonly CondOpr Equals;
        public static readonly CondOpr GreaterThan;
        public static readonly CondOpr LessAndEquals;
        public static readonly CondOpr LessThan;
        public static readonly CondOpr Like;
        public static readonly CondOpr LikeLeft;
        public static readonly CondOpr LikeRight;
        /// <summary>
        /// The SQL text of this operator. It is null for None, so ToString returns null for that
        /// instance.
        /// </summary>
        private string m_sqlCondOpr;
        public static readonly CondOpr MoreAndEquals;
        public static readonly CondOpr None;
        public static readonly CondOpr NotEquals;
        public static readonly CondOpr NotIN;

        /// <summary>
        /// The constructor is private, so the instances built in the static constructor are the
        /// only ones that can exist.
        /// </summary>
        private CondOpr(string sqlCondOpr)
        {
            m_sqlCondOpr = sqlCondOpr;
        }

        /// <summary>
        /// 通过条件操作得到对应的Sql条件操作字符串
        /// </summary>
        /// <returns>对应的Sql字符串</returns>
        public override string ToString() => 
            m_sqlCondOpr;

        /// <summary>
        /// Like, LikeLeft and LikeRight all carry "LIKE" but are separate instances. The class
        /// defines no equality of its own, so they can only be told apart by reference.
        /// </summary>
        static CondOpr()
        {
            Equals = new CondOpr("=");
            None = new CondOpr(null);
            GreaterThan = new CondOpr(">");
            MoreAndEquals = new CondOpr(">=");
            LessThan = new CondOpr("<");
            LessAndEquals = new CondOpr("<=");
            NotEquals = new CondOpr("!=");
            Like = new CondOpr("LIKE");
            LikeLeft = new CondOpr("LIKE");
            LikeRight = new CondOpr("LIKE");
            NotIN = new CondOpr("not in");
        }

    }
}
