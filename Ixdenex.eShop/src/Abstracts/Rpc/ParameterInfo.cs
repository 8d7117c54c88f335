/*
 * Describes a database command parameter apart from any provider, and converts between that
 * description and an IDbDataParameter. Create copies an existing parameter's settings, with an
 * optional rename. CreateDbParameter builds a new parameter on a given command from those
 * settings. For directions other than Input, the built parameter is kept, so GetValue reads that
 * parameter's current value instead of the stored Value.
 */
using System.Data;
using System.Runtime.CompilerServices;

namespace Ixdenex.eShop.Abstracts.Rpc
{
    public class ParameterInfo
    {
        private string m_Name;
        private object m_Value;
        private ParameterDirection m_ParameterDirection;
        /// <summary>
        /// A null DbType, Size, Precision or Scale means CreateDbParameter leaves the provider's
        /// default for that setting untouched.
        /// </summary>
        private DbType? m_DbType;
        private int? m_Size;
        private byte? m_Precision;
        private byte? m_Scale;
        /// <summary>
        /// When non-null, this takes precedence over m_Value in GetValue; CreateDbParameter sets it
        /// only for non-Input directions.
        /// </summary>
        private IDbDataParameter m_Param;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterInfo()
        {
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Name = value; }
        }

        public object Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Value = value; }
        }

        public ParameterDirection ParameterDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ParameterDirection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ParameterDirection = value; }
        }

        public DbType? DbType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DbType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_DbType = value; }
        }

        public int? Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Size; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Size = value; }
        }

        public byte? Precision
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Precision; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Precision = value; }
        }

        public byte? Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Scale; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Scale = value; }
        }

        public IDbDataParameter Parameter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Param; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Param = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetValue()
        {
            // Once a live parameter is attached, its value (for example one the provider filled
            // in) is returned instead of the value originally assigned.
            if (this.Parameter != null)
                return this.Parameter.Value;
            return this.Value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParameterInfo Create(IDbDataParameter src, string newName = null)
        {
            var pi = new ParameterInfo();
            // Every nullable setting receives a non-null value here, so a copy later applies all
            // of them when building a new parameter; the source parameter itself is not kept.
            pi.Value = src.Value;
            pi.Name = src.ParameterName;
            pi.ParameterDirection = src.Direction;
            pi.DbType = src.DbType;
            pi.Size = src.Size;
            pi.Precision = src.Precision;
            pi.Scale = src.Scale;

            // The rename is applied after copying, so it overrides the source's ParameterName.
            if (newName != null)
                pi.Name = newName;

            return pi;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDbDataParameter CreateDbParameter(IDbCommand cmd)
        {
            var param = (IDbDataParameter)cmd.CreateParameter();
            param.ParameterName = this.Name;
            param.Value = this.Value;
            param.Direction = this.ParameterDirection;

            // Each optional setting is written only when present, keeping provider defaults
            // otherwise.
            var t = this.DbType;
            if (t != null)
                param.DbType = t.Value;

            var s = this.Size;
            if (s != null)
                param.Size = s.Value;

            var c = this.Scale;
            if (c != null)
                param.Scale = c.Value;

            var p = this.Precision;
            if (p != null)
                param.Precision = p.Value;

            // Input parameters are not remembered, so GetValue keeps returning Value for them.
            if (this.ParameterDirection == ParameterDirection.Input)
                return param;

            // Each call for an Output, InputOutput or ReturnValue direction replaces the
            // previously stored parameter, so GetValue reflects the most recently built one.
            this.Parameter = param;

            return param;
        }
    }
}
