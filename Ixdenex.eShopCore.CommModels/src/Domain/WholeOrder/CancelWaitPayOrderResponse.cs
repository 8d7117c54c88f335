/*
 * Data for a customer's unpaid and unshipped wholesale orders. CustomerWaitPayOrder pairs the
 * customer's balance, usable balance, deposit and credit figures with two order lists. The caller
 * marks unpaid orders for cancellation or payment through Select.
 */
using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.WholeOrder 
{
    public class CustomerWaitPayOrder 
    {
        public string CustomerName { get; set; }

        public decimal Balance { get; set; }
        public decimal CanBalance { get; set; }
        public decimal DepositBalance { get; set; }
        public decimal CreditAmount { get; set; }

        public List<WaitPayWholeOrder> WaitPayWholeOrders { get; set; }

        public List<UnshippedWholeOrder> UnshippedWholeOrders { get; set; }
    }

    public class WaitPayWholeOrder 
    {
        public string OrderNo { get; set; }
        public DateTime WorkDate { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Starts false; only entries set to true are treated as chosen.
        /// </summary>
        public bool Select { get; set; } = false;
    }

    public class UnshippedWholeOrder 
    {
        public string OrderNo { get; set; }
        public DateTime WorkDate { get; set; }
        /// <summary>
        /// Unshipped orders carry a front fee cost instead of an amount.
        /// </summary>
        public decimal FrontFeeCost { get; set; }
    }
}
