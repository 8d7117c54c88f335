using System;

namespace CylaNex.Model
{
    /// <summary>
    /// 商品条码信息
    /// </summary>
    [Serializable]
    [DefaultCustom("ba_multi_item", "ba_multi_item", null, true, true, true, true)]
    public class W83ItemMultiBarcodeInfo
    {
        /// <summary>
        /// ItemNo char(18) not null primary key
        /// 商品编号(char(18)，主键)不允许修改
        /// </summary>
        [ObjectDoc("ItemNo", "string", "商品编号(char(13)，主键)不允许修改", "Black", 18, "", typeof(string))]
        [DefaultCustom("item_no", "item_no", "", true, true, true, true, true, 1)]
        public string ItemNo { get; set; }

        /// <summary>
        /// plu_no varchar(25) not null
        /// 商品条码(varchar类型25位，not null) 
        /// </summary>
        [ObjectDoc("Barcode", "string", "商品条码(varchar类型25位，not null) ", "Black", 25, "", typeof(string))]
        [DefaultCustom("plu_no", "plu_no", "", true, true, true, true, true, 2)]
        public string Barcode { get; set; }
        /// <summary>
        /// remark varchar(50) not null
        /// 备注(varchar(50)，not null)
        /// </summary>
        [ObjectDoc("Remark", "string", "备注(varchar(50)，not null)", "Black", 18, "", typeof(string))]
        [DefaultCustom("remark", "remark", "", true, true, true, true, true, 3)]
        public string Remark { get; set; }
    }
}
