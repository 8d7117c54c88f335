namespace Globals.Enum
{
    /// <summary>
    /// Error keys of a failed request.
    /// </summary>
    public enum ResultCode
    {
        ER_Param,
        ER_OperationFail
    }
}
