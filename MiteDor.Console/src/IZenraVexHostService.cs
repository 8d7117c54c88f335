/*
 * Declares a WCF service contract with two remotely callable operations: Test, which returns a
 * bool, and PostWebRequest, which takes a URL, a body string and a content type and returns a
 * string.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.ServiceModel;

namespace MiteDor.Console
{
    using System.Drawing.Imaging;
    using System.Security.Cryptography;
    using System.Web.Security;
    using System.Xml.Serialization;
    using MiteDor.Console.Models;
    using static System.Net.Mime.MediaTypeNames;


    [ServiceContract]
    [ServiceThrottling(  int.MaxValue, 999999, 999999)]
    public interface IZenraVexHostService
    {

        [OperationContract]
        bool Test();

        [OperationContract]
        string PostWebRequest(string postUrl, string paramData, string contentType);
    }
}
