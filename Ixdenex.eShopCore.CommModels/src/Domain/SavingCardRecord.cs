/*
 * One stored-value card flow record with snake_case fields: branch, card and flow numbers, flow
 * and type codes, amounts, integral and operation date. The nullable amounts and date may be
 * absent.
 */
using System;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class SavingCardRecord
    {
        public string branch_no { get; set; } = string.Empty;
        public int id { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null instead of reading as zero.
        /// </summary>
        public decimal? intergral { get; set; }

        public string flow_type { get; set; } = string.Empty;
        public DateTime? oper_date { get; set; }
        public decimal? flow_amt { get; set; }
        public decimal? real_amt { get; set; }
        public string on_line { get; set; } = string.Empty;
        public string type_name { get; set; } = string.Empty;
        public string remark { get; set; }
        public string type_id { get; set; } = string.Empty;
        public string flow_no { get; set; } = string.Empty;
        public string card_id { get; set; } = string.Empty;
    }
}
