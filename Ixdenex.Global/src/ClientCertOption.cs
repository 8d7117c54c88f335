/*
 * Holds a client certificate's file path and password as two plain get/set properties, with no
 * validation and no loading of the certificate itself.
 */
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;

namespace Ixdenex.Global
{
    public class ClientCertOption
    {
        private string certPath;
        private string password;

        public string CertPath
        {
            get => certPath;
            set => certPath = value;
        }

        public string Password
        {
            get => password;
            set => password = value;
        }
    }
}
