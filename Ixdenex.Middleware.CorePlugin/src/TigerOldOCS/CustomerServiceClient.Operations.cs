// Written in place of the operations that the old OCS client pieces declare in ICustomerService (and
// give fields and Completed events) but do not implement: each forwards to the channel, as the
// generated operations beside it do.
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {

    public partial class CustomerServiceClient {

        /// <summary>
        /// Forwards to the channel that ClientBase builds for this client and blocks until the
        /// reply arrives. The boolean outcome sits in the reply's Object, and a service fault or
        /// communication failure is thrown from here rather than returned. Both ids are strings
        /// passed in this order, so swapping them still compiles.
        /// </summary>
        public CSResponseOfboolean DeleteUser(string userId, string userID1) {
            return base.Channel.DeleteUser(userId, userID1);
        }

        /// <summary>
        /// Starts the same call without waiting and returns at once. The channel invokes callback
        /// when the reply is in, and asyncState comes back as the result's AsyncState so the
        /// callback can tell calls apart.
        /// </summary>
        public System.IAsyncResult BeginDeleteUser(string userId, string userID1, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUser(userId, userID1, callback, asyncState);
        }

        /// <summary>
        /// Takes the IAsyncResult that BeginDeleteUser returned on this client. It blocks if the
        /// reply has not arrived yet, and a fault or communication error from the call is thrown
        /// here, not in Begin.
        /// </summary>
        public CSResponseOfboolean EndDeleteUser(System.IAsyncResult result) {
            return base.Channel.EndDeleteUser(result);
        }

        /// <summary>
        /// The password goes to the channel exactly as given, with no hashing in this method; how
        /// it is carried depends on the binding configured for the endpoint. The user record comes
        /// back in the reply's Object.
        /// </summary>
        public CSResponseOfsys_userKAoO8uje UserLogin(string userId, string password) {
            return base.Channel.UserLogin(userId, password);
        }

        public System.IAsyncResult BeginUserLogin(string userId, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUserLogin(userId, password, callback, asyncState);
        }

        public CSResponseOfsys_userKAoO8uje EndUserLogin(System.IAsyncResult result) {
            return base.Channel.EndUserLogin(result);
        }

        /// <summary>
        /// Looks the account up by open_id alone and returns the account record in the reply's
        /// Object.
        /// </summary>
        public CSResponseOfcus_weixin_accountKAoO8uje GetAccountInfoByWeiXin(string open_id) {
            return base.Channel.GetAccountInfoByWeiXin(open_id);
        }

        public System.IAsyncResult BeginGetAccountInfoByWeiXin(string open_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccountInfoByWeiXin(open_id, callback, asyncState);
        }

        public CSResponseOfcus_weixin_accountKAoO8uje EndGetAccountInfoByWeiXin(System.IAsyncResult result) {
            return base.Channel.EndGetAccountInfoByWeiXin(result);
        }

        /// <summary>
        /// BindWeixinAccount and MrpBindWeixinAccount below take the same open_id and user_no and
        /// return the same reply type. They differ in their first key (mainsoft_serial_no here,
        /// edition_serial_no there) and reach different service operations, so a caller must pick
        /// the one that matches the serial number it holds.
        /// </summary>
        public CSResponseOfcus_weixin_accountKAoO8uje BindWeixinAccount(string mainsoft_serial_no, string open_id, string user_no) {
            return base.Channel.BindWeixinAccount(mainsoft_serial_no, open_id, user_no);
        }

        public System.IAsyncResult BeginBindWeixinAccount(string mainsoft_serial_no, string open_id, string user_no, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBindWeixinAccount(mainsoft_serial_no, open_id, user_no, callback, asyncState);
        }

        public CSResponseOfcus_weixin_accountKAoO8uje EndBindWeixinAccount(System.IAsyncResult result) {
            return base.Channel.EndBindWeixinAccount(result);
        }

        public CSResponseOfcus_weixin_accountKAoO8uje MrpBindWeixinAccount(string edition_serial_no, string open_id, string user_no) {
            return base.Channel.MrpBindWeixinAccount(edition_serial_no, open_id, user_no);
        }

        public System.IAsyncResult BeginMrpBindWeixinAccount(string edition_serial_no, string open_id, string user_no, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMrpBindWeixinAccount(edition_serial_no, open_id, user_no, callback, asyncState);
        }

        public CSResponseOfcus_weixin_accountKAoO8uje EndMrpBindWeixinAccount(System.IAsyncResult result) {
            return base.Channel.EndMrpBindWeixinAccount(result);
        }

        /// <summary>
        /// The method name has to match the ICustomerService member this class implements, so its
        /// spelling stays as the interface declares it. The reply's Object carries the boolean
        /// outcome.
        /// </summary>
        public CSResponseOfboolean UnBundWeiXinAccount(string open_id) {
            return base.Channel.UnBundWeiXinAccount(open_id);
        }

        public System.IAsyncResult BeginUnBundWeiXinAccount(string open_id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnBundWeiXinAccount(open_id, callback, asyncState);
        }

        public CSResponseOfboolean EndUnBundWeiXinAccount(System.IAsyncResult result) {
            return base.Channel.EndUnBundWeiXinAccount(result);
        }

        /// <summary>
        /// previousUpdateTime is passed through as given, null included. The reply's Object is an
        /// array of Orgnization; GetOrgnizationJson below takes the same two arguments but returns
        /// its payload as a string.
        /// </summary>
        public CSResponseOfArrayOfOrgnizationKAoO8uje GetOrgnizations(System.Nullable<System.DateTime> previousUpdateTime, string systemCode) {
            return base.Channel.GetOrgnizations(previousUpdateTime, systemCode);
        }

        public System.IAsyncResult BeginGetOrgnizations(System.Nullable<System.DateTime> previousUpdateTime, string systemCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrgnizations(previousUpdateTime, systemCode, callback, asyncState);
        }

        public CSResponseOfArrayOfOrgnizationKAoO8uje EndGetOrgnizations(System.IAsyncResult result) {
            return base.Channel.EndGetOrgnizations(result);
        }

        public CSResponseOfstring GetOrgnizationJson(System.Nullable<System.DateTime> previousUpdateTime, string systemCode) {
            return base.Channel.GetOrgnizationJson(previousUpdateTime, systemCode);
        }

        public System.IAsyncResult BeginGetOrgnizationJson(System.Nullable<System.DateTime> previousUpdateTime, string systemCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrgnizationJson(previousUpdateTime, systemCode, callback, asyncState);
        }

        public CSResponseOfstring EndGetOrgnizationJson(System.IAsyncResult result) {
            return base.Channel.EndGetOrgnizationJson(result);
        }

        /// <summary>
        /// The customer id, the user id and the CheckStatus value are forwarded unchanged, and the
        /// reply's Object holds the boolean outcome.
        /// </summary>
        public CSResponseOfboolean CheckCustomer(int cus_id, string userID, CheckStatus status) {
            return base.Channel.CheckCustomer(cus_id, userID, status);
        }

        public System.IAsyncResult BeginCheckCustomer(int cus_id, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckCustomer(cus_id, userID, status, callback, asyncState);
        }

        public CSResponseOfboolean EndCheckCustomer(System.IAsyncResult result) {
            return base.Channel.EndCheckCustomer(result);
        }

        public CSResponseOfsys_configKAoO8uje GetSysConfig(SystemConfig systemConfig) {
            return base.Channel.GetSysConfig(systemConfig);
        }

        public System.IAsyncResult BeginGetSysConfig(SystemConfig systemConfig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSysConfig(systemConfig, callback, asyncState);
        }

        public CSResponseOfsys_configKAoO8uje EndGetSysConfig(System.IAsyncResult result) {
            return base.Channel.EndGetSysConfig(result);
        }

        public CSResponseOfboolean UpdateSysConfig(sys_config sys_config) {
            return base.Channel.UpdateSysConfig(sys_config);
        }

        public System.IAsyncResult BeginUpdateSysConfig(sys_config sys_config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateSysConfig(sys_config, callback, asyncState);
        }

        public CSResponseOfboolean EndUpdateSysConfig(System.IAsyncResult result) {
            return base.Channel.EndUpdateSysConfig(result);
        }

        /// <summary>
        /// Adapter that ClientBase.InvokeAsync calls to start the call. It expects the sys_config
        /// at index 0 of inValues, so whoever builds that array must put it there, or the index or
        /// the cast throws.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateSysConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            sys_config sys_config = ((sys_config)(inValues[0]));
            return this.BeginUpdateSysConfig(sys_config, callback, asyncState);
        }

        /// <summary>
        /// Wraps the reply in a one-element array. InvokeAsync hands this array on as the Results
        /// of the InvokeAsyncCompletedEventArgs that OnUpdateSysConfigCompleted receives, so the
        /// reply stays at index 0.
        /// </summary>
        private object[] OnEndUpdateSysConfig(System.IAsyncResult result) {
            CSResponseOfboolean retVal = this.EndUpdateSysConfig(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts on completion, on the
        /// synchronization context captured when the call started. With no handler attached to
        /// UpdateSysConfigCompleted, the reply and any error are dropped silently.
        /// </summary>
        private void OnUpdateSysConfigCompleted(object state) {
            if ((this.UpdateSysConfigCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateSysConfigCompleted(this, new UpdateSysConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// The three delegates are created on the first call and kept in fields, so later calls
        /// reuse them. userState travels through InvokeAsync and comes back in the completed
        /// event's arguments to tell overlapping calls apart.
        /// </summary>
        public void ModifyUserAsync(sys_user user_info, object userState) {
            if ((this.onBeginModifyUserDelegate == null)) {
                this.onBeginModifyUserDelegate = new BeginOperationDelegate(this.OnBeginModifyUser);
            }
            if ((this.onEndModifyUserDelegate == null)) {
                this.onEndModifyUserDelegate = new EndOperationDelegate(this.OnEndModifyUser);
            }
            if ((this.onModifyUserCompletedDelegate == null)) {
                this.onModifyUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyUserCompleted);
            }
            // user_info is packed as the only element of the array that InvokeAsync passes to the
            // begin delegate, in the same way OnBeginUpdateSysConfig reads its sys_config from
            // index 0. ClientBase then calls the end delegate and posts the completed delegate.
            base.InvokeAsync(this.onBeginModifyUserDelegate, new object[] {
                        user_info}, this.onEndModifyUserDelegate, this.onModifyUserCompletedDelegate, userState);
        }
    }
}
