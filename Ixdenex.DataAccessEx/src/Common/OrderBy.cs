/*
 * Sort direction whose member names are emitted directly as SQL keywords by Order.ToString.
 */
using System;

namespace Ixdenex.DataAccessEx.Common
{
    [Serializable]
    public enum OrderBy
    {
        Asc,
        Desc
    }
}
