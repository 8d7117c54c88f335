using System.Text;using System.Collections.Generic;
namespace Ixdenex.eShopCore.CommModels 
{
	/// <summary>
	/// 同步客户编辑实体类
	/// </summary>
	public   class CustomerCreateRequest
	{
		
	        /// <summary>
/// 客户信息列表
/// </summary>
public List<CustomerCreateEntity> CustomerCreateEntity { get; set; }
		
		/// <summary>
		/// 验证租户Key
		/// </summary>
		public string ValidTenantKey { get; set; } =string.Empty;
	        /// <summary>
/// 租户Id
/// </summary>
public string TenantId { get; set; } =string.Empty;
    	
	    /// <summary>
	    /// 租户Key,TAG
	    /// </summary>
	    public string TenantKey { get; set; } =string.Empty;

		
	}	
}
