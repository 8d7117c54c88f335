namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// Kinds of coupon-give marks (esc_coupon_give_mark.GiveType); the mark model stores the
    /// number.
    /// </summary>
    static class GiveType
    {
        /// <summary>
        /// A give made by an automatic coupon scheme.
        /// </summary>
        public const int Auto = 2;
    }
}
