/*
 * Base class for services: GetDBChannel returns an opened connection from DbFactory for the caller
 * to dispose, and WriteLog returns true.
 */
using System.Data;

namespace TelroVo.Service.Services
{
    public abstract class BaseService
    {
        public virtual IDbConnection GetDBChannel()
        {
            return DbFactory.CreateOpenConnection();
        }
       
        public virtual bool WriteLog(string title, string tip, string body = null, bool writeWithoutFlag = false)
        { 
            return true;
        }
    }
}
