namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// The check that CheckRegister's watch thread starts every ten minutes (CheckUsersNum), run
    /// asynchronously through BeginInvoke. Missing from the first commit, written from that caller.
    /// </summary>
    public delegate void CheckUsers();
}
