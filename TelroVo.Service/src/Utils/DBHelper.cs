/*
 * Declares an internal class DBHelper with only an empty constructor.
 */
namespace TelroVo.Service.Utils
{
    class DBHelper
    {
        public DBHelper()
        { 
        
        }
    }
}
