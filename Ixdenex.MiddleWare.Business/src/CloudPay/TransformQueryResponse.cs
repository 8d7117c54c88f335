/*
 * Value type pairing a transform status with an extra SQL string.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public struct TransformQueryResponse
    {
        public TransformTransStatus Status { get; set; }

        public string ExtraSql { get; set; }
    }
}
