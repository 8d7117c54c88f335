using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.UUPT
{
    /// <summary>
    /// 订单状态变化通知接口 通用参数
    /// </summary>
    public class UUOrderStatusChangResponse
    {
        /// <summary>
        /// 蓝牛订单编号
        /// </summary>
        public string order_code { get; set; }

        /// <summary>
        /// 送货骑手姓名
        /// </summary>
        public string driver_name { get; set; }

        /// <summary>
        /// 骑手工号
        /// </summary>
        public string driver_jobnum { get; set; }

        /// <summary>
        /// 送货骑手电话
        /// </summary>
        public string driver_mobile { get; set; }

        /// <summary>
        /// 终端状态：  
        /// 4-待接单，  
        /// 6-已接单，  
        /// 7-骑手已到店（该状态后订单不可取消），  
        /// 8-配送中，  
        /// 9-已完成，  
        /// 10-已关闭（后续流程不会进行，关闭文本返回250-用户取消，30-商家取消等信息，具体原因可在uu后台查看），  
        /// 31-骑手前往配送，  
        /// 32-骑手已到达配送点
        /// </summary>
        public OrderThirdState state { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string state_text { get; set; }

        /// <summary>
        /// 调用方订单编号
        /// </summary>
        public string origin_id { get; set; }

        /// <summary>
        /// 骑手头像
        /// </summary>
        public string driver_photo { get; set; }

        /// <summary>
        /// 时间戳 毫秒级
        /// </summary>
        public string timestamp { get; set; }

        /// <summary>
        /// 随机字符串，由字母和数字组合
        /// </summary>
        public string nonce_str { get; set; }

        /// <summary>
        /// 接口签名
        /// </summary>
        public string sign { get; set; }

        /// <summary>
        /// 授权应用ID
        /// </summary>
        public string appid { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string return_msg { get; set; }

        /// <summary>
        /// 接口返回码
        /// </summary>
        public string return_code { get; set; }
    }
}
