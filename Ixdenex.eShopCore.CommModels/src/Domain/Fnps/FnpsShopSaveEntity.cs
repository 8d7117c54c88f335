/*
 * Three shop models. FnpsShopSaveEntity gathers a shop's names, address, coordinates, settlement,
 * owner identity and category, together with a hash string for each licence or ID picture.
 * EscDeliveryPlatShopPicHash keeps five of those picture hashes per tenant and shop, along with
 * the modifier and the modify time. FnpsFile describes an uploaded file by url, path and tempId.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsShopSaveEntity
    {
        public long? chain_store_id { get; set; }
        public string branch_shop_name { get; set; }
        public string owner_id_pic_front_hash { get; set; }
        public string contact_phone { get; set; }
        public string business_licence_pic_hash { get; set; }
        public double? latitude { get; set; }
        public string coordinate { get; set; }
        public long? settlement_account_id { get; set; }
        public string out_shop_code { get; set; }
        public string handheld_licence_pic_hash { get; set; }
        /// <summary>
        /// category_id is a string here but a long? in FnpsShopInfoResponse and
        /// FnpsShopUpdateRequest, so mapping between them needs parsing.
        /// </summary>
        public string category_id { get; set; }
        public string medical_equipment_license_pic_hash { get; set; }
        public string credit_code { get; set; }
        public string settlement_model { get; set; }
        public string owner_id_num { get; set; }
        public string food_license_pic_hash { get; set; }
        public string head_shop_name { get; set; }
        public double? longitude { get; set; }
        public string second_medical_equipment_license_pic_hash { get; set; }
        public string owner_name { get; set; }
        public string address { get; set; }
        public string tabacoo_license_pic_hash { get; set; }
        public string medical_institution_license_pic_hash { get; set; }
        public string chainstore_type { get; set; }
        public string owner_id_pic_back_hash { get; set; }
        /// <summary>
        /// Non-nullable, unlike position_source in the other shop models, so an unset value is sent
        /// as 0.
        /// </summary>
        public int position_source { get; set; }
        public string medicine_license_pic_hash { get; set; }
        public List<FnpsFile> fnps_file { get; set; }
    }
    
    /// <summary>
    /// Uses PascalCase names, and its hash fields match the business licence, both ID picture
    /// sides, food licence and handheld licence hashes of FnpsShopSaveEntity.
    /// </summary>
    public class EscDeliveryPlatShopPicHash
    {
        public string TenantId { get; set; }
        public string ShopNo { get; set; }
        public string BusinessLicencePicHash { get; set; }
        public string OwnerIdPicFrontHash { get; set; }
        public string OwnerIdPicBackHash { get; set; }
        public string FoodLicensePicHash { get; set; }
        public string HandheldLicencePicHash { get; set; }
        public string ModifierId { get; set; }
        public DateTime ModifyTime { get; set; }
    }
    
    public class FnpsFile
    {
        public string url { get; set; }
        public string path { get; set; }
        public string tempId { get; set; }
    }
}
