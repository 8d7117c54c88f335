// Written in place of the missing completed-event types of the old OCS service reference: each
// operation's Completed event hands the End call's reply on as Result (the last of the results).
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Base of every completed-event argument type in this file. Each derived class only fixes T to
    /// one operation's reply type and passes its four constructor arguments through unchanged, so
    /// all of them share the one Result getter here. Error, Cancelled and UserState come from
    /// AsyncCompletedEventArgs; this class adds only the typed Result. Every derived class except
    /// GetFileSizeCompletedEventArgs fixes T to a CSResponseOf… type; that one fixes it to long, so
    /// its Result unboxes a value type and follows the stricter rules noted at the cast. The
    /// derived classes are partial, so they can gain members in other files without touching these
    /// lines.
    /// </summary>
    public class OcsCompletedEventArgs<T> : AsyncCompletedEventArgs {
        /// <summary>
        /// The values the End call returned, held as the same array the caller passed. Arrays are
        /// references, so nothing is copied, and a later change to a slot of that array shows in
        /// Result. Only the last slot is ever read; any earlier slots are kept but nothing in this
        /// class exposes them. The field is readonly, so the array reference is fixed at
        /// construction, though its slots are not.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// Takes the results first, then the three values AsyncCompletedEventArgs needs, in that
        /// class's own order: exception, cancelled, userState. The base constructor runs before the
        /// field is set. Nothing is checked here: a null or empty results array, a failed call with
        /// exception set, and a cancelled call are all accepted, and a problem only surfaces when
        /// Result is read. Each derived constructor takes these as r, e, c, u in the same order and
        /// forwards them as they are.
        /// </summary>
        public OcsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            // Kept only for the Result getter; the error, the cancel flag and the user state are
            // held by the base class instead.
            this.results = results;
        }

        /// <summary>
        /// The operation's reply as T, worked out on each read with nothing cached, so every access
        /// repeats the check and the cast below. Reading it is the only way this class gives the
        /// reply out, and it can throw, so an event handler should test Error and Cancelled before
        /// touching Result.
        /// </summary>
        public T Result {
            get {
                // Throws instead of returning a reply that does not exist. When Error is set it
                // throws a TargetInvocationException whose InnerException is that error, and when
                // Cancelled is true it throws InvalidOperationException. For example, a call whose
                // End step failed with a timeout reaches the handler with Error set to that
                // exception; reading Result then throws TargetInvocationException wrapping it,
                // before the array is touched. This step must stay ahead of the array read, or a
                // failed call's array would be read as if it held a reply, and the resulting
                // exception would hide the real cause.
                base.RaiseExceptionIfNecessary();
                // Picks the last element by index Length - 1: for a three-slot array {a, b, reply}
                // that is index 2, and for a one-slot array it is index 0. An empty array gives
                // index -1 and an IndexOutOfRangeException; a null array gives a
                // NullReferenceException. The cast then follows C# rules. For a reference type T,
                // a null slot yields null and an element of another type throws
                // InvalidCastException. For the value type long, a null slot throws
                // NullReferenceException, and a boxed int throws InvalidCastException because
                // unboxing needs the exact boxed type, so a boxed 42 stored as int cannot be read
                // as long.
                return (T)this.results[this.results.Length - 1];
            }
        }
    }

    public partial class AddServerDeployInstanceCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public AddServerDeployInstanceCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class BatchUpdateWebAppVersionCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public BatchUpdateWebAppVersionCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CheckCustomerRegisterCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CheckCustomerRegisterCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CheckCustomerRegisterDelayCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfCustomerRegisterDelayQueryResKAoO8uje> { public CheckCustomerRegisterDelayCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CheckCustomerRegisterDelayNewCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfCustomerRegisterQueryResKAoO8uje> { public CheckCustomerRegisterDelayNewCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateCusDbAddressCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public CreateCusDbAddressCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateCustomerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public CreateCustomerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateProductCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CreateProductCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateProductComponentCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CreateProductComponentCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateProductEditionCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public CreateProductEditionCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateProductPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public CreateProductPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateRoleCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CreateRoleCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateServerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CreateServerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CreateUserCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CreateUserCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CustomerRegisterProductCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfint> { public CustomerRegisterProductCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteCustomerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteCustomerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteCustomerDBAddressCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteCustomerDBAddressCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteProductCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteProductCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteProductPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteProductPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteRoleCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteRoleCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteServerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteServerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DownloadProductPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfbase64Binary> { public DownloadProductPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class FindPackageIdCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfproduct_packageKAoO8uje> { public FindPackageIdCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetComponentVersionPackagesCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfComponentVersionPackageResKAoO8uje> { public GetComponentVersionPackagesCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetCustomerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcustomer_infoKAoO8uje> { public GetCustomerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetCustomerDBAddressCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfcus_db_addressKAoO8uje> { public GetCustomerDBAddressCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetCustomerRegisterDelayRecordsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje> { public GetCustomerRegisterDelayRecordsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetCustomerRegisterRecordsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje> { public GetCustomerRegisterRecordsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetCustomersCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfcustomer_infoKAoO8uje> { public GetCustomersCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetDataSetByArraySQLCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfDataSetymujubN2> { public GetDataSetByArraySQLCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetDataSetByArrayTableNameCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfDataSetymujubN2> { public GetDataSetByArrayTableNameCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetDataTableCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfDataTableymujubN2> { public GetDataTableCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetDynamicDataTableCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfDataTableymujubN2> { public GetDynamicDataTableCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetDynamicDataTableToBytesCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfbase64Binary> { public GetDynamicDataTableToBytesCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetEditionVersionsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfstringuHEDJ7Dj> { public GetEditionVersionsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetFieldValueCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfstring> { public GetFieldValueCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetFieldsValueCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfDataTableymujubN2> { public GetFieldsValueCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetFileSizeCompletedEventArgs : OcsCompletedEventArgs<long> { public GetFileSizeCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfproduct_packageKAoO8uje> { public GetPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetProductCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfproduct_infoKAoO8uje> { public GetProductCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetProductDeployAddressCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfProductDeployAddressResKAoO8uje> { public GetProductDeployAddressCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetProductEditionCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfProductEditonInfoKAoO8uje> { public GetProductEditionCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetProductsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfproduct_infoKAoO8uje> { public GetProductsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetPurhaseRecordCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcurrent_purchased_productKAoO8uje> { public GetPurhaseRecordCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetPurhaseRecordsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfCustomerPurProductKAoO8uje> { public GetPurhaseRecordsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetRolesCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfsys_roleKAoO8uje> { public GetRolesCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetServerDeployInstanceCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfserver_deploy_instanceKAoO8uje> { public GetServerDeployInstanceCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetServerDeployInstancesCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje> { public GetServerDeployInstancesCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetServersCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfserver_infoKAoO8uje> { public GetServersCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetSystimeCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfdateTime> { public GetSystimeCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetUsersCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfsys_userKAoO8uje> { public GetUsersCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetWSCEditionsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfproduct_edtion_infoKAoO8uje> { public GetWSCEditionsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyCusDbAddressCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyCusDbAddressCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyCustomerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyCustomerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyProductCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyProductCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyProductComponentCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyProductComponentCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyProductEditionCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyProductEditionCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyProductPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyProductPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyRoleCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyRoleCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyServerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyServerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class ModifyUserCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public ModifyUserCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class RegditDelayAddCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcurrent_purchased_product_historyKAoO8uje> { public RegditDelayAddCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class SaveDataTableCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public SaveDataTableCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class TestCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public TestCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateAppStatusCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateAppStatusCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateAppVersionCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateAppVersionCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateDataSetCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateDataSetCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateServerDeployInstanceCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateServerDeployInstanceCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateServerDeployInstanceOtherCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateServerDeployInstanceOtherCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateUserGridSetupCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateUserGridSetupCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UploadPackageCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UploadPackageCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class DeleteUserCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public DeleteUserCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UserLoginCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfsys_userKAoO8uje> { public UserLoginCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetAccountInfoByWeiXinCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcus_weixin_accountKAoO8uje> { public GetAccountInfoByWeiXinCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class BindWeixinAccountCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcus_weixin_accountKAoO8uje> { public BindWeixinAccountCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class MrpBindWeixinAccountCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfcus_weixin_accountKAoO8uje> { public MrpBindWeixinAccountCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UnBundWeiXinAccountCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UnBundWeiXinAccountCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetOrgnizationsCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfArrayOfOrgnizationKAoO8uje> { public GetOrgnizationsCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetOrgnizationJsonCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfstring> { public GetOrgnizationJsonCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class CheckCustomerCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public CheckCustomerCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class GetSysConfigCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfsys_configKAoO8uje> { public GetSysConfigCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
    public partial class UpdateSysConfigCompletedEventArgs : OcsCompletedEventArgs<CSResponseOfboolean> { public UpdateSysConfigCompletedEventArgs(object[] r, Exception e, bool c, object u) : base(r, e, c, u) { } }
}
