/*
 * Outcome states stored in a byte; Unknown, at zero, is the default.
 */
namespace Ixdenex.Open.Abstract
{
    public enum OpenState : byte
    {
        Unknown = 0,
        Success = 2,
        Pending = 4,
        Fail = 10,
    }
}
