namespace Ixdenex.MiddleWare.UI.PayService {
    using System;
    using IxdenexPayResult = Ixdenex.MiddleWare.Service.TigerPayResult;
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PayService.PayService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface PayService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/Test", ReplyAction="http://tempuri.org/PayService/TestResponse")]
        string Test(string c);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/Pay", ReplyAction="http://tempuri.org/PayService/PayResponse")]
        IxdenexPayResult Pay(string type, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string user_barcode, string open_id, int fq_pay, string pay_time, string paramater);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/NativePay", ReplyAction="http://tempuri.org/PayService/NativePayResponse")]
        IxdenexPayResult NativePay(string type, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string open_id, int fq_pay, string pay_time, string paramater);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/Query", ReplyAction="http://tempuri.org/PayService/QueryResponse")]
        IxdenexPayResult Query(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string user_barcode, string pay_time, string paramater);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/Refund", ReplyAction="http://tempuri.org/PayService/RefundResponse")]
        IxdenexPayResult Refund(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, decimal amount, decimal refund_amount, string pay_time, string paramater);
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/PayService/RefundQuery", ReplyAction="http://tempuri.org/PayService/RefundQueryResponse")]
        IxdenexPayResult RefundQuery(string type, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, string refund_trade_no, string pay_time, string paramater);
    }
}
