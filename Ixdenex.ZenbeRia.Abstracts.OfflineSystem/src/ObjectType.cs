namespace Ixdenex.ZenbeRia.Abstracts.OfflineSystem
{
    /// <summary>
    /// The two-byte tag that Extensions.WriteObject/ReadObject put after TypeCode.Object (the same
    /// values as the eShop abstracts' one, which is internal to Ixdenex.eShop).
    /// </summary>
    internal enum ObjectType:short
    {
        NotSupport=0,
        Guid=1,
        BytesArray=2,
        NullableValueType=3
    }
}
