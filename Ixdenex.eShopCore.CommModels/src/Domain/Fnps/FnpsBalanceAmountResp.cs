/*
 * Holds an Fnps merchant account status code and its frozen and available balances, each stored as
 * a whole number of cents in a long.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsBalanceAmountResp
    {
        /// <summary>
        ///  表示商家账户状态（0：未开账户；1：账户锁定；2：账户正常）	
        /// </summary>

        public int balance_status { get; set; }
        /// <summary>
        /// 表示商家账户冻结余额（单位为分）
        /// </summary>
        public long frozen_balance_amount_cent { get; set; }
        /// <summary>
        /// 表示商家账户可用余额（单位为分）
        /// </summary>
        public long balance_amount_cent { get; set; }
    }
}
