/*
 * Answers the POS client's login, store-list and goods-class requests from back-office SQL Server
 * tables, and is registered with ServiceLocator under IBusinessService through its ServiceInstance
 * attribute. Each querying method opens its own connection with GetDBChannel inside a using block.
 * It runs one Dapper query whose column aliases match the entity property names, and wraps the
 * rows in an AjaxResultNewPos inside an ExecuteResp. Other methods return the same wrappers with
 * no fields set, and PostTime returns the server clock as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using TelroVo.Service.Attributes;
using TelroVo.Service.Models;
using TelroVo.Service.Services;
using TelroVo.Service.Utils;

namespace TelroVo.Service
{ 
    [ServiceInstance(typeof(IBusinessService))]   
    public class BusinessService : BaseService, IBusinessService
    {

        /// <summary>
        /// Looks up the cashier by request.Username, rejects a missing or disabled account, then
        /// compares the decoded password with Secretkey; a success LoginAjaxResult comes back only
        /// when every step passes.
        /// </summary>
        public ExecuteResp<LoginAjaxResult> PosCheckLogin(LoginRequest request)
        {
            using (var db = GetDBChannel())
            {
                // The batch runs the 'run_first' option through pr_enpty and returns its output as
                // F_TenantId, takes the tenant name from the 'BUYER_NAME' option, and right-trims
                // id and name. F_EnabledMark is true only when cashier_status equals the text in
                // the CASE, and the left join leaves F_OrganizeName null for a branch missing from
                // ba_stock_info.
                var user =  db.Query<UserEntity>(@"declare @serial_en varchar(100)
                     declare @serial_cs varchar(100)
                     select @serial_en=system_value from sys_option where system_id='run_first'
                     exec pr_enpty @serial_en,@serial_cs output
                     
                    SELECT  @serial_cs as F_TenantId,
							(select system_value from sys_option where system_id = 'BUYER_NAME') as F_TenantName,
                    rtrim(u.cashier_id) as F_Account,
                    rtrim(u.cashier_name) as F_RealName,
                    u.cashier_pw as Password,
                    dbo.uf_enptyzz(u.cashier_pw,1) Secretkey,
                    case when u.cashier_status ='正常' then cast(1 as bit) else cast(0 as bit) end as F_EnabledMark,
                    u.branch_no as F_OrganizeId,
                    u.branch_no as F_OrganizeCode,
                    s.branch_name as F_OrganizeName      
                    FROM pos_cashier_info u
                    left join ba_stock_info s on u.branch_no = s.branch_no
                    WHERE u.cashier_id = @cashier_id", new { cashier_id = request.Username }).FirstOrDefault();

                // A null or false mark counts as disabled. This failure comes back through
                // CreateSucced with state error, whereas the password failures use CreateError, so
                // callers must check both layers.
                if(user==null || user.F_EnabledMark==null || user.F_EnabledMark==false)
                {
                 return ExecuteResp.CreateSucced<LoginAjaxResult>(new LoginAjaxResult
                    {
                        state =ResultType.error.ToString(),
                        message = "当前帐号无效"
                    });  
                }
               

                // Guards the Substring below, which would throw for fewer than three characters;
                // exactly three leaves an empty Base64 part that decodes to an empty string.
                if (request.PasswordBasse64.Length < 3)
                {
                    return ExecuteResp.CreateError<LoginAjaxResult>("登录密码不正确");
                }

                // Drops the first three characters and Base64-decodes the rest: 'abcMTIzNA=='
                // gives the UTF-8 text '1234'. Invalid Base64 makes Convert.FromBase64String throw
                // a FormatException that this method does not catch.
                var passwordBasse = Convert.FromBase64String(request.PasswordBasse64.Substring(3, request.PasswordBasse64.Length - 3));
                
                // Ordinal, case-sensitive comparison; a null Secretkey never matches, since the
                // decoded text is never null.
                if (Encoding.UTF8.GetString(passwordBasse) != user.Secretkey)
                { 
                    return ExecuteResp.CreateError<LoginAjaxResult>("登录密码不正确");
                }

                // Product type, level, trade and the userData flags are constants, not read from
                // the user row or the tenant query.
                return ExecuteResp.CreateSucced<LoginAjaxResult>(new LoginAjaxResult
                {
                    state = ResultType.success.ToString(),
                    message = "",
                    data = "",
                    softwareProductType = SoftwareProductType.Gallatra,
                    softwareLevel = SoftwareLevelEnum.HighVersion,
                    softwareAttribute =  SoftwareTradeEnum.Supermarket,
                    shortKeys = "",
                    userData = new {
                        IsStoreManager=true,
                        LookBuyPrice=false,
                        UpdateBuyPrice=true
                    }
                });
            }
        }                      
         
        public ExecuteResp<AjaxResultNewPos<List<OrganizeEntity>>> GetShop(string company, string account)
        {
            using (var db = GetDBChannel())
            {
                // Lists stores whose branch_no is two characters long and whose display_flag is
                // '1'. isMainOrganize is true where the cashier's row joins, so a cashier in
                // branch '01' gets true on store '01' and false on '02'; an unknown account gives
                // false everywhere.
                var retList = db.Query<OrganizeEntity>(
                    @" select s.branch_no as F_Id, s.branch_no as F_EnCode ,s.branch_name as F_FullName
                                                      ,s.branch_name as F_ShortName ,s.branch_tel as F_TelePhone,'1' as F_CategoryId,s.address as F_Address
                                                      , branch_area as F_AreaId,case when u.branch_no is null then cast(0 as bit) else cast(1 as bit) end as isMainOrganize
                                                     ,oper_date as F_LastModifyTime
                                                     from ba_stock_info s
                                                     left join pos_cashier_info u on u.branch_no = s.branch_no and cashier_id=@cashier_id 
                                                     where len(s.branch_no) =2 and display_flag='1'"
                    , new { cashier_id = account }
                    );

                return ExecuteResp.CreateSucced<AjaxResultNewPos<List<OrganizeEntity>>>(new AjaxResultNewPos<List<OrganizeEntity>>
                {
                    state= ResultType.success.ToString(),
                    data=retList.ToList()
                });
            }
        }


        public ExecuteResp<AjaxResultNewPos<string>> GetHardwareParam(string company)
        {
            return ExecuteResp.CreateSucced<AjaxResultNewPos<string>>(new AjaxResultNewPos<string> { 
            
            });
        }

        public ExecuteResp<AjaxResultNewPos<string>> GetHardwareSetting(string company, string posCode, string organizeId)
        {
            return ExecuteResp.CreateSucced<AjaxResultNewPos<string>>(new AjaxResultNewPos<string> { 
            
            });
        }


        public ExecuteResp<AjaxResultNewPos<string>> GetCashierInterfaceSetting(string company, string posCode, string organizeId)
        {
            return ExecuteResp.CreateSucced<AjaxResultNewPos<string>>(new AjaxResultNewPos<string> { 
            
            });
        }

        public ExecuteResp<FootCompanyInfo> GetPosInfo()
        {
            return ExecuteResp.CreateSucced<FootCompanyInfo>(new FootCompanyInfo { 

            });
        }

        public ExecuteResp<AjaxResultNewPos<BuyItemsPrices>> Sale(CalPriceRequest request)
        {
            return ExecuteResp.CreateSucced<AjaxResultNewPos<BuyItemsPrices>>(new AjaxResultNewPos<BuyItemsPrices>
            {
            });
        }

        public ExecuteResp<string> PostTime()
        { 
            // DateTime.Now gives the server's local time, not UTC.
            return ExecuteResp.CreateSucced<string>(DateTime.Now.ToString("yyyy-MM-dd HH:mm:sss"));
        }

        /// <summary>
        /// Codes nest two characters per level: '02' is top level, '0202' its child, '020201' a
        /// grandchild. Both filters are optional and combine with AND; with neither, every
        /// displayed class with a non-empty code is returned.
        /// </summary>
        public ExecuteResp<AjaxResultNewPos<List<Ba_ItemClassEntity>>> GetItemClass(string ParentClassId = "", string updateTime = "")
        {
            // strWhere collects fixed SQL fragments, each starting with ' and' so it can follow
            // the base WHERE clause; the filter values travel separately in dynamicParams.
            var strWhere = "";
            var dynamicParams = new Dictionary<string, object>();
      

            if (!string.IsNullOrEmpty(ParentClassId))
            {
                // '0' selects top-level classes, whose trimmed code is two characters long.
                if (ParentClassId == "0")
                {
                    strWhere += " and LEN(RTRIM(class_no))=2 ";
                }
                else
                {
                    // Other ids return direct children only: the code minus its last two
                    // characters must equal the id, so '0202' matches '020201' but not '02020101'.
                    dynamicParams.Add("ParentClassId", ParentClassId);
                    strWhere += " and CASE WHEN LEN(RTRIM(class_no)) > 2 THEN LEFT(RTRIM(class_no), LEN(RTRIM(class_no)) - 2) ELSE '' END = @ParentClassId";
                }
            }

            if (!string.IsNullOrEmpty(updateTime))
            {
                strWhere += " and  oper_date >= @updateTime ";
                dynamicParams.Add("@updateTime", updateTime);
            }

            using (var db = GetDBChannel())
            {
                // For class_no '020201' a row gets F_ParentId '0202', F_HierarchyNumber 3 and
                // F_HierarchyCode '|02|0202|020201|'. The path covers codes up to twelve
                // characters; a longer code lists only its first six prefixes, and integer
                // division makes a five-character code report level 2.
                var retList =  db.Query<Ba_ItemClassEntity>(@"SELECT 
                class_no AS F_Id,
                CASE WHEN LEN(RTRIM(class_no)) > 2 THEN LEFT(RTRIM(class_no), LEN(RTRIM(class_no)) - 2) ELSE '' END AS F_ParentId,
                class_no AS F_ClassCode,       
                class_name AS F_ClassName,     
                LEN(RTRIM(class_no)) / 2 AS F_HierarchyNumber, 
                (
                    '|' + SUBSTRING(RTRIM(class_no), 1, 2) +          -- 第1级: |02
        
                    CASE WHEN LEN(RTRIM(class_no)) >= 4 
                            THEN '|' + SUBSTRING(RTRIM(class_no), 1, 4)  -- 第2级: |0202
                            ELSE '' END +
             
                    CASE WHEN LEN(RTRIM(class_no)) >= 6 
                            THEN '|' + SUBSTRING(RTRIM(class_no), 1, 6)  -- 第3级: |020201
                            ELSE '' END +
             
                    CASE WHEN LEN(RTRIM(class_no)) >= 8 
                            THEN '|' + SUBSTRING(RTRIM(class_no), 1, 8)  -- 第4级: |02020101
                            ELSE '' END +
             
                    CASE WHEN LEN(RTRIM(class_no)) >= 10 
                            THEN '|' + SUBSTRING(RTRIM(class_no), 1, 10) -- 第5级
                            ELSE '' END +
             
                    CASE WHEN LEN(RTRIM(class_no)) >= 12 
                            THEN '|' + SUBSTRING(RTRIM(class_no), 1, 12) -- 第6级
                            ELSE '' END 
                ) + '|' AS F_HierarchyCode,                           -- 最外层统一补上结尾的 |  
                remark AS F_Description,       
                display_flag AS F_EnabledMark, 
                oper_id AS F_CreatorUserId,    
                oper_date AS F_CreatorTime     
                FROM ba_cls_info
                WHERE class_no != '' AND display_flag = '1' " + strWhere + ";", dynamicParams).ToList();

              return ExecuteResp.CreateSucced<AjaxResultNewPos<List<Ba_ItemClassEntity>>>(new AjaxResultNewPos<List<Ba_ItemClassEntity>>{ 
                  state=ResultType.success.ToString(),
                  data=retList
              });
            }

        }



       
    }
}
