/*
 * Acts as a WCF client for the ICustomerService contract. It derives from
 * ClientBase<ICustomerService>, which owns the channel and the endpoint settings, and it also
 * implements the contract itself, so callers can use it through the interface. For every service
 * operation it keeps three delegate fields whose types match the three callback parameters of
 * ClientBase.InvokeAsync: a begin delegate that starts the call from an array of input values, an
 * end delegate that turns the IAsyncResult into an array of results, and a SendOrPostCallback that
 * runs when the call finishes. InvokeAsync posts that completion callback through the
 * synchronization context captured when the call began, and the matching public ...Completed event
 * is how callers receive the outcome. The constructors do nothing but pass their arguments to the
 * base class, which picks the endpoint from configuration, from configuration with a replaced
 * address, or from a binding and address given in code.
 */
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService>, Ixdenex.Middleware.CorePlugin.TigerOldOCS.ICustomerService {
        
        /// <summary>
        /// Each operation gets a triple of fields, always in the order begin, end, completed. None
        /// has an initializer, so every field starts as null, the C# default for a reference field.
        /// A BeginOperationDelegate takes the input values as object[], an AsyncCallback and a
        /// state object, and returns the IAsyncResult of the call it started; InvokeAsync passes
        /// its own callback in the AsyncCallback slot so that it learns when the call is done.
        /// </summary>
        private BeginOperationDelegate onBeginTestDelegate;
        
        /// <summary>
        /// An EndOperationDelegate receives the IAsyncResult that the begin delegate returned and
        /// hands back the results as object[]. InvokeAsync calls it after the call completes and
        /// catches any exception it throws, such as a fault or a timeout, placing it in the
        /// completion arguments as Error. That exception therefore never reaches the code that
        /// started the call.
        /// </summary>
        private EndOperationDelegate onEndTestDelegate;
        
        /// <summary>
        /// A SendOrPostCallback takes a single object. Through InvokeAsync it receives the
        /// completed-call arguments, posted to the SynchronizationContext that was current when the
        /// call started. In a Windows Forms or WPF client it therefore runs on the UI thread, while
        /// a host with no context runs it on a thread-pool thread.
        /// </summary>
        private System.Threading.SendOrPostCallback onTestCompletedDelegate;
        
        /// <summary>
        /// The triples share no state with each other, so calls to different operations that
        /// overlap use separate delegates. Two overlapping calls to the same operation use the same
        /// triple, and the user state passed with each call is what lets a completion handler tell
        /// them apart.
        /// </summary>
        private BeginOperationDelegate onBeginCreateCustomerDelegate;
        
        private EndOperationDelegate onEndCreateCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onCreateCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyCustomerDelegate;
        
        private EndOperationDelegate onEndModifyCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onModifyCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCustomerDelegate;
        
        private EndOperationDelegate onEndGetCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCustomersDelegate;
        
        private EndOperationDelegate onEndGetCustomersDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomersCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteCustomerDelegate;
        
        private EndOperationDelegate onEndDeleteCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCustomerCompletedDelegate;
        
        /// <summary>
        /// Product operations follow the same three-field layout as the customer ones above. The
        /// begin, end and completed suffixes are the only link between the fields of a triple, so a
        /// renamed field must keep its suffix for the pairing to stay readable.
        /// </summary>
        private BeginOperationDelegate onBeginCreateProductDelegate;
        
        private EndOperationDelegate onEndCreateProductDelegate;
        
        private System.Threading.SendOrPostCallback onCreateProductCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyProductDelegate;
        
        private EndOperationDelegate onEndModifyProductDelegate;
        
        private System.Threading.SendOrPostCallback onModifyProductCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetProductDelegate;
        
        private EndOperationDelegate onEndGetProductDelegate;
        
        private System.Threading.SendOrPostCallback onGetProductCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetProductsDelegate;
        
        private EndOperationDelegate onEndGetProductsDelegate;
        
        private System.Threading.SendOrPostCallback onGetProductsCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteProductDelegate;
        
        private EndOperationDelegate onEndDeleteProductDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteProductCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateProductEditionDelegate;
        
        private EndOperationDelegate onEndCreateProductEditionDelegate;
        
        private System.Threading.SendOrPostCallback onCreateProductEditionCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyProductEditionDelegate;
        
        private EndOperationDelegate onEndModifyProductEditionDelegate;
        
        private System.Threading.SendOrPostCallback onModifyProductEditionCompletedDelegate;

        /// <summary>
        /// These fields have no readonly modifier, so they can be assigned at any time after
        /// construction. Because they are instance fields, each client object keeps its own set,
        /// and two CustomerServiceClient instances never share a delegate through them.
        /// </summary>
        private BeginOperationDelegate onBeginCreateProductComponentDelegate;

        private EndOperationDelegate onEndCreateProductComponentDelegate;

        private System.Threading.SendOrPostCallback onCreateProductComponentCompletedDelegate;

        private BeginOperationDelegate onBeginModifyProductComponentDelegate;

        private EndOperationDelegate onEndModifyProductComponentDelegate;

        private System.Threading.SendOrPostCallback onModifyProductComponentCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateProductPackageDelegate;
        
        private EndOperationDelegate onEndCreateProductPackageDelegate;
        
        private System.Threading.SendOrPostCallback onCreateProductPackageCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteProductPackageDelegate;
        
        private EndOperationDelegate onEndDeleteProductPackageDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteProductPackageCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyProductPackageDelegate;
        
        private EndOperationDelegate onEndModifyProductPackageDelegate;
        
        private System.Threading.SendOrPostCallback onModifyProductPackageCompletedDelegate;
        
        /// <summary>
        /// Input and output values travel only as elements of object arrays, with no typing at this
        /// level. A byte array or a long result is one element of those arrays, and its type is
        /// checked only where the array is unpacked.
        /// </summary>
        private BeginOperationDelegate onBeginGetFileSizeDelegate;
        
        private EndOperationDelegate onEndGetFileSizeDelegate;
        
        private System.Threading.SendOrPostCallback onGetFileSizeCompletedDelegate;
        
        private BeginOperationDelegate onBeginFindPackageIdDelegate;
        
        private EndOperationDelegate onEndFindPackageIdDelegate;
        
        private System.Threading.SendOrPostCallback onFindPackageIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPackageDelegate;
        
        private EndOperationDelegate onEndGetPackageDelegate;
        
        private System.Threading.SendOrPostCallback onGetPackageCompletedDelegate;
        
        /// <summary>
        /// The upload and download triples carry package data in the same object arrays. Any size
        /// limit on those transfers therefore comes from the binding's message and reader quotas,
        /// not from these delegates.
        /// </summary>
        private BeginOperationDelegate onBeginUploadPackageDelegate;
        
        private EndOperationDelegate onEndUploadPackageDelegate;
        
        private System.Threading.SendOrPostCallback onUploadPackageCompletedDelegate;
        
        private BeginOperationDelegate onBeginDownloadProductPackageDelegate;
        
        private EndOperationDelegate onEndDownloadProductPackageDelegate;
        
        private System.Threading.SendOrPostCallback onDownloadProductPackageCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateCusDbAddressDelegate;
        
        private EndOperationDelegate onEndCreateCusDbAddressDelegate;
        
        private System.Threading.SendOrPostCallback onCreateCusDbAddressCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyCusDbAddressDelegate;
        
        private EndOperationDelegate onEndModifyCusDbAddressDelegate;
        
        private System.Threading.SendOrPostCallback onModifyCusDbAddressCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCustomerDBAddressDelegate;
        
        private EndOperationDelegate onEndGetCustomerDBAddressDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerDBAddressCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteCustomerDBAddressDelegate;
        
        private EndOperationDelegate onEndDeleteCustomerDBAddressDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteCustomerDBAddressCompletedDelegate;
        
        /// <summary>
        /// A delegate built from an instance method holds a reference to this client. As long as a
        /// pending call still holds one of these delegates, the client stays reachable and cannot
        /// be collected.
        /// </summary>
        private BeginOperationDelegate onBeginGetServerDeployInstanceDelegate;
        
        private EndOperationDelegate onEndGetServerDeployInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerDeployInstanceCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateServerDeployInstanceDelegate;
        
        private EndOperationDelegate onEndUpdateServerDeployInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServerDeployInstanceCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetServersDelegate;
        
        private EndOperationDelegate onEndGetServersDelegate;
        
        private System.Threading.SendOrPostCallback onGetServersCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateServerDelegate;
        
        private EndOperationDelegate onEndCreateServerDelegate;
        
        private System.Threading.SendOrPostCallback onCreateServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateServerDeployInstanceOtherDelegate;
        
        private EndOperationDelegate onEndUpdateServerDeployInstanceOtherDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateServerDeployInstanceOtherCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyServerDelegate;
        
        private EndOperationDelegate onEndModifyServerDelegate;
        
        private System.Threading.SendOrPostCallback onModifyServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteServerDelegate;
        
        private EndOperationDelegate onEndDeleteServerDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteServerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetServerDeployInstancesDelegate;
        
        private EndOperationDelegate onEndGetServerDeployInstancesDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerDeployInstancesCompletedDelegate;
        
        /// <summary>
        /// Field names follow the operation names exactly, including spellings such as
        /// GetPurhaseRecords, GetOrgnizations and RegditDelayAdd. The fields are private, so
        /// renaming one affects nothing outside this class. The matching public event names, by
        /// contrast, are part of the class's surface.
        /// </summary>
        private BeginOperationDelegate onBeginGetPurhaseRecordsDelegate;
        
        private EndOperationDelegate onEndGetPurhaseRecordsDelegate;
        
        private System.Threading.SendOrPostCallback onGetPurhaseRecordsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetPurhaseRecordDelegate;
        
        private EndOperationDelegate onEndGetPurhaseRecordDelegate;
        
        private System.Threading.SendOrPostCallback onGetPurhaseRecordCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddServerDeployInstanceDelegate;
        
        private EndOperationDelegate onEndAddServerDeployInstanceDelegate;
        
        private System.Threading.SendOrPostCallback onAddServerDeployInstanceCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateAppStatusDelegate;
        
        private EndOperationDelegate onEndUpdateAppStatusDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAppStatusCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateAppVersionDelegate;
        
        private EndOperationDelegate onEndUpdateAppVersionDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAppVersionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetProductEditionDelegate;
        
        private EndOperationDelegate onEndGetProductEditionDelegate;
        
        private System.Threading.SendOrPostCallback onGetProductEditionCompletedDelegate;
        
        /// <summary>
        /// Reassigning one of these fields while a call is running does not change that call.
        /// InvokeAsync receives the delegate values themselves, not the fields, so the running call
        /// keeps the delegates it was given.
        /// </summary>
        private BeginOperationDelegate onBeginCustomerRegisterProductDelegate;
        
        private EndOperationDelegate onEndCustomerRegisterProductDelegate;
        
        private System.Threading.SendOrPostCallback onCustomerRegisterProductCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUsersDelegate;
        
        private EndOperationDelegate onEndGetUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateUserDelegate;
        
        private EndOperationDelegate onEndCreateUserDelegate;
        
        private System.Threading.SendOrPostCallback onCreateUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyUserDelegate;
        
        private EndOperationDelegate onEndModifyUserDelegate;
        
        private System.Threading.SendOrPostCallback onModifyUserCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteUserDelegate;
        
        private EndOperationDelegate onEndDeleteUserDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteUserCompletedDelegate;
        
        /// <summary>
        /// The login and WeiXin binding operations use the same asynchronous path as every other
        /// triple here. Nothing in these fields adds credentials, retries or ordering between
        /// calls; any such rule comes from the binding or from the caller.
        /// </summary>
        private BeginOperationDelegate onBeginUserLoginDelegate;
        
        private EndOperationDelegate onEndUserLoginDelegate;
        
        private System.Threading.SendOrPostCallback onUserLoginCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetAccountInfoByWeiXinDelegate;
        
        private EndOperationDelegate onEndGetAccountInfoByWeiXinDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccountInfoByWeiXinCompletedDelegate;
        
        private BeginOperationDelegate onBeginBindWeixinAccountDelegate;
        
        private EndOperationDelegate onEndBindWeixinAccountDelegate;
        
        private System.Threading.SendOrPostCallback onBindWeixinAccountCompletedDelegate;
        
        private BeginOperationDelegate onBeginMrpBindWeixinAccountDelegate;
        
        private EndOperationDelegate onEndMrpBindWeixinAccountDelegate;
        
        private System.Threading.SendOrPostCallback onMrpBindWeixinAccountCompletedDelegate;
        
        private BeginOperationDelegate onBeginUnBundWeiXinAccountDelegate;
        
        private EndOperationDelegate onEndUnBundWeiXinAccountDelegate;
        
        private System.Threading.SendOrPostCallback onUnBundWeiXinAccountCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrgnizationsDelegate;
        
        private EndOperationDelegate onEndGetOrgnizationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrgnizationsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetOrgnizationJsonDelegate;
        
        private EndOperationDelegate onEndGetOrgnizationJsonDelegate;
        
        private System.Threading.SendOrPostCallback onGetOrgnizationJsonCompletedDelegate;
        
        private BeginOperationDelegate onBeginCheckCustomerDelegate;
        
        private EndOperationDelegate onEndCheckCustomerDelegate;
        
        private System.Threading.SendOrPostCallback onCheckCustomerCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSysConfigDelegate;
        
        private EndOperationDelegate onEndGetSysConfigDelegate;
        
        private System.Threading.SendOrPostCallback onGetSysConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateSysConfigDelegate;
        
        private EndOperationDelegate onEndUpdateSysConfigDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateSysConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetWSCEditionsDelegate;
        
        private EndOperationDelegate onEndGetWSCEditionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetWSCEditionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetEditionVersionsDelegate;
        
        private EndOperationDelegate onEndGetEditionVersionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetEditionVersionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginBatchUpdateWebAppVersionDelegate;
        
        private EndOperationDelegate onEndBatchUpdateWebAppVersionDelegate;
        
        private System.Threading.SendOrPostCallback onBatchUpdateWebAppVersionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetRolesDelegate;
        
        private EndOperationDelegate onEndGetRolesDelegate;
        
        private System.Threading.SendOrPostCallback onGetRolesCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateRoleDelegate;
        
        private EndOperationDelegate onEndCreateRoleDelegate;
        
        private System.Threading.SendOrPostCallback onCreateRoleCompletedDelegate;
        
        private BeginOperationDelegate onBeginModifyRoleDelegate;
        
        private EndOperationDelegate onEndModifyRoleDelegate;
        
        private System.Threading.SendOrPostCallback onModifyRoleCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteRoleDelegate;
        
        private EndOperationDelegate onEndDeleteRoleDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteRoleCompletedDelegate;
        
        /// <summary>
        /// The register-record and delay operations each have their own triple, even where names
        /// differ only by a suffix, as CheckCustomerRegisterDelay and CheckCustomerRegisterDelayNew
        /// do. Completions of the two are raised separately and never merged.
        /// </summary>
        private BeginOperationDelegate onBeginGetCustomerRegisterRecordsDelegate;
        
        private EndOperationDelegate onEndGetCustomerRegisterRecordsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCustomerRegisterRecordsCompletedDelegate;

        private BeginOperationDelegate onBeginCheckCustomerRegisterDelegate;

        private EndOperationDelegate onEndCheckCustomerRegisterDelegate;

        private System.Threading.SendOrPostCallback onCheckCustomerRegisterCompletedDelegate;

        private BeginOperationDelegate onBeginGetCustomerRegisterDelayRecordsDelegate;

        private EndOperationDelegate onEndGetCustomerRegisterDelayRecordsDelegate;

        private System.Threading.SendOrPostCallback onGetCustomerRegisterDelayRecordsCompletedDelegate;

        private BeginOperationDelegate onBeginRegditDelayAddDelegate;

        private EndOperationDelegate onEndRegditDelayAddDelegate;

        private System.Threading.SendOrPostCallback onRegditDelayAddCompletedDelegate;

        private BeginOperationDelegate onBeginCheckCustomerRegisterDelayDelegate;

        private EndOperationDelegate onEndCheckCustomerRegisterDelayDelegate;

        private System.Threading.SendOrPostCallback onCheckCustomerRegisterDelayCompletedDelegate;

        private BeginOperationDelegate onBeginCheckCustomerRegisterDelayNewDelegate;

        private EndOperationDelegate onEndCheckCustomerRegisterDelayNewDelegate;

        private System.Threading.SendOrPostCallback onCheckCustomerRegisterDelayNewCompletedDelegate;

        private BeginOperationDelegate onBeginGetSystimeDelegate;

        private EndOperationDelegate onEndGetSystimeDelegate;

        private System.Threading.SendOrPostCallback onGetSystimeCompletedDelegate;

        private BeginOperationDelegate onBeginGetComponentVersionPackagesDelegate;

        private EndOperationDelegate onEndGetComponentVersionPackagesDelegate;

        private System.Threading.SendOrPostCallback onGetComponentVersionPackagesCompletedDelegate;

        private BeginOperationDelegate onBeginUpdateUserGridSetupDelegate;

        private EndOperationDelegate onEndUpdateUserGridSetupDelegate;

        private System.Threading.SendOrPostCallback onUpdateUserGridSetupCompletedDelegate;

        private BeginOperationDelegate onBeginGetProductDeployAddressDelegate;

        private EndOperationDelegate onEndGetProductDeployAddressDelegate;

        private System.Threading.SendOrPostCallback onGetProductDeployAddressCompletedDelegate;
        
        /// <summary>
        /// The data-table and data-set operations exchange their values through the same object
        /// arrays. A large table therefore costs one serialized message per call, and the binding's
        /// maximum received message size bounds how much a single call can return.
        /// </summary>
        private BeginOperationDelegate onBeginGetDynamicDataTableToBytesDelegate;
        
        private EndOperationDelegate onEndGetDynamicDataTableToBytesDelegate;
        
        private System.Threading.SendOrPostCallback onGetDynamicDataTableToBytesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDynamicDataTableDelegate;
        
        private EndOperationDelegate onEndGetDynamicDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetDynamicDataTableCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetFieldValueDelegate;
        
        private EndOperationDelegate onEndGetFieldValueDelegate;
        
        private System.Threading.SendOrPostCallback onGetFieldValueCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetFieldsValueDelegate;
        
        private EndOperationDelegate onEndGetFieldsValueDelegate;
        
        private System.Threading.SendOrPostCallback onGetFieldsValueCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveDataTableDelegate;
        
        private EndOperationDelegate onEndSaveDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onSaveDataTableCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDataTableDelegate;
        
        private EndOperationDelegate onEndGetDataTableDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataTableCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateDataSetDelegate;
        
        private EndOperationDelegate onEndUpdateDataSetDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateDataSetCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDataSetByArrayTableNameDelegate;
        
        private EndOperationDelegate onEndGetDataSetByArrayTableNameDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataSetByArrayTableNameCompletedDelegate;
        
        /// <summary>
        /// This is the last triple in the list. An operation added to the client needs a triple
        /// like this one and its own Completed event, named the same way, so that the begin, end
        /// and completed members stay easy to match.
        /// </summary>
        private BeginOperationDelegate onBeginGetDataSetByArraySQLDelegate;
        
        private EndOperationDelegate onEndGetDataSetByArraySQLDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataSetByArraySQLCompletedDelegate;
        
        /// <summary>
        /// With no arguments, ClientBase looks in configuration for the single client endpoint
        /// whose contract is ICustomerService. If it finds none, or finds two or more, it throws
        /// InvalidOperationException; for example, a config that lists two endpoints for this
        /// contract needs the named constructor instead. The channel is not opened here. It opens
        /// on Open or implicitly on the first call.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public CustomerServiceClient() {
        }
        
        /// <summary>
        /// Selects the client endpoint element whose name attribute equals
        /// endpointConfigurationName and takes its binding, address and behaviors. A name that
        /// matches no endpoint element for this contract makes the base constructor throw
        /// InvalidOperationException.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public CustomerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Takes the binding and behaviors from the named endpoint element but replaces its address
        /// with remoteAddress. The string is turned into an EndpointAddress, so it must be an
        /// absolute URI, and a relative string such as a bare file name is rejected with an
        /// exception.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public CustomerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Works like the string overload, but an EndpointAddress can also carry an identity and
        /// address headers, which a plain string cannot. Use it when the service needs those
        /// carried with the address.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public CustomerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Reads no configuration at all, so it works in a host without a config file, but no
        /// endpoint behaviors from configuration are applied. Timeouts and quotas come only from
        /// the binding passed in. ClientBase is IDisposable, and Dispose closes the channel; Close
        /// throws CommunicationObjectFaultedException on a faulted channel, so a faulted client has
        /// to be aborted instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public CustomerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// A field-like event is null until the first handler is attached. The C# compiler makes +=
        /// and -= safe to call from several threads. Adding the same handler twice makes it run
        /// twice per completion, and one -= removes only the last copy added.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<TestCompletedEventArgs> TestCompleted;
        
        /// <summary>
        /// Attach handlers before starting the call. An event keeps no record of past invocations,
        /// so a completion that arrives before any handler is attached is not replayed to handlers
        /// added later.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateCustomerCompletedEventArgs> CreateCustomerCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyCustomerCompletedEventArgs> ModifyCustomerCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetCustomerCompletedEventArgs> GetCustomerCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetCustomersCompletedEventArgs> GetCustomersCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<DeleteCustomerCompletedEventArgs> DeleteCustomerCompleted;
        
        /// <summary>
        /// Handlers run on whatever thread the completion callback was posted to, in the order they
        /// were attached. A slow handler delays the handlers after it and, in a UI client, the UI
        /// thread as well.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateProductCompletedEventArgs> CreateProductCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyProductCompletedEventArgs> ModifyProductCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetProductCompletedEventArgs> GetProductCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetProductsCompletedEventArgs> GetProductsCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<DeleteProductCompletedEventArgs> DeleteProductCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateProductEditionCompletedEventArgs> CreateProductEditionCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyProductEditionCompletedEventArgs> ModifyProductEditionCompleted;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateProductComponentCompletedEventArgs> CreateProductComponentCompleted;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyProductComponentCompletedEventArgs> ModifyProductComponentCompleted;

        /// <summary>
        /// An exception thrown by a handler rises on the thread the completion was posted to. It
        /// therefore reaches that thread's unhandled-exception path, not the code that started the
        /// call, and handlers attached after the throwing one do not run for that completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateProductPackageCompletedEventArgs> CreateProductPackageCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<DeleteProductPackageCompletedEventArgs> DeleteProductPackageCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyProductPackageCompletedEventArgs> ModifyProductPackageCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetFileSizeCompletedEventArgs> GetFileSizeCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<FindPackageIdCompletedEventArgs> FindPackageIdCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetPackageCompletedEventArgs> GetPackageCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<UploadPackageCompletedEventArgs> UploadPackageCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<DownloadProductPackageCompletedEventArgs> DownloadProductPackageCompleted;
        
        /// <summary>
        /// The event names keep the same spellings as their operations, such as
        /// CreateCusDbAddressCompleted beside GetCustomerDBAddressCompleted. Because these names
        /// are public, renaming one breaks every subscriber that uses it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<CreateCusDbAddressCompletedEventArgs> CreateCusDbAddressCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<ModifyCusDbAddressCompletedEventArgs> ModifyCusDbAddressCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetCustomerDBAddressCompletedEventArgs> GetCustomerDBAddressCompleted;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<DeleteCustomerDBAddressCompletedEventArgs> DeleteCustomerDBAddressCompleted;
        
        /// <summary>
        /// The event argument types come in the same order as the field triples, from
        /// TestCompletedEventArgs onward. Each event has its own type, so code that handles the
        /// results of one operation cannot be attached to another operation's event by mistake.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<GetServerDeployInstanceCompletedEventArgs> GetServerDeployInstanceCompleted;
        
        /// <summary>
        /// EventHandler&lt;T&gt; is typed on its argument class. A method whose second parameter is
        /// GetServerDeployInstanceCompletedEventArgs therefore cannot be attached here, while a
        /// method taking a shared base type such as EventArgs can be attached to this event and to
        /// others alike.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public event System.EventHandler<UpdateServerDeployInstanceCompletedEventArgs> UpdateServerDeployInstanceCompleted;
    }
}
