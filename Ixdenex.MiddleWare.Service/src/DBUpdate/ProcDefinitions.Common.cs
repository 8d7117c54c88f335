namespace Ixdenex.MiddleWare.Service.DBUpdate
{
    public partial class ProcDefinitions
    {
        /// <summary>
        /// The procedures common to every edition, which the constructor adds first. Their scripts
        /// (store-database SQL) are not part of this source and are not written anew, so this
        /// stays a declaration only: the call adds nothing and the edition entries follow.
        /// </summary>
        partial void AddCommonProcedures();
    }
}
