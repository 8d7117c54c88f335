/*
 * Forwards each remote customer-service operation in this group (system config, editions and
 * versions, web-app versions, roles, customer registration checks and delays) to the WCF channel
 * held by ClientBase. Each operation has up to three call styles: a blocking method, a Begin/End
 * pair, and an event-based Async method. The Async style passes its arguments to InvokeAsync as an
 * object array. The private OnBegin adapter unpacks that array into a Begin call, and the OnEnd
 * adapter wraps the End result in a one-element array. The OnCompleted handler then raises the
 * operation's Completed event. The three adapter delegates for each operation are cached in
 * instance fields and built only on the first Async call.
 */
using System;

namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS
{
    /// <summary>
    /// 老OCS接口封装
    /// </summary>
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService
    {
        /// <summary>
        /// Convenience overload that passes a null userState, so the completed event for this call
        /// reports a null UserState and cannot be told apart from other null-state calls by that
        /// value.
        /// </summary>
        public void UpdateSysConfigAsync(sys_config sys_config)
        {
            this.UpdateSysConfigAsync(sys_config, null);
        }

        /// <summary>
        /// Builds the begin, end and completion delegates on first use and stores them in instance
        /// fields, so every later call reuses the same three delegate objects instead of allocating
        /// new ones.
        /// </summary>
        public void UpdateSysConfigAsync(sys_config sys_config, object userState)
        {
            if ((this.onBeginUpdateSysConfigDelegate == null))
            {
                this.onBeginUpdateSysConfigDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginUpdateSysConfig);
            }
            if ((this.onEndUpdateSysConfigDelegate == null))
            {
                this.onEndUpdateSysConfigDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndUpdateSysConfig);
            }
            if ((this.onUpdateSysConfigCompletedDelegate == null))
            {
                this.onUpdateSysConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateSysConfigCompleted);
            }
            // InvokeAsync starts the begin delegate with the packed argument array, runs the end
            // delegate when the reply arrives, and then posts the completion delegate; userState
            // is carried through to the completed event unchanged.
            this.InvokeAsync(this.onBeginUpdateSysConfigDelegate, new object[] {
                        sys_config}, this.onEndUpdateSysConfigDelegate, this.onUpdateSysConfigCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call: the calling thread waits on the channel until the service replies, and
        /// any communication or fault exception from the channel propagates to the caller.
        /// </summary>
        public CSResponseOfArrayOfproduct_edtion_infoKAoO8uje GetWSCEditions(string[] edition_flag)
        {
            return base.Channel.GetWSCEditions(edition_flag);
        }

        /// <summary>
        /// First half of the Begin/End pattern; the attribute only hides the method from default
        /// IntelliSense listings and has no effect at run time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWSCEditions(string[] edition_flag, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetWSCEditions(edition_flag, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult returned by BeginGetWSCEditions for the same call; the
        /// channel uses it to match the reply and rethrows any error from the request here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfproduct_edtion_infoKAoO8uje EndGetWSCEditions(System.IAsyncResult result)
        {
            return base.Channel.EndGetWSCEditions(result);
        }

        /// <summary>
        /// Adapter that InvokeAsync calls through the BeginOperationDelegate. Slot 0 holds the
        /// string array that GetWSCEditionsAsync packed, so the cast matches only while that
        /// packing stays a single string[] element.
        /// </summary>
        private System.IAsyncResult OnBeginGetWSCEditions(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string[] edition_flag = ((string[])(inValues[0]));
            return this.BeginGetWSCEditions(edition_flag, callback, asyncState);
        }

        /// <summary>
        /// Wraps the single return value in a one-element array; InvokeAsync hands this array to
        /// the completed handler as e.Results, so the result sits at index 0.
        /// </summary>
        private object[] OnEndGetWSCEditions(System.IAsyncResult result)
        {
            CSResponseOfArrayOfproduct_edtion_infoKAoO8uje retVal = this.EndGetWSCEditions(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Receives the state object that InvokeAsync posts after the end adapter runs. With no
        /// subscribers the method does nothing and the result is dropped.
        /// </summary>
        private void OnGetWSCEditionsCompleted(object state)
        {
            if ((this.GetWSCEditionsCompleted != null))
            {
                // InvokeAsync supplies an InvokeAsyncCompletedEventArgs as the callback state.
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // event args, so an exception thrown by the End call reaches subscribers through
                // Error instead of being thrown.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetWSCEditionsCompleted(this, new GetWSCEditionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the request without a userState; handlers of GetWSCEditionsCompleted see
        /// UserState as null.
        /// </summary>
        public void GetWSCEditionsAsync(string[] edition_flag)
        {
            this.GetWSCEditionsAsync(edition_flag, null);
        }

        public void GetWSCEditionsAsync(string[] edition_flag, object userState)
        {
            // Each delegate is checked on its own, so any field that is already set is kept and
            // only the missing ones are built.
            if ((this.onBeginGetWSCEditionsDelegate == null))
            {
                this.onBeginGetWSCEditionsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetWSCEditions);
            }
            if ((this.onEndGetWSCEditionsDelegate == null))
            {
                this.onEndGetWSCEditionsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetWSCEditions);
            }
            if ((this.onGetWSCEditionsCompletedDelegate == null))
            {
                this.onGetWSCEditionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWSCEditionsCompleted);
            }
            // The array holds edition_flag as its only element, which is the layout
            // OnBeginGetWSCEditions reads back from slot 0.
            this.InvokeAsync(this.onBeginGetWSCEditionsDelegate, new object[] {
                        edition_flag}, this.onEndGetWSCEditionsDelegate, this.onGetWSCEditionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends one edition number and returns the service's string-array
        /// response wrapper.
        /// </summary>
        public CSResponseOfArrayOfstringuHEDJ7Dj GetEditionVersions(int editionID)
        {
            return base.Channel.GetEditionVersions(editionID);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEditionVersions(int editionID, System.AsyncCallback callback, object asyncState)
        {
            // The caller's callback and asyncState go straight to the channel, so the callback
            // fires on whatever thread completes the channel operation.
            return base.Channel.BeginGetEditionVersions(editionID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfstringuHEDJ7Dj EndGetEditionVersions(System.IAsyncResult result)
        {
            // Rethrows any failure of the request started by BeginGetEditionVersions when called
            // with that call's IAsyncResult.
            return base.Channel.EndGetEditionVersions(result);
        }

        private System.IAsyncResult OnBeginGetEditionVersions(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The int was boxed when GetEditionVersionsAsync put it into the object array. The
            // cast unboxes it, which works only if the boxed value is exactly an int; for example,
            // a boxed long 5 would throw InvalidCastException.
            int editionID = ((int)(inValues[0]));
            return this.BeginGetEditionVersions(editionID, callback, asyncState);
        }

        private object[] OnEndGetEditionVersions(System.IAsyncResult result)
        {
            // The response wrapper is returned as the only element, which becomes e.Results for
            // GetEditionVersionsCompleted.
            CSResponseOfArrayOfstringuHEDJ7Dj retVal = this.EndGetEditionVersions(result);
            return new object[] {
                    retVal};
        }

        private void OnGetEditionVersionsCompleted(object state)
        {
            // Raises the event only when a handler is attached; otherwise the completed reply is
            // ignored.
            if ((this.GetEditionVersionsCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEditionVersionsCompleted(this, new GetEditionVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetEditionVersionsAsync(int editionID)
        {
            // Forwards to the userState overload with null.
            this.GetEditionVersionsAsync(editionID, null);
        }

        public void GetEditionVersionsAsync(int editionID, object userState)
        {
            if ((this.onBeginGetEditionVersionsDelegate == null))
            {
                this.onBeginGetEditionVersionsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetEditionVersions);
            }
            if ((this.onEndGetEditionVersionsDelegate == null))
            {
                this.onEndGetEditionVersionsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetEditionVersions);
            }
            if ((this.onGetEditionVersionsCompletedDelegate == null))
            {
                this.onGetEditionVersionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEditionVersionsCompleted);
            }
            // editionID goes into the array as a boxed int in slot 0, matching the single unpack
            // step in OnBeginGetEditionVersions.
            this.InvokeAsync(this.onBeginGetEditionVersionsDelegate, new object[] {
                        editionID}, this.onEndGetEditionVersionsDelegate, this.onGetEditionVersionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a version string, the array of web-app ids and a user id in one request, and
        /// returns the service's boolean response wrapper.
        /// </summary>
        public CSResponseOfboolean BatchUpdateWebAppVersion(string version, int[] webApps, string userID)
        {
            return base.Channel.BatchUpdateWebAppVersion(version, webApps, userID);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBatchUpdateWebAppVersion(string version, int[] webApps, string userID, System.AsyncCallback callback, object asyncState)
        {
            // Passes all three arguments through in the same order as the blocking call, followed
            // by the callback and state.
            return base.Channel.BeginBatchUpdateWebAppVersion(version, webApps, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndBatchUpdateWebAppVersion(System.IAsyncResult result)
        {
            // Completes the batch request and returns its boolean response wrapper, or rethrows
            // the request's error.
            return base.Channel.EndBatchUpdateWebAppVersion(result);
        }

        private System.IAsyncResult OnBeginBatchUpdateWebAppVersion(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Slots are read by position: 0 is version, 1 is webApps and 2 is userID, matching the
            // array built in BatchUpdateWebAppVersionAsync. For the call ("2.1", [4, 7], "u1") the
            // array is {"2.1", int[]{4,7}, "u1"}; swapping version and userID there would raise no
            // cast error but would send the wrong values.
            string version = ((string)(inValues[0]));
            int[] webApps = ((int[])(inValues[1]));
            string userID = ((string)(inValues[2]));
            return this.BeginBatchUpdateWebAppVersion(version, webApps, userID, callback, asyncState);
        }

        private object[] OnEndBatchUpdateWebAppVersion(System.IAsyncResult result)
        {
            // The single boolean response wrapper becomes element 0 of e.Results.
            CSResponseOfboolean retVal = this.EndBatchUpdateWebAppVersion(result);
            return new object[] {
                    retVal};
        }

        private void OnBatchUpdateWebAppVersionCompleted(object state)
        {
            // Raises BatchUpdateWebAppVersionCompleted only when it has subscribers.
            if ((this.BatchUpdateWebAppVersionCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.BatchUpdateWebAppVersionCompleted(this, new BatchUpdateWebAppVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void BatchUpdateWebAppVersionAsync(string version, int[] webApps, string userID)
        {
            // Starts the batch update with a null userState.
            this.BatchUpdateWebAppVersionAsync(version, webApps, userID, null);
        }

        public void BatchUpdateWebAppVersionAsync(string version, int[] webApps, string userID, object userState)
        {
            // The three cached delegates belong to this operation alone, so they never route a
            // reply to another operation's handler.
            if ((this.onBeginBatchUpdateWebAppVersionDelegate == null))
            {
                this.onBeginBatchUpdateWebAppVersionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginBatchUpdateWebAppVersion);
            }
            if ((this.onEndBatchUpdateWebAppVersionDelegate == null))
            {
                this.onEndBatchUpdateWebAppVersionDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndBatchUpdateWebAppVersion);
            }
            if ((this.onBatchUpdateWebAppVersionCompletedDelegate == null))
            {
                this.onBatchUpdateWebAppVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBatchUpdateWebAppVersionCompleted);
            }
            // Element order here has to stay in step with the three reads in
            // OnBeginBatchUpdateWebAppVersion.
            this.InvokeAsync(this.onBeginBatchUpdateWebAppVersionDelegate, new object[] {
                        version,
                        webApps,
                        userID}, this.onEndBatchUpdateWebAppVersionDelegate, this.onBatchUpdateWebAppVersionCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a role object as a query filter and returns the service's role-array response
        /// wrapper. How the filter is matched is up to the service.
        /// </summary>
        public CSResponseOfArrayOfsys_roleKAoO8uje GetRoles(sys_role filter)
        {
            return base.Channel.GetRoles(filter);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRoles(sys_role filter, System.AsyncCallback callback, object asyncState)
        {
            // Starts the role query on the channel and returns its IAsyncResult for EndGetRoles.
            return base.Channel.BeginGetRoles(filter, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfsys_roleKAoO8uje EndGetRoles(System.IAsyncResult result)
        {
            return base.Channel.EndGetRoles(result);
        }

        private System.IAsyncResult OnBeginGetRoles(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Slot 0 is the filter packed by GetRolesAsync; a null filter unboxes to null without
            // error and is passed on as is.
            sys_role filter = ((sys_role)(inValues[0]));
            return this.BeginGetRoles(filter, callback, asyncState);
        }

        private object[] OnEndGetRoles(System.IAsyncResult result)
        {
            // Wraps the role-array response as the single element of e.Results.
            CSResponseOfArrayOfsys_roleKAoO8uje retVal = this.EndGetRoles(result);
            return new object[] {
                    retVal};
        }

        private void OnGetRolesCompleted(object state)
        {
            if ((this.GetRolesCompleted != null))
            {
                // Builds GetRolesCompletedEventArgs from the generic completion data, so handlers
                // receive the error or cancellation flag together with the result array.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRolesCompleted(this, new GetRolesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRolesAsync(sys_role filter)
        {
            // Starts the role query with a null userState.
            this.GetRolesAsync(filter, null);
        }

        public void GetRolesAsync(sys_role filter, object userState)
        {
            if ((this.onBeginGetRolesDelegate == null))
            {
                this.onBeginGetRolesDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetRoles);
            }
            if ((this.onEndGetRolesDelegate == null))
            {
                this.onEndGetRolesDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetRoles);
            }
            if ((this.onGetRolesCompletedDelegate == null))
            {
                this.onGetRolesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRolesCompleted);
            }
            // Packs the filter as the only element for OnBeginGetRoles.
            this.InvokeAsync(this.onBeginGetRolesDelegate, new object[] {
                        filter}, this.onEndGetRolesDelegate, this.onGetRolesCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the role to create and returns a boolean response wrapper; the service decides
        /// what counts as success.
        /// </summary>
        public CSResponseOfboolean CreateRole(sys_role sys_role)
        {
            return base.Channel.CreateRole(sys_role);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateRole(sys_role sys_role, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the create call; the matching End must get this IAsyncResult.
            return base.Channel.BeginCreateRole(sys_role, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndCreateRole(System.IAsyncResult result)
        {
            return base.Channel.EndCreateRole(result);
        }

        private System.IAsyncResult OnBeginCreateRole(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unpacks the role placed in slot 0 by CreateRoleAsync.
            sys_role sys_role = ((sys_role)(inValues[0]));
            return this.BeginCreateRole(sys_role, callback, asyncState);
        }

        private object[] OnEndCreateRole(System.IAsyncResult result)
        {
            // Returns the boolean response wrapper as the single result element.
            CSResponseOfboolean retVal = this.EndCreateRole(result);
            return new object[] {
                    retVal};
        }

        private void OnCreateRoleCompleted(object state)
        {
            if ((this.CreateRoleCompleted != null))
            {
                // Copies the completion data into CreateRoleCompletedEventArgs for subscribers of
                // CreateRoleCompleted.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateRoleCompleted(this, new CreateRoleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CreateRoleAsync(sys_role sys_role)
        {
            this.CreateRoleAsync(sys_role, null);
        }

        public void CreateRoleAsync(sys_role sys_role, object userState)
        {
            // These delegates are separate from ModifyRole's even though both take a role, so a
            // create reply is always completed through OnCreateRoleCompleted.
            if ((this.onBeginCreateRoleDelegate == null))
            {
                this.onBeginCreateRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCreateRole);
            }
            if ((this.onEndCreateRoleDelegate == null))
            {
                this.onEndCreateRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCreateRole);
            }
            if ((this.onCreateRoleCompletedDelegate == null))
            {
                this.onCreateRoleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateRoleCompleted);
            }
            this.InvokeAsync(this.onBeginCreateRoleDelegate, new object[] {
                        sys_role}, this.onEndCreateRoleDelegate, this.onCreateRoleCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the role to modify, with the same argument and return types as CreateRole, but as
        /// a distinct service operation.
        /// </summary>
        public CSResponseOfboolean ModifyRole(sys_role sys_role)
        {
            return base.Channel.ModifyRole(sys_role);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginModifyRole(sys_role sys_role, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the modify call.
            return base.Channel.BeginModifyRole(sys_role, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndModifyRole(System.IAsyncResult result)
        {
            return base.Channel.EndModifyRole(result);
        }

        private System.IAsyncResult OnBeginModifyRole(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unpacks the role placed in slot 0 by ModifyRoleAsync.
            sys_role sys_role = ((sys_role)(inValues[0]));
            return this.BeginModifyRole(sys_role, callback, asyncState);
        }

        private object[] OnEndModifyRole(System.IAsyncResult result)
        {
            // The boolean response wrapper becomes element 0 of e.Results.
            CSResponseOfboolean retVal = this.EndModifyRole(result);
            return new object[] {
                    retVal};
        }

        private void OnModifyRoleCompleted(object state)
        {
            if ((this.ModifyRoleCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Raises ModifyRoleCompleted with the result, error, cancellation flag and
                // caller's state.
                this.ModifyRoleCompleted(this, new ModifyRoleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ModifyRoleAsync(sys_role sys_role)
        {
            // Starts the modify call with a null userState.
            this.ModifyRoleAsync(sys_role, null);
        }

        public void ModifyRoleAsync(sys_role sys_role, object userState)
        {
            if ((this.onBeginModifyRoleDelegate == null))
            {
                this.onBeginModifyRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginModifyRole);
            }
            if ((this.onEndModifyRoleDelegate == null))
            {
                this.onEndModifyRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndModifyRole);
            }
            if ((this.onModifyRoleCompletedDelegate == null))
            {
                this.onModifyRoleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnModifyRoleCompleted);
            }
            // Packs the single role argument for OnBeginModifyRole.
            this.InvokeAsync(this.onBeginModifyRoleDelegate, new object[] {
                        sys_role}, this.onEndModifyRoleDelegate, this.onModifyRoleCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a role id and a user id, both as strings, and returns a boolean response wrapper.
        /// </summary>
        public CSResponseOfboolean DeleteRole(string role_id, string userID)
        {
            return base.Channel.DeleteRole(role_id, userID);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteRole(string role_id, string userID, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the delete call, with the arguments in the same order as the blocking
            // call.
            return base.Channel.BeginDeleteRole(role_id, userID, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndDeleteRole(System.IAsyncResult result)
        {
            return base.Channel.EndDeleteRole(result);
        }

        private System.IAsyncResult OnBeginDeleteRole(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Both slots hold strings, so a swapped packing order would not fail the casts and
            // would instead send the user id as the role id. Slot 0 must be role_id and slot 1
            // userID.
            string role_id = ((string)(inValues[0]));
            string userID = ((string)(inValues[1]));
            return this.BeginDeleteRole(role_id, userID, callback, asyncState);
        }

        private object[] OnEndDeleteRole(System.IAsyncResult result)
        {
            // Wraps the delete result as the single element of e.Results.
            CSResponseOfboolean retVal = this.EndDeleteRole(result);
            return new object[] {
                    retVal};
        }

        private void OnDeleteRoleCompleted(object state)
        {
            if ((this.DeleteRoleCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Forwards the completion data to DeleteRoleCompleted handlers.
                this.DeleteRoleCompleted(this, new DeleteRoleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteRoleAsync(string role_id, string userID)
        {
            // Starts the delete with a null userState.
            this.DeleteRoleAsync(role_id, userID, null);
        }

        public void DeleteRoleAsync(string role_id, string userID, object userState)
        {
            if ((this.onBeginDeleteRoleDelegate == null))
            {
                this.onBeginDeleteRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginDeleteRole);
            }
            if ((this.onEndDeleteRoleDelegate == null))
            {
                this.onEndDeleteRoleDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndDeleteRole);
            }
            if ((this.onDeleteRoleCompletedDelegate == null))
            {
                this.onDeleteRoleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteRoleCompleted);
            }
            // role_id first and userID second, which is the order OnBeginDeleteRole reads them.
            this.InvokeAsync(this.onBeginDeleteRoleDelegate, new object[] {
                        role_id,
                        userID}, this.onEndDeleteRoleDelegate, this.onDeleteRoleCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a registration filter and returns the service's array-of-records response wrapper.
        /// </summary>
        public CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje GetCustomerRegisterRecords(CustomerRegisterFilter filter)
        {
            return base.Channel.GetCustomerRegisterRecords(filter);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerRegisterRecords(CustomerRegisterFilter filter, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the registration record query.
            return base.Channel.BeginGetCustomerRegisterRecords(filter, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje EndGetCustomerRegisterRecords(System.IAsyncResult result)
        {
            return base.Channel.EndGetCustomerRegisterRecords(result);
        }

        private System.IAsyncResult OnBeginGetCustomerRegisterRecords(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unpacks the filter placed in slot 0 by GetCustomerRegisterRecordsAsync.
            CustomerRegisterFilter filter = ((CustomerRegisterFilter)(inValues[0]));
            return this.BeginGetCustomerRegisterRecords(filter, callback, asyncState);
        }

        private object[] OnEndGetCustomerRegisterRecords(System.IAsyncResult result)
        {
            // The record-array response becomes element 0 of e.Results.
            CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje retVal = this.EndGetCustomerRegisterRecords(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCustomerRegisterRecordsCompleted(object state)
        {
            if ((this.GetCustomerRegisterRecordsCompleted != null))
            {
                // Passes the generic completion data to GetCustomerRegisterRecordsCompleted
                // handlers.
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerRegisterRecordsCompleted(this, new GetCustomerRegisterRecordsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCustomerRegisterRecordsAsync(CustomerRegisterFilter filter)
        {
            // Starts the record query with a null userState.
            this.GetCustomerRegisterRecordsAsync(filter, null);
        }

        public void GetCustomerRegisterRecordsAsync(CustomerRegisterFilter filter, object userState)
        {
            if ((this.onBeginGetCustomerRegisterRecordsDelegate == null))
            {
                this.onBeginGetCustomerRegisterRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetCustomerRegisterRecords);
            }
            if ((this.onEndGetCustomerRegisterRecordsDelegate == null))
            {
                this.onEndGetCustomerRegisterRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetCustomerRegisterRecords);
            }
            if ((this.onGetCustomerRegisterRecordsCompletedDelegate == null))
            {
                this.onGetCustomerRegisterRecordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerRegisterRecordsCompleted);
            }
            // Packs the filter as the only element for the begin adapter.
            this.InvokeAsync(this.onBeginGetCustomerRegisterRecordsDelegate, new object[] {
                        filter}, this.onEndGetCustomerRegisterRecordsDelegate, this.onGetCustomerRegisterRecordsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a numeric record key, the acting user id and a CheckStatus value, and returns a
        /// boolean response wrapper.
        /// </summary>
        public CSResponseOfboolean CheckCustomerRegister(int com_no, string userID, CheckStatus status)
        {
            return base.Channel.CheckCustomerRegister(com_no, userID, status);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckCustomerRegister(int com_no, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the registration check, with arguments in the same order as the
            // blocking call.
            return base.Channel.BeginCheckCustomerRegister(com_no, userID, status, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfboolean EndCheckCustomerRegister(System.IAsyncResult result)
        {
            return base.Channel.EndCheckCustomerRegister(result);
        }

        private System.IAsyncResult OnBeginCheckCustomerRegister(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Three positional reads: slot 0 is the boxed int com_no, slot 1 the user id and slot
            // 2 the status. For the call (42, "u1", s) the array is {42, "u1", s}, so any change
            // in packing order makes the first cast fail.
            int com_no = ((int)(inValues[0]));
            string userID = ((string)(inValues[1]));
            CheckStatus status = ((CheckStatus)(inValues[2]));
            return this.BeginCheckCustomerRegister(com_no, userID, status, callback, asyncState);
        }

        private object[] OnEndCheckCustomerRegister(System.IAsyncResult result)
        {
            // The boolean response wrapper is returned as element 0.
            CSResponseOfboolean retVal = this.EndCheckCustomerRegister(result);
            return new object[] {
                    retVal};
        }

        private void OnCheckCustomerRegisterCompleted(object state)
        {
            if ((this.CheckCustomerRegisterCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Raises CheckCustomerRegisterCompleted with the result and any error from the End
                // call.
                this.CheckCustomerRegisterCompleted(this, new CheckCustomerRegisterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CheckCustomerRegisterAsync(int com_no, string userID, CheckStatus status)
        {
            // Starts the check with a null userState.
            this.CheckCustomerRegisterAsync(com_no, userID, status, null);
        }

        public void CheckCustomerRegisterAsync(int com_no, string userID, CheckStatus status, object userState)
        {
            if ((this.onBeginCheckCustomerRegisterDelegate == null))
            {
                this.onBeginCheckCustomerRegisterDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginCheckCustomerRegister);
            }
            if ((this.onEndCheckCustomerRegisterDelegate == null))
            {
                this.onEndCheckCustomerRegisterDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndCheckCustomerRegister);
            }
            if ((this.onCheckCustomerRegisterCompletedDelegate == null))
            {
                this.onCheckCustomerRegisterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckCustomerRegisterCompleted);
            }
            // com_no, userID and status are packed in the order the begin adapter reads them.
            this.InvokeAsync(this.onBeginCheckCustomerRegisterDelegate, new object[] {
                        com_no,
                        userID,
                        status}, this.onEndCheckCustomerRegisterDelegate, this.onCheckCustomerRegisterCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a delay-record filter and returns the matching delay-record array response
        /// wrapper.
        /// </summary>
        public CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje GetCustomerRegisterDelayRecords(CustomerRegisterDelayFilter filter)
        {
            return base.Channel.GetCustomerRegisterDelayRecords(filter);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerRegisterDelayRecords(CustomerRegisterDelayFilter filter, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of the delay-record query.
            return base.Channel.BeginGetCustomerRegisterDelayRecords(filter, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje EndGetCustomerRegisterDelayRecords(System.IAsyncResult result)
        {
            return base.Channel.EndGetCustomerRegisterDelayRecords(result);
        }

        private System.IAsyncResult OnBeginGetCustomerRegisterDelayRecords(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unpacks the filter placed in slot 0 by GetCustomerRegisterDelayRecordsAsync.
            CustomerRegisterDelayFilter filter = ((CustomerRegisterDelayFilter)(inValues[0]));
            return this.BeginGetCustomerRegisterDelayRecords(filter, callback, asyncState);
        }

        private object[] OnEndGetCustomerRegisterDelayRecords(System.IAsyncResult result)
        {
            // Wraps the delay-record response as the single result element.
            CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje retVal = this.EndGetCustomerRegisterDelayRecords(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCustomerRegisterDelayRecordsCompleted(object state)
        {
            if ((this.GetCustomerRegisterDelayRecordsCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Forwards completion data to GetCustomerRegisterDelayRecordsCompleted handlers.
                this.GetCustomerRegisterDelayRecordsCompleted(this, new GetCustomerRegisterDelayRecordsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCustomerRegisterDelayRecordsAsync(CustomerRegisterDelayFilter filter)
        {
            // Starts the delay-record query with a null userState.
            this.GetCustomerRegisterDelayRecordsAsync(filter, null);
        }

        public void GetCustomerRegisterDelayRecordsAsync(CustomerRegisterDelayFilter filter, object userState)
        {
            if ((this.onBeginGetCustomerRegisterDelayRecordsDelegate == null))
            {
                this.onBeginGetCustomerRegisterDelayRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.BeginOperationDelegate(this.OnBeginGetCustomerRegisterDelayRecords);
            }
            if ((this.onEndGetCustomerRegisterDelayRecordsDelegate == null))
            {
                this.onEndGetCustomerRegisterDelayRecordsDelegate = new System.ServiceModel.ClientBase<ICustomerService>.EndOperationDelegate(this.OnEndGetCustomerRegisterDelayRecords);
            }
            if ((this.onGetCustomerRegisterDelayRecordsCompletedDelegate == null))
            {
                this.onGetCustomerRegisterDelayRecordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerRegisterDelayRecordsCompleted);
            }
            // Packs the filter as the only element.
            this.InvokeAsync(this.onBeginGetCustomerRegisterDelayRecordsDelegate, new object[] {
                        filter}, this.onEndGetCustomerRegisterDelayRecordsDelegate, this.onGetCustomerRegisterDelayRecordsCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends a purchased-product history entity and returns a response wrapper typed to that
        /// same entity, not a boolean.
        /// </summary>
        public CSResponseOfcurrent_purchased_product_historyKAoO8uje RegditDelayAdd(current_purchased_product_history entity)
        {
            return base.Channel.RegditDelayAdd(entity);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegditDelayAdd(current_purchased_product_history entity, System.AsyncCallback callback, object asyncState)
        {
            // Begin half of RegditDelayAdd.
            return base.Channel.BeginRegditDelayAdd(entity, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CSResponseOfcurrent_purchased_product_historyKAoO8uje EndRegditDelayAdd(System.IAsyncResult result)
        {
            return base.Channel.EndRegditDelayAdd(result);
        }

        private System.IAsyncResult OnBeginRegditDelayAdd(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Unpacks the entity from slot 0.
            current_purchased_product_history entity = ((current_purchased_product_history)(inValues[0]));
            return this.BeginRegditDelayAdd(entity, callback, asyncState);
        }

        private object[] OnEndRegditDelayAdd(System.IAsyncResult result)
        {
            // The entity response wrapper becomes element 0 of e.Results.
            CSResponseOfcurrent_purchased_product_historyKAoO8uje retVal = this.EndRegditDelayAdd(result);
            return new object[] {
                    retVal};
        }

        private void OnRegditDelayAddCompleted(object state)
        {
            if ((this.RegditDelayAddCompleted != null))
            {
                System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ICustomerService>.InvokeAsyncCompletedEventArgs)(state));
                // Raises RegditDelayAddCompleted with the entity response, error, cancellation
                // flag and userState.
                this.RegditDelayAddCompleted(this, new RegditDelayAddCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void RegditDelayAddAsync(current_purchased_product_history entity)
        {
            // Forwards to the userState overload with null, so the completed event reports a null
            // UserState.
            this.RegditDelayAddAsync(entity, null);
        }
    }
}
#pragma warning restore 1591
