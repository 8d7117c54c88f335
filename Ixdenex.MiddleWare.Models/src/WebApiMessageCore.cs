/*
 * Data-contract return types for a web API. Each pairs a State success flag with a message, plus
 * either a string RetValue or, for invoices, QR image bytes, a QR image URL and print data.
 */
using System;
using System.Runtime.Serialization;

namespace Ixdenex.MiddleWare.Models
{
    [DataContract]
    public struct W82NewRetMsg
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public string RetValue { get; set; }
    }

    /// <summary>
    /// Fields and properties marked DataMember are both serialized here.
    /// </summary>
    [DataContract]
    public struct W82RetNew2Msg
    {
        [DataMember]
        public bool State;

        [DataMember]
        public string Msg;

        [DataMember]
        public string RetValue { get; set; }

    }

    [DataContract]
    public struct W82RetInvoic
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool State { get; set; }

        [DataMember]
        public Byte[] QrImage { get; set; }

        [DataMember]
        public string QrImageUrl { get; set; }

        [DataMember]
        public Byte[] QrPrintData { get; set; }
    }
}
