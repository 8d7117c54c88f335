/*
 * Defines fixed lowercase string keys for the value-added software types as constants.
 */
namespace Ixdenex.Middleware.CorePlugin {
    /// <summary>
    /// Constants are copied into calling assemblies at compile time, so changing a value requires
    /// rebuilding its callers.
    /// </summary>
    public static class ValueAddedSoftwareType {
        public const string EshopCore="eshopcore";
        public const string WholesaleCore="wholesalecore";
        public const string PurchaseCore="purchasecore";
        public const string ZenbeRia="zenberia";
        public const string FoodCore = "foodcore";
    }
}
