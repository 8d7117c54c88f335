// Written in place of the missing data contracts of the old OCS service reference (the generated
// Reference types that the client files use). Only what the callers use: each response carries its
// payload in Object; ProductDeployAddressRes carries the eShop address the plug-in host reads.
namespace Ixdenex.Middleware.CorePlugin.TigerOldOCS {
    using System.Runtime.Serialization;

    /// <summary>A service reply; the generated reply types below name its payload type.</summary>
    [DataContract(Name = "CSResponseOf{0}{#}", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public class CSResponse<T> {
        /// <summary>
        /// Every reply type below inherits this as its only data member, so callers read the
        /// payload from Object. DataMember sets no Name, so the element name is the property name.
        /// Renaming the property would leave Object at its default (null, false or 0) on every
        /// reply instead of raising an error, because DataContractSerializer skips elements it does
        /// not know.
        /// </summary>
        [DataMember]
        public T Object { get; set; }
    }

    [DataContract(Name = "CSResponseOfArrayOfComponentVersionPackageResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfComponentVersionPackageResKAoO8uje : CSResponse<ComponentVersionPackageRes[]> { }
    [DataContract(Name = "CSResponseOfArrayOfCustomerPurProductKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfCustomerPurProductKAoO8uje : CSResponse<CustomerPurProduct[]> { }
    [DataContract(Name = "CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfCustomerRegisterDelayQueryResKAoO8uje : CSResponse<CustomerRegisterDelayQueryRes[]> { }
    [DataContract(Name = "CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfCustomerRegisterQueryResKAoO8uje : CSResponse<CustomerRegisterQueryRes[]> { }
    [DataContract(Name = "CSResponseOfArrayOfOrgnizationKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfOrgnizationKAoO8uje : CSResponse<Orgnization[]> { }
    [DataContract(Name = "CSResponseOfArrayOfProductEditonInfoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfProductEditonInfoKAoO8uje : CSResponse<ProductEditonInfo[]> { }
    [DataContract(Name = "CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfServerDeployInstanceQueryResKAoO8uje : CSResponse<ServerDeployInstanceQueryRes[]> { }
    [DataContract(Name = "CSResponseOfArrayOfcus_db_addressKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfcus_db_addressKAoO8uje : CSResponse<cus_db_address[]> { }
    [DataContract(Name = "CSResponseOfArrayOfcustomer_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfcustomer_infoKAoO8uje : CSResponse<customer_info[]> { }
    [DataContract(Name = "CSResponseOfArrayOfproduct_edtion_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfproduct_edtion_infoKAoO8uje : CSResponse<product_edtion_info[]> { }
    [DataContract(Name = "CSResponseOfArrayOfproduct_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfproduct_infoKAoO8uje : CSResponse<product_info[]> { }
    [DataContract(Name = "CSResponseOfArrayOfserver_deploy_instanceKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfserver_deploy_instanceKAoO8uje : CSResponse<server_deploy_instance[]> { }
    [DataContract(Name = "CSResponseOfArrayOfserver_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfserver_infoKAoO8uje : CSResponse<server_info[]> { }
    [DataContract(Name = "CSResponseOfArrayOfstringuHEDJ7Dj", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfstringuHEDJ7Dj : CSResponse<string[]> { }
    [DataContract(Name = "CSResponseOfArrayOfsys_roleKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfsys_roleKAoO8uje : CSResponse<sys_role[]> { }
    [DataContract(Name = "CSResponseOfArrayOfsys_userKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfArrayOfsys_userKAoO8uje : CSResponse<sys_user[]> { }
    [DataContract(Name = "CSResponseOfCustomerRegisterDelayQueryResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfCustomerRegisterDelayQueryResKAoO8uje : CSResponse<CustomerRegisterDelayQueryRes> { }
    [DataContract(Name = "CSResponseOfCustomerRegisterQueryResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfCustomerRegisterQueryResKAoO8uje : CSResponse<CustomerRegisterQueryRes> { }
    [DataContract(Name = "CSResponseOfDataSetymujubN2", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfDataSetymujubN2 : CSResponse<System.Data.DataSet> { }
    [DataContract(Name = "CSResponseOfDataTableymujubN2", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfDataTableymujubN2 : CSResponse<System.Data.DataTable> { }
    [DataContract(Name = "CSResponseOfProductDeployAddressResKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfProductDeployAddressResKAoO8uje : CSResponse<ProductDeployAddressRes> { }
    [DataContract(Name = "CSResponseOfbase64Binary", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfbase64Binary : CSResponse<byte[]> { }
    [DataContract(Name = "CSResponseOfboolean", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfboolean : CSResponse<bool> { }
    [DataContract(Name = "CSResponseOfcurrent_purchased_productKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfcurrent_purchased_productKAoO8uje : CSResponse<current_purchased_product> { }
    [DataContract(Name = "CSResponseOfcurrent_purchased_product_historyKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfcurrent_purchased_product_historyKAoO8uje : CSResponse<current_purchased_product_history> { }
    [DataContract(Name = "CSResponseOfcus_weixin_accountKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfcus_weixin_accountKAoO8uje : CSResponse<cus_weixin_account> { }
    [DataContract(Name = "CSResponseOfcustomer_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfcustomer_infoKAoO8uje : CSResponse<customer_info> { }
    [DataContract(Name = "CSResponseOfdateTime", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfdateTime : CSResponse<System.DateTime> { }
    [DataContract(Name = "CSResponseOfint", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfint : CSResponse<int> { }
    [DataContract(Name = "CSResponseOfproduct_infoKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfproduct_infoKAoO8uje : CSResponse<product_info> { }
    [DataContract(Name = "CSResponseOfproduct_packageKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfproduct_packageKAoO8uje : CSResponse<product_package> { }
    [DataContract(Name = "CSResponseOfstring", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfstring : CSResponse<string> { }
    [DataContract(Name = "CSResponseOfsys_configKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfsys_configKAoO8uje : CSResponse<sys_config> { }
    [DataContract(Name = "CSResponseOfsys_userKAoO8uje", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CSResponseOfsys_userKAoO8uje : CSResponse<sys_user> { }

    [DataContract(Name = "ProductDeployAddressRes", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")]
    public partial class ProductDeployAddressRes {
        /// <summary>
        /// The lowercase name is the element name on the wire and must stay as it is; this is the
        /// only payload type here with a member. The contract types after it declare none, so when
        /// one of them arrives the serializer skips every element inside and the caller gets an
        /// empty instance or null.
        /// </summary>
        [DataMember]
        public string address { get; set; }
    }

    [DataContract(Name = "ComponentVersionPackageFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ComponentVersionPackageFilter { }
    [DataContract(Name = "ComponentVersionPackageRes", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ComponentVersionPackageRes { }
    [DataContract(Name = "CustomerFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerFilter { }
    [DataContract(Name = "CustomerPurProduct", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerPurProduct { }
    [DataContract(Name = "CustomerRegisterDelayFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerRegisterDelayFilter { }
    [DataContract(Name = "CustomerRegisterDelayQueryRes", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerRegisterDelayQueryRes { }
    [DataContract(Name = "CustomerRegisterFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerRegisterFilter { }
    [DataContract(Name = "CustomerRegisterQueryRes", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class CustomerRegisterQueryRes { }
    [DataContract(Name = "Orgnization", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class Orgnization { }
    [DataContract(Name = "ProductEditonInfo", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ProductEditonInfo { }
    [DataContract(Name = "ProductFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ProductFilter { }
    [DataContract(Name = "ServerDeployInstanceFilter", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ServerDeployInstanceFilter { }
    [DataContract(Name = "ServerDeployInstanceQueryRes", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class ServerDeployInstanceQueryRes { }
    [DataContract(Name = "SystemConfig", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class SystemConfig { }
    [DataContract(Name = "current_purchased_product", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class current_purchased_product { }
    [DataContract(Name = "current_purchased_product_history", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class current_purchased_product_history { }
    [DataContract(Name = "cus_db_address", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class cus_db_address { }
    [DataContract(Name = "cus_weixin_account", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class cus_weixin_account { }
    [DataContract(Name = "customer_info", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class customer_info { }
    [DataContract(Name = "product_component", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class product_component { }
    [DataContract(Name = "product_edtion_info", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class product_edtion_info { }
    [DataContract(Name = "product_info", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class product_info { }
    [DataContract(Name = "product_package", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class product_package { }
    [DataContract(Name = "server_deploy_instance", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class server_deploy_instance { }
    [DataContract(Name = "server_info", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class server_info { }
    [DataContract(Name = "sys_config", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class sys_config { }
    [DataContract(Name = "sys_role", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class sys_role { }
    [DataContract(Name = "sys_user", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class sys_user { }
    [DataContract(Name = "sys_user_grid", Namespace = "http://schemas.datacontract.org/2004/07/Tiger.OCS.Models")] public partial class sys_user_grid { }
}
