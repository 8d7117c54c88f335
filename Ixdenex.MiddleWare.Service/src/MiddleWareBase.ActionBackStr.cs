/*
 * Routes a string-returning action by its type code to PayContinue or to a generic invoker, logs
 * each call, and returns an empty string on any exception.
 */
using System;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
namespace Ixdenex.MiddleWare.Service
{
    public partial class MiddleWareBase
    {
        


        public virtual string TigerActionBackStr(string type, string par1, string par2, string par3, string par4, string par5, string par6, string par7, byte[] par8, byte[] par9)
        {
            string _retStr;

            try
            {
                GlobalHelper.Logger.LogInfo(MiddleWareConfigs.FileName, type);

                if (type == MiddleWare.Models.MiddleWareAction.PAY_CONTINUE)
                {
                    // Only par1 to par3 are passed, so the other arguments are ignored for this
                    // action.
                    _retStr = PayContinue(par1, par2, par3);
                }
                else
                {
                    // The invoker's result is cast to string, so a non-string result throws and
                    // ends up as an empty return value.
                    _retStr = (string)InvokeTigerActionBackStr(type, par1, par2, par3, par4, par5, par6, par7, par8, par9);
                }
            }
            catch (Exception _e)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("TigerActionBackStr",
                    "调用TigerActionBackStr错误" + _e.Message);
                _retStr = "";
            }

            return _retStr;
        }

    }
}
