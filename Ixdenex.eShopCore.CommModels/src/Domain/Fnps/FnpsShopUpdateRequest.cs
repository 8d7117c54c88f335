/*
 * Fnps shop models. FnpsShopUpdateRequest carries the fields for changing a shop.
 * ChainstoreListNewOpenApiDTO is one row of a shop listing. FnpsShopPageResultDto wraps those rows
 * with page number, page size, total page and total count.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// 更新门店
    /// </summary>
    public class FnpsShopUpdateRequest
    {
        public string branch_shop_name { get; set; }
        public string second_medical_equipment_license_pic_hash { get; set; }
        public string address { get; set; }
        public string owner_name { get; set; }
        public string owner_id_pic_front_hash { get; set; }
        public string contact_phone { get; set; }
        public string business_licence_pic_hash { get; set; }
        /// <summary>
        /// Latitude and longitude are strings here, while the listing row and the save entity use
        /// double?, so values copied between them need formatting or parsing.
        /// </summary>
        public string latitude { get; set; }
        public string tabacoo_license_pic_hash { get; set; }
        public string out_shop_code { get; set; }
        public string handheld_licence_pic_hash { get; set; }
        /// <summary>
        /// long? here but a string in FnpsShopSaveEntity; null leaves the field unset.
        /// </summary>
        public long? category_id { get; set; }
        public string medical_institution_license_pic_hash { get; set; }
        public string medical_equipment_license_pic_hash { get; set; }
        public string credit_code { get; set; }
        public string owner_id_pic_back_hash { get; set; }
        public string owner_id_num { get; set; }
        public string food_license_pic_hash { get; set; }
        public long? chain_store_id { get; set; }
        public int? position_source { get; set; }
        public string medicine_license_pic_hash { get; set; }
        public string head_shop_name { get; set; }
        public string longitude { get; set; }
    }

    /// <summary>
    /// Each of its fields also appears in FnpsShopInfoResponse with the same type; it lacks the
    /// owner, contact, settlement, credit and business-time fields.
    /// </summary>
    public class ChainstoreListNewOpenApiDTO
    {
        public int? modify_status { get; set; }
        public string address { get; set; }
        public string status_desc { get; set; }
        public string chainstore_type_desc { get; set; }
        public double? latitude { get; set; }
        public string modify_status_desc { get; set; }
        public long? merchant_id { get; set; }
        public string out_shop_code { get; set; }
        public string position_source_desc { get; set; }
        public string branch_name { get; set;}
        public int? chainstore_type { get; set; }
        public string name { get; set; }
        public long? chain_store_id { get; set; }
        public int? position_source { get; set; }
        public int? status { get; set; }
        public double? longitude { get; set; }
    }

    /// <summary>
    /// Uses camelCase paging names; every counter is nullable and list is null when the payload
    /// omits it.
    /// </summary>
    public class FnpsShopPageResultDto
    {
        public int? pageNo { get; set; }
        public int? totalPage { get; set; }
        public int? pageSize { get; set; }
        public List<ChainstoreListNewOpenApiDTO> list { get; set; }
        public int? totalCount { get; set; }
    }
}
