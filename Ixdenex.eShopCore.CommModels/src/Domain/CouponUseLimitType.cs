/*
 * Five coupon-use limit kinds, numbered explicitly from zero to four.
 */
namespace Ixdenex.eShopCore.CommModels.Domain
{
    public enum CouponUseLimitType
    {
        OrderLimitOne = 0,
        AmountMultiple = 1,
        DayLimitOne = 2,
        WeekLimitOne = 3,
        MonthlimitOne = 4
    }
}
