using Ixdenex.TOBPService.Client.Abstracts;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// 用于设置子品名称的请求对象
    /// </summary>
    public class UpdateAppFoodCodeByNameAndSpecRequest
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        public string app_poi_code { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        ///类目编码
        /// </summary>
        public string category_code { get; set; }
        /// <summary>
        /// 类目名称
        /// </summary>

        public string category_name { get; set; }
        /// <summary>
        /// SKU规格名称
        /// </summary>
        public string spec { get; set; }
        /// <summary>
        /// SPUcode
        /// </summary>
        public string app_spu_code { get; set; }

        /// <summary>
        /// skuID
        /// </summary>
        public string sku_id { get; set; }
    }
}
