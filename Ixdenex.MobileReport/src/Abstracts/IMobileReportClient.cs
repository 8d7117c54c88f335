/*
 * Client contract for SQL actions exchanged as raw byte arrays, with the response flagged for
 * compression.
 */
using GalriDex.Models;
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.Abstracts
{
    public interface IMobileReportClient
    {
        [Method(CompressResponse =true)]
        byte[] InvokeSqlAction(byte[] request);
    }
}
