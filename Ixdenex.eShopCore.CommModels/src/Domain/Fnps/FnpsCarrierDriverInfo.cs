namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Coordinates and the id are strings here, unlike the long id in the status callback.
    /// </summary>
    public class FnpsCarrierDriverInfo
    {
        /// <summary>
        /// 骑手ID
        /// </summary>
        public string carrier_driver_id { get; set; }
        /// <summary>
        /// 骑手姓名
        /// </summary>
        public string carrier_driver_name { get; set; }
        /// <summary>
        /// 骑手实时位置：纬度
        /// </summary>
        public string carrier_driver_latitude { get; set; }
        /// <summary>
        /// 骑手电话（隐私加密）
        /// </summary>
        public string carrier_driver_phone { get; set; }
        /// <summary>
        /// 骑手实时位置：经度
        /// </summary>
        public string carrier_driver_longitude { get; set; }
    }
}
