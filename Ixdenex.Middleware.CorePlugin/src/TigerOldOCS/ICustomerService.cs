namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IxdenexOldOCS.ICustomerService")]
    public interface ICustomerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/Test", ReplyAction="http://tempuri.org/ICustomerService/TestResponse")]
        CSResponseOfboolean Test();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/Test", ReplyAction="http://tempuri.org/ICustomerService/TestResponse")]
        System.IAsyncResult BeginTest(System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndTest(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateCustomer", ReplyAction="http://tempuri.org/ICustomerService/CreateCustomerResponse")]
        CSResponseOfint CreateCustomer(customer_info cus);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateCustomer", ReplyAction="http://tempuri.org/ICustomerService/CreateCustomerResponse")]
        System.IAsyncResult BeginCreateCustomer(customer_info cus, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndCreateCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyCustomer", ReplyAction="http://tempuri.org/ICustomerService/ModifyCustomerResponse")]
        CSResponseOfboolean ModifyCustomer(customer_info cus);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyCustomer", ReplyAction="http://tempuri.org/ICustomerService/ModifyCustomerResponse")]
        System.IAsyncResult BeginModifyCustomer(customer_info cus, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetCustomer", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerResponse")]
        CSResponseOfcustomer_infoKAoO8uje GetCustomer(int cus_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetCustomer", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerResponse")]
        System.IAsyncResult BeginGetCustomer(int cus_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcustomer_infoKAoO8uje EndGetCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetCustomers", ReplyAction="http://tempuri.org/ICustomerService/GetCustomersResponse")]
        CSResponseOfArrayOfcustomer_infoKAoO8uje GetCustomers(CustomerFilter CustomerFilter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetCustomers", ReplyAction="http://tempuri.org/ICustomerService/GetCustomersResponse")]
        System.IAsyncResult BeginGetCustomers(CustomerFilter CustomerFilter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfcustomer_infoKAoO8uje EndGetCustomers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteCustomer", ReplyAction="http://tempuri.org/ICustomerService/DeleteCustomerResponse")]
        CSResponseOfboolean DeleteCustomer(int cus_id, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteCustomer", ReplyAction="http://tempuri.org/ICustomerService/DeleteCustomerResponse")]
        System.IAsyncResult BeginDeleteCustomer(int cus_id, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateProduct", ReplyAction="http://tempuri.org/ICustomerService/CreateProductResponse")]
        CSResponseOfboolean CreateProduct(product_info pro);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateProduct", ReplyAction="http://tempuri.org/ICustomerService/CreateProductResponse")]
        System.IAsyncResult BeginCreateProduct(product_info pro, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCreateProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyProduct", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductResponse")]
        CSResponseOfboolean ModifyProduct(product_info pro);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyProduct", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductResponse")]
        System.IAsyncResult BeginModifyProduct(product_info pro, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetProduct", ReplyAction="http://tempuri.org/ICustomerService/GetProductResponse")]
        CSResponseOfproduct_infoKAoO8uje GetProduct(string product_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetProduct", ReplyAction="http://tempuri.org/ICustomerService/GetProductResponse")]
        System.IAsyncResult BeginGetProduct(string product_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfproduct_infoKAoO8uje EndGetProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetProducts", ReplyAction="http://tempuri.org/ICustomerService/GetProductsResponse")]
        CSResponseOfArrayOfproduct_infoKAoO8uje GetProducts(ProductFilter ProductFilter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetProducts", ReplyAction="http://tempuri.org/ICustomerService/GetProductsResponse")]
        System.IAsyncResult BeginGetProducts(ProductFilter ProductFilter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfproduct_infoKAoO8uje EndGetProducts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteProduct", ReplyAction="http://tempuri.org/ICustomerService/DeleteProductResponse")]
        CSResponseOfboolean DeleteProduct(string product_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteProduct", ReplyAction="http://tempuri.org/ICustomerService/DeleteProductResponse")]
        System.IAsyncResult BeginDeleteProduct(string product_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateProductEdition", ReplyAction="http://tempuri.org/ICustomerService/CreateProductEditionResponse")]
        CSResponseOfint CreateProductEdition(product_edtion_info proEdition);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateProductEdition", ReplyAction="http://tempuri.org/ICustomerService/CreateProductEditionResponse")]
        System.IAsyncResult BeginCreateProductEdition(product_edtion_info proEdition, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndCreateProductEdition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyProductEdition", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductEditionResponse")]
        CSResponseOfboolean ModifyProductEdition(product_edtion_info proEdition);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyProductEdition", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductEditionResponse")]
        System.IAsyncResult BeginModifyProductEdition(product_edtion_info proEdition, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyProductEdition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateProductComponent", ReplyAction="http://tempuri.org/ICustomerService/CreateProductComponentResponse")]
        CSResponseOfboolean CreateProductComponent(product_component proComponent);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateProductComponent", ReplyAction="http://tempuri.org/ICustomerService/CreateProductComponentResponse")]
        System.IAsyncResult BeginCreateProductComponent(product_component proComponent, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCreateProductComponent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyProductComponent", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductComponentResponse")]
        CSResponseOfboolean ModifyProductComponent(product_component proComponent);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyProductComponent", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductComponentResponse")]
        System.IAsyncResult BeginModifyProductComponent(product_component proComponent, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyProductComponent(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateProductPackage", ReplyAction="http://tempuri.org/ICustomerService/CreateProductPackageResponse")]
        CSResponseOfint CreateProductPackage(product_package proPackage);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateProductPackage", ReplyAction="http://tempuri.org/ICustomerService/CreateProductPackageResponse")]
        System.IAsyncResult BeginCreateProductPackage(product_package proPackage, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndCreateProductPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteProductPackage", ReplyAction="http://tempuri.org/ICustomerService/DeleteProductPackageResponse")]
        CSResponseOfboolean DeleteProductPackage(int id, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteProductPackage", ReplyAction="http://tempuri.org/ICustomerService/DeleteProductPackageResponse")]
        System.IAsyncResult BeginDeleteProductPackage(int id, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteProductPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyProductPackage", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductPackageResponse")]
        CSResponseOfboolean ModifyProductPackage(product_package proPackage, bool saveContent);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyProductPackage", ReplyAction="http://tempuri.org/ICustomerService/ModifyProductPackageResponse")]
        System.IAsyncResult BeginModifyProductPackage(product_package proPackage, bool saveContent, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyProductPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetFileSize", ReplyAction="http://tempuri.org/ICustomerService/GetFileSizeResponse")]
        long GetFileSize(int package_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetFileSize", ReplyAction="http://tempuri.org/ICustomerService/GetFileSizeResponse")]
        System.IAsyncResult BeginGetFileSize(int package_id, System.AsyncCallback callback, object asyncState);
        
        long EndGetFileSize(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/FindPackageId", ReplyAction="http://tempuri.org/ICustomerService/FindPackageIdResponse")]
        CSResponseOfproduct_packageKAoO8uje FindPackageId(string product_id, int edition_id, string component_id, string version);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/FindPackageId", ReplyAction="http://tempuri.org/ICustomerService/FindPackageIdResponse")]
        System.IAsyncResult BeginFindPackageId(string product_id, int edition_id, string component_id, string version, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfproduct_packageKAoO8uje EndFindPackageId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetPackage", ReplyAction="http://tempuri.org/ICustomerService/GetPackageResponse")]
        CSResponseOfproduct_packageKAoO8uje GetPackage(int com_no);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetPackage", ReplyAction="http://tempuri.org/ICustomerService/GetPackageResponse")]
        System.IAsyncResult BeginGetPackage(int com_no, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfproduct_packageKAoO8uje EndGetPackage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UploadPackage", ReplyAction="http://tempuri.org/ICustomerService/UploadPackageResponse")]
        CSResponseOfboolean UploadPackage(product_package proPackage, byte[] fileBytes, int length, ref string fileName, bool isEnd);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UploadPackage", ReplyAction="http://tempuri.org/ICustomerService/UploadPackageResponse")]
        System.IAsyncResult BeginUploadPackage(product_package proPackage, byte[] fileBytes, int length, ref string fileName, bool isEnd, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUploadPackage(ref string fileName, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DownloadProductPackage", ReplyAction="http://tempuri.org/ICustomerService/DownloadProductPackageResponse")]
        CSResponseOfbase64Binary DownloadProductPackage(int package_id, int offset, int dlfReadKB, ref int length);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DownloadProductPackage", ReplyAction="http://tempuri.org/ICustomerService/DownloadProductPackageResponse")]
        System.IAsyncResult BeginDownloadProductPackage(int package_id, int offset, int dlfReadKB, ref int length, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfbase64Binary EndDownloadProductPackage(ref int length, System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateCusDbAddress", ReplyAction="http://tempuri.org/ICustomerService/CreateCusDbAddressResponse")]
        CSResponseOfint CreateCusDbAddress(cus_db_address cusdbaddress);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateCusDbAddress", ReplyAction="http://tempuri.org/ICustomerService/CreateCusDbAddressResponse")]
        System.IAsyncResult BeginCreateCusDbAddress(cus_db_address cusdbaddress, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndCreateCusDbAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyCusDbAddress", ReplyAction="http://tempuri.org/ICustomerService/ModifyCusDbAddressResponse")]
        CSResponseOfboolean ModifyCusDbAddress(cus_db_address cusdbaddress);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyCusDbAddress", ReplyAction="http://tempuri.org/ICustomerService/ModifyCusDbAddressResponse")]
        System.IAsyncResult BeginModifyCusDbAddress(cus_db_address cusdbaddress, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyCusDbAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetCustomerDBAddress", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerDBAddressResponse")]
        CSResponseOfArrayOfcus_db_addressKAoO8uje GetCustomerDBAddress(int cus_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetCustomerDBAddress", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerDBAddressResponse")]
        System.IAsyncResult BeginGetCustomerDBAddress(int cus_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfcus_db_addressKAoO8uje EndGetCustomerDBAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteCustomerDBAddress", ReplyAction="http://tempuri.org/ICustomerService/DeleteCustomerDBAddressResponse")]
        CSResponseOfboolean DeleteCustomerDBAddress(int cust_id, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteCustomerDBAddress", ReplyAction="http://tempuri.org/ICustomerService/DeleteCustomerDBAddressResponse")]
        System.IAsyncResult BeginDeleteCustomerDBAddress(int cust_id, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteCustomerDBAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/GetServerDeployInstanceResponse")]
        CSResponseOfArrayOfserver_deploy_instanceKAoO8uje GetServerDeployInstance(string server_name);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/GetServerDeployInstanceResponse")]
        System.IAsyncResult BeginGetServerDeployInstance(string server_name, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfserver_deploy_instanceKAoO8uje EndGetServerDeployInstance(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceResponse")]
        CSResponseOfboolean UpdateServerDeployInstance(server_deploy_instance[] entitys);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceResponse")]
        System.IAsyncResult BeginUpdateServerDeployInstance(server_deploy_instance[] entitys, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateServerDeployInstance(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetServers", ReplyAction="http://tempuri.org/ICustomerService/GetServersResponse")]
        CSResponseOfArrayOfserver_infoKAoO8uje GetServers();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetServers", ReplyAction="http://tempuri.org/ICustomerService/GetServersResponse")]
        System.IAsyncResult BeginGetServers(System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfserver_infoKAoO8uje EndGetServers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateServer", ReplyAction="http://tempuri.org/ICustomerService/CreateServerResponse")]
        CSResponseOfboolean CreateServer(server_info server_info);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateServer", ReplyAction="http://tempuri.org/ICustomerService/CreateServerResponse")]
        System.IAsyncResult BeginCreateServer(server_info server_info, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCreateServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceOther", ReplyAction="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceOtherResponse")]
        CSResponseOfboolean UpdateServerDeployInstanceOther(server_deploy_instance entity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceOther", ReplyAction="http://tempuri.org/ICustomerService/UpdateServerDeployInstanceOtherResponse")]
        System.IAsyncResult BeginUpdateServerDeployInstanceOther(server_deploy_instance entity, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateServerDeployInstanceOther(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyServer", ReplyAction="http://tempuri.org/ICustomerService/ModifyServerResponse")]
        CSResponseOfboolean ModifyServer(server_info server_info);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyServer", ReplyAction="http://tempuri.org/ICustomerService/ModifyServerResponse")]
        System.IAsyncResult BeginModifyServer(server_info server_info, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteServer", ReplyAction="http://tempuri.org/ICustomerService/DeleteServerResponse")]
        CSResponseOfboolean DeleteServer(string id, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteServer", ReplyAction="http://tempuri.org/ICustomerService/DeleteServerResponse")]
        System.IAsyncResult BeginDeleteServer(string id, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetServerDeployInstances", ReplyAction="http://tempuri.org/ICustomerService/GetServerDeployInstancesResponse")]
        CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje GetServerDeployInstances(ServerDeployInstanceFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetServerDeployInstances", ReplyAction="http://tempuri.org/ICustomerService/GetServerDeployInstancesResponse")]
        System.IAsyncResult BeginGetServerDeployInstances(ServerDeployInstanceFilter filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje EndGetServerDeployInstances(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetPurhaseRecords", ReplyAction="http://tempuri.org/ICustomerService/GetPurhaseRecordsResponse")]
        CSResponseOfArrayOfCustomerPurProductKAoO8uje GetPurhaseRecords(int cus_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetPurhaseRecords", ReplyAction="http://tempuri.org/ICustomerService/GetPurhaseRecordsResponse")]
        System.IAsyncResult BeginGetPurhaseRecords(int cus_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfCustomerPurProductKAoO8uje EndGetPurhaseRecords(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetPurhaseRecord", ReplyAction="http://tempuri.org/ICustomerService/GetPurhaseRecordResponse")]
        CSResponseOfcurrent_purchased_productKAoO8uje GetPurhaseRecord(int cus_id, int edition_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetPurhaseRecord", ReplyAction="http://tempuri.org/ICustomerService/GetPurhaseRecordResponse")]
        System.IAsyncResult BeginGetPurhaseRecord(int cus_id, int edition_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcurrent_purchased_productKAoO8uje EndGetPurhaseRecord(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/AddServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/AddServerDeployInstanceResponse")]
        CSResponseOfint AddServerDeployInstance(server_deploy_instance entity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/AddServerDeployInstance", ReplyAction="http://tempuri.org/ICustomerService/AddServerDeployInstanceResponse")]
        System.IAsyncResult BeginAddServerDeployInstance(server_deploy_instance entity, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndAddServerDeployInstance(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateAppStatus", ReplyAction="http://tempuri.org/ICustomerService/UpdateAppStatusResponse")]
        CSResponseOfboolean UpdateAppStatus(int keyNo, AppInstanceStatus status, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateAppStatus", ReplyAction="http://tempuri.org/ICustomerService/UpdateAppStatusResponse")]
        System.IAsyncResult BeginUpdateAppStatus(int keyNo, AppInstanceStatus status, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateAppStatus(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateAppVersion", ReplyAction="http://tempuri.org/ICustomerService/UpdateAppVersionResponse")]
        CSResponseOfboolean UpdateAppVersion(int keyNo, string newversion, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateAppVersion", ReplyAction="http://tempuri.org/ICustomerService/UpdateAppVersionResponse")]
        System.IAsyncResult BeginUpdateAppVersion(int keyNo, string newversion, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateAppVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetProductEdition", ReplyAction="http://tempuri.org/ICustomerService/GetProductEditionResponse")]
        CSResponseOfArrayOfProductEditonInfoKAoO8uje GetProductEdition();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetProductEdition", ReplyAction="http://tempuri.org/ICustomerService/GetProductEditionResponse")]
        System.IAsyncResult BeginGetProductEdition(System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfProductEditonInfoKAoO8uje EndGetProductEdition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CustomerRegisterProduct", ReplyAction="http://tempuri.org/ICustomerService/CustomerRegisterProductResponse")]
        CSResponseOfint CustomerRegisterProduct(current_purchased_product entity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CustomerRegisterProduct", ReplyAction="http://tempuri.org/ICustomerService/CustomerRegisterProductResponse")]
        System.IAsyncResult BeginCustomerRegisterProduct(current_purchased_product entity, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfint EndCustomerRegisterProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetUsers", ReplyAction="http://tempuri.org/ICustomerService/GetUsersResponse")]
        CSResponseOfArrayOfsys_userKAoO8uje GetUsers(sys_user filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetUsers", ReplyAction="http://tempuri.org/ICustomerService/GetUsersResponse")]
        System.IAsyncResult BeginGetUsers(sys_user filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfsys_userKAoO8uje EndGetUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateUser", ReplyAction="http://tempuri.org/ICustomerService/CreateUserResponse")]
        CSResponseOfboolean CreateUser(sys_user user_info);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateUser", ReplyAction="http://tempuri.org/ICustomerService/CreateUserResponse")]
        System.IAsyncResult BeginCreateUser(sys_user user_info, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCreateUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyUser", ReplyAction="http://tempuri.org/ICustomerService/ModifyUserResponse")]
        CSResponseOfboolean ModifyUser(sys_user user_info);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyUser", ReplyAction="http://tempuri.org/ICustomerService/ModifyUserResponse")]
        System.IAsyncResult BeginModifyUser(sys_user user_info, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteUser", ReplyAction="http://tempuri.org/ICustomerService/DeleteUserResponse")]
        CSResponseOfboolean DeleteUser(string userId, [System.ServiceModel.MessageParameterAttribute(Name="userID")] string userID1);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteUser", ReplyAction="http://tempuri.org/ICustomerService/DeleteUserResponse")]
        System.IAsyncResult BeginDeleteUser(string userId, [System.ServiceModel.MessageParameterAttribute(Name="userID")] string userID1, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UserLogin", ReplyAction="http://tempuri.org/ICustomerService/UserLoginResponse")]
        CSResponseOfsys_userKAoO8uje UserLogin(string userId, string password);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UserLogin", ReplyAction="http://tempuri.org/ICustomerService/UserLoginResponse")]
        System.IAsyncResult BeginUserLogin(string userId, string password, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfsys_userKAoO8uje EndUserLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetAccountInfoByWeiXin", ReplyAction="http://tempuri.org/ICustomerService/GetAccountInfoByWeiXinResponse")]
        CSResponseOfcus_weixin_accountKAoO8uje GetAccountInfoByWeiXin(string open_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetAccountInfoByWeiXin", ReplyAction="http://tempuri.org/ICustomerService/GetAccountInfoByWeiXinResponse")]
        System.IAsyncResult BeginGetAccountInfoByWeiXin(string open_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcus_weixin_accountKAoO8uje EndGetAccountInfoByWeiXin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/BindWeixinAccount", ReplyAction="http://tempuri.org/ICustomerService/BindWeixinAccountResponse")]
        CSResponseOfcus_weixin_accountKAoO8uje BindWeixinAccount(string mainsoft_serial_no, string open_id, string user_no);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/BindWeixinAccount", ReplyAction="http://tempuri.org/ICustomerService/BindWeixinAccountResponse")]
        System.IAsyncResult BeginBindWeixinAccount(string mainsoft_serial_no, string open_id, string user_no, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcus_weixin_accountKAoO8uje EndBindWeixinAccount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/MrpBindWeixinAccount", ReplyAction="http://tempuri.org/ICustomerService/MrpBindWeixinAccountResponse")]
        CSResponseOfcus_weixin_accountKAoO8uje MrpBindWeixinAccount(string edition_serial_no, string open_id, string user_no);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/MrpBindWeixinAccount", ReplyAction="http://tempuri.org/ICustomerService/MrpBindWeixinAccountResponse")]
        System.IAsyncResult BeginMrpBindWeixinAccount(string edition_serial_no, string open_id, string user_no, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcus_weixin_accountKAoO8uje EndMrpBindWeixinAccount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UnBundWeiXinAccount", ReplyAction="http://tempuri.org/ICustomerService/UnBundWeiXinAccountResponse")]
        CSResponseOfboolean UnBundWeiXinAccount(string open_id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UnBundWeiXinAccount", ReplyAction="http://tempuri.org/ICustomerService/UnBundWeiXinAccountResponse")]
        System.IAsyncResult BeginUnBundWeiXinAccount(string open_id, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUnBundWeiXinAccount(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetOrgnizations", ReplyAction="http://tempuri.org/ICustomerService/GetOrgnizationsResponse")]
        CSResponseOfArrayOfOrgnizationKAoO8uje GetOrgnizations(System.Nullable<System.DateTime> previousUpdateTime, string systemCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetOrgnizations", ReplyAction="http://tempuri.org/ICustomerService/GetOrgnizationsResponse")]
        System.IAsyncResult BeginGetOrgnizations(System.Nullable<System.DateTime> previousUpdateTime, string systemCode, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfOrgnizationKAoO8uje EndGetOrgnizations(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetOrgnizationJson", ReplyAction="http://tempuri.org/ICustomerService/GetOrgnizationJsonResponse")]
        CSResponseOfstring GetOrgnizationJson(System.Nullable<System.DateTime> previousUpdateTime, string systemCode);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetOrgnizationJson", ReplyAction="http://tempuri.org/ICustomerService/GetOrgnizationJsonResponse")]
        System.IAsyncResult BeginGetOrgnizationJson(System.Nullable<System.DateTime> previousUpdateTime, string systemCode, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfstring EndGetOrgnizationJson(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CheckCustomer", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerResponse")]
        CSResponseOfboolean CheckCustomer(int cus_id, string userID, CheckStatus status);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CheckCustomer", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerResponse")]
        System.IAsyncResult BeginCheckCustomer(int cus_id, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCheckCustomer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetSysConfig", ReplyAction="http://tempuri.org/ICustomerService/GetSysConfigResponse")]
        CSResponseOfsys_configKAoO8uje GetSysConfig(SystemConfig systemConfig);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetSysConfig", ReplyAction="http://tempuri.org/ICustomerService/GetSysConfigResponse")]
        System.IAsyncResult BeginGetSysConfig(SystemConfig systemConfig, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfsys_configKAoO8uje EndGetSysConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateSysConfig", ReplyAction="http://tempuri.org/ICustomerService/UpdateSysConfigResponse")]
        CSResponseOfboolean UpdateSysConfig(sys_config sys_config);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateSysConfig", ReplyAction="http://tempuri.org/ICustomerService/UpdateSysConfigResponse")]
        System.IAsyncResult BeginUpdateSysConfig(sys_config sys_config, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateSysConfig(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetWSCEditions", ReplyAction="http://tempuri.org/ICustomerService/GetWSCEditionsResponse")]
        CSResponseOfArrayOfproduct_edtion_infoKAoO8uje GetWSCEditions(string[] edition_flag);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetWSCEditions", ReplyAction="http://tempuri.org/ICustomerService/GetWSCEditionsResponse")]
        System.IAsyncResult BeginGetWSCEditions(string[] edition_flag, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfproduct_edtion_infoKAoO8uje EndGetWSCEditions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetEditionVersions", ReplyAction="http://tempuri.org/ICustomerService/GetEditionVersionsResponse")]
        CSResponseOfArrayOfstringuHEDJ7Dj GetEditionVersions(int editionID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetEditionVersions", ReplyAction="http://tempuri.org/ICustomerService/GetEditionVersionsResponse")]
        System.IAsyncResult BeginGetEditionVersions(int editionID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfstringuHEDJ7Dj EndGetEditionVersions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/BatchUpdateWebAppVersion", ReplyAction="http://tempuri.org/ICustomerService/BatchUpdateWebAppVersionResponse")]
        CSResponseOfboolean BatchUpdateWebAppVersion(string version, int[] webApps, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/BatchUpdateWebAppVersion", ReplyAction="http://tempuri.org/ICustomerService/BatchUpdateWebAppVersionResponse")]
        System.IAsyncResult BeginBatchUpdateWebAppVersion(string version, int[] webApps, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndBatchUpdateWebAppVersion(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetRoles", ReplyAction="http://tempuri.org/ICustomerService/GetRolesResponse")]
        CSResponseOfArrayOfsys_roleKAoO8uje GetRoles(sys_role filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetRoles", ReplyAction="http://tempuri.org/ICustomerService/GetRolesResponse")]
        System.IAsyncResult BeginGetRoles(sys_role filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfsys_roleKAoO8uje EndGetRoles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CreateRole", ReplyAction="http://tempuri.org/ICustomerService/CreateRoleResponse")]
        CSResponseOfboolean CreateRole(sys_role sys_role);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CreateRole", ReplyAction="http://tempuri.org/ICustomerService/CreateRoleResponse")]
        System.IAsyncResult BeginCreateRole(sys_role sys_role, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCreateRole(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/ModifyRole", ReplyAction="http://tempuri.org/ICustomerService/ModifyRoleResponse")]
        CSResponseOfboolean ModifyRole(sys_role sys_role);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/ModifyRole", ReplyAction="http://tempuri.org/ICustomerService/ModifyRoleResponse")]
        System.IAsyncResult BeginModifyRole(sys_role sys_role, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndModifyRole(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/DeleteRole", ReplyAction="http://tempuri.org/ICustomerService/DeleteRoleResponse")]
        CSResponseOfboolean DeleteRole(string role_id, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/DeleteRole", ReplyAction="http://tempuri.org/ICustomerService/DeleteRoleResponse")]
        System.IAsyncResult BeginDeleteRole(string role_id, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndDeleteRole(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetCustomerRegisterRecords", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerRegisterRecordsResponse")]
        CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje GetCustomerRegisterRecords(CustomerRegisterFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetCustomerRegisterRecords", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerRegisterRecordsResponse")]
        System.IAsyncResult BeginGetCustomerRegisterRecords(CustomerRegisterFilter filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje EndGetCustomerRegisterRecords(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CheckCustomerRegister", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterResponse")]
        CSResponseOfboolean CheckCustomerRegister(int com_no, string userID, CheckStatus status);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CheckCustomerRegister", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterResponse")]
        System.IAsyncResult BeginCheckCustomerRegister(int com_no, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndCheckCustomerRegister(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetCustomerRegisterDelayRecords", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerRegisterDelayRecordsResponse")]
        CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje GetCustomerRegisterDelayRecords(CustomerRegisterDelayFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetCustomerRegisterDelayRecords", ReplyAction="http://tempuri.org/ICustomerService/GetCustomerRegisterDelayRecordsResponse")]
        System.IAsyncResult BeginGetCustomerRegisterDelayRecords(CustomerRegisterDelayFilter filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje EndGetCustomerRegisterDelayRecords(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/RegditDelayAdd", ReplyAction="http://tempuri.org/ICustomerService/RegditDelayAddResponse")]
        CSResponseOfcurrent_purchased_product_historyKAoO8uje RegditDelayAdd(current_purchased_product_history entity);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/RegditDelayAdd", ReplyAction="http://tempuri.org/ICustomerService/RegditDelayAddResponse")]
        System.IAsyncResult BeginRegditDelayAdd(current_purchased_product_history entity, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfcurrent_purchased_product_historyKAoO8uje EndRegditDelayAdd(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelay", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayResponse")]
        CSResponseOfCustomerRegisterDelayQueryResKAoO8uje CheckCustomerRegisterDelay(int key_no, string userID, CheckStatus status);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelay", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayResponse")]
        System.IAsyncResult BeginCheckCustomerRegisterDelay(int key_no, string userID, CheckStatus status, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfCustomerRegisterDelayQueryResKAoO8uje EndCheckCustomerRegisterDelay(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayNew", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayNewResponse")]
        CSResponseOfCustomerRegisterQueryResKAoO8uje CheckCustomerRegisterDelayNew(int key_no, string userID);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayNew", ReplyAction="http://tempuri.org/ICustomerService/CheckCustomerRegisterDelayNewResponse")]
        System.IAsyncResult BeginCheckCustomerRegisterDelayNew(int key_no, string userID, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfCustomerRegisterQueryResKAoO8uje EndCheckCustomerRegisterDelayNew(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetSystime", ReplyAction="http://tempuri.org/ICustomerService/GetSystimeResponse")]
        CSResponseOfdateTime GetSystime();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetSystime", ReplyAction="http://tempuri.org/ICustomerService/GetSystimeResponse")]
        System.IAsyncResult BeginGetSystime(System.AsyncCallback callback, object asyncState);
        
        CSResponseOfdateTime EndGetSystime(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetComponentVersionPackages", ReplyAction="http://tempuri.org/ICustomerService/GetComponentVersionPackagesResponse")]
        CSResponseOfArrayOfComponentVersionPackageResKAoO8uje GetComponentVersionPackages(ComponentVersionPackageFilter filter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetComponentVersionPackages", ReplyAction="http://tempuri.org/ICustomerService/GetComponentVersionPackagesResponse")]
        System.IAsyncResult BeginGetComponentVersionPackages(ComponentVersionPackageFilter filter, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfArrayOfComponentVersionPackageResKAoO8uje EndGetComponentVersionPackages(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateUserGridSetup", ReplyAction="http://tempuri.org/ICustomerService/UpdateUserGridSetupResponse")]
        CSResponseOfboolean UpdateUserGridSetup(sys_user_grid[] gridConfigs);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateUserGridSetup", ReplyAction="http://tempuri.org/ICustomerService/UpdateUserGridSetupResponse")]
        System.IAsyncResult BeginUpdateUserGridSetup(sys_user_grid[] gridConfigs, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateUserGridSetup(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetProductDeployAddress", ReplyAction="http://tempuri.org/ICustomerService/GetProductDeployAddressResponse")]
        CSResponseOfProductDeployAddressResKAoO8uje GetProductDeployAddress(string serialNo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetProductDeployAddress", ReplyAction="http://tempuri.org/ICustomerService/GetProductDeployAddressResponse")]
        System.IAsyncResult BeginGetProductDeployAddress(string serialNo, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfProductDeployAddressResKAoO8uje EndGetProductDeployAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetDynamicDataTableToBytes", ReplyAction="http://tempuri.org/ICustomerService/GetDynamicDataTableToBytesResponse")]
        CSResponseOfbase64Binary GetDynamicDataTableToBytes(string sql, string tableName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetDynamicDataTableToBytes", ReplyAction="http://tempuri.org/ICustomerService/GetDynamicDataTableToBytesResponse")]
        System.IAsyncResult BeginGetDynamicDataTableToBytes(string sql, string tableName, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfbase64Binary EndGetDynamicDataTableToBytes(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetDynamicDataTable", ReplyAction="http://tempuri.org/ICustomerService/GetDynamicDataTableResponse")]
        CSResponseOfDataTableymujubN2 GetDynamicDataTable(string sql, string tableName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetDynamicDataTable", ReplyAction="http://tempuri.org/ICustomerService/GetDynamicDataTableResponse")]
        System.IAsyncResult BeginGetDynamicDataTable(string sql, string tableName, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfDataTableymujubN2 EndGetDynamicDataTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetFieldValue", ReplyAction="http://tempuri.org/ICustomerService/GetFieldValueResponse")]
        CSResponseOfstring GetFieldValue(string tableName, string fieldName, string conditon);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetFieldValue", ReplyAction="http://tempuri.org/ICustomerService/GetFieldValueResponse")]
        System.IAsyncResult BeginGetFieldValue(string tableName, string fieldName, string conditon, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfstring EndGetFieldValue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetFieldsValue", ReplyAction="http://tempuri.org/ICustomerService/GetFieldsValueResponse")]
        CSResponseOfDataTableymujubN2 GetFieldsValue(string tableName, string[] fields, string condition);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetFieldsValue", ReplyAction="http://tempuri.org/ICustomerService/GetFieldsValueResponse")]
        System.IAsyncResult BeginGetFieldsValue(string tableName, string[] fields, string condition, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfDataTableymujubN2 EndGetFieldsValue(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/SaveDataTable", ReplyAction="http://tempuri.org/ICustomerService/SaveDataTableResponse")]
        CSResponseOfboolean SaveDataTable(System.Data.DataTable dt, string[] executeSql);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/SaveDataTable", ReplyAction="http://tempuri.org/ICustomerService/SaveDataTableResponse")]
        System.IAsyncResult BeginSaveDataTable(System.Data.DataTable dt, string[] executeSql, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndSaveDataTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetDataTable", ReplyAction="http://tempuri.org/ICustomerService/GetDataTableResponse")]
        CSResponseOfDataTableymujubN2 GetDataTable(string tableName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetDataTable", ReplyAction="http://tempuri.org/ICustomerService/GetDataTableResponse")]
        System.IAsyncResult BeginGetDataTable(string tableName, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfDataTableymujubN2 EndGetDataTable(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/UpdateDataSet", ReplyAction="http://tempuri.org/ICustomerService/UpdateDataSetResponse")]
        CSResponseOfboolean UpdateDataSet(System.Data.DataSet ds, string[] executeSql);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/UpdateDataSet", ReplyAction="http://tempuri.org/ICustomerService/UpdateDataSetResponse")]
        System.IAsyncResult BeginUpdateDataSet(System.Data.DataSet ds, string[] executeSql, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfboolean EndUpdateDataSet(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetDataSetByArrayTableName", ReplyAction="http://tempuri.org/ICustomerService/GetDataSetByArrayTableNameResponse")]
        CSResponseOfDataSetymujubN2 GetDataSetByArrayTableName(string[] arrayTable);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetDataSetByArrayTableName", ReplyAction="http://tempuri.org/ICustomerService/GetDataSetByArrayTableNameResponse")]
        System.IAsyncResult BeginGetDataSetByArrayTableName(string[] arrayTable, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfDataSetymujubN2 EndGetDataSetByArrayTableName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICustomerService/GetDataSetByArraySQL", ReplyAction="http://tempuri.org/ICustomerService/GetDataSetByArraySQLResponse")]
        CSResponseOfDataSetymujubN2 GetDataSetByArraySQL(string[] arrayTable, string[] sqlArray);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ICustomerService/GetDataSetByArraySQL", ReplyAction="http://tempuri.org/ICustomerService/GetDataSetByArraySQLResponse")]
        System.IAsyncResult BeginGetDataSetByArraySQL(string[] arrayTable, string[] sqlArray, System.AsyncCallback callback, object asyncState);
        
        CSResponseOfDataSetymujubN2 EndGetDataSetByArraySQL(System.IAsyncResult result);
    }
}
