/*
 * Declares a formatter that appends one property's value into a string buffer.
 */
using System.Text;

namespace Ixdenex.eShopCore.Abstracts.DbBatchTools
{
    public interface IMysqlPropertyFormatter
    {
        void Write(SyncEntityProperty p, StringBuilder sb, object v);
    }
}
