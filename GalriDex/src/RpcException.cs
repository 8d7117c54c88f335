/*
 * Exception that carries an RpcError code along with the message, so callers can branch on Error
 * instead of on the text; Error is set only by the constructor.
 */
using System;

namespace GalriDex
{
    public class RpcException: Exception
    {
       public RpcException(RpcError error, string msg): base(msg)
        {
            this.Error = error;
        }

       public RpcError Error
       {
           get;
           private set; 
       }
    }
}
