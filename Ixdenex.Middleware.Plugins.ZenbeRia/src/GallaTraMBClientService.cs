/*
 * Signs users in against a SQL Server back-office database and returns a login profile for the
 * client contract: the account, a branch list, packed permission flags and saved screen layouts.
 * It also stores layouts and looks up users. Login and LoginNew both call LoginThis, which picks
 * one of three SQL queries by edition and reads the account into uiData with Dapper. LoginThis
 * then checks the enabled flag and, unless binding, the password, and passes the open connection
 * to GetLoginResult. GetLoginResult loads branches and the tenant name on that connection, packs
 * rights through ErpUserFlags and GetUserFlags, and gets layouts through GetLayouts. Every public
 * method that touches the database opens its own connection from the stored connection string.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data.SqlClient;
using Ixdenex.ZenbeRia.Abstracts.ClientContracts;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Serilog;
using Ixdenex.ZenbeRia.DomainModels;
using Ixdenex.ZenbeRia.Abstracts;
using Ixdenex.Abstracts;
using Ixdenex.ZenbeRia.SystemModels;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    public class GallaTraMBClientService : IMBClientService
    {
        /// <summary>
        /// Set only by the constructor; each database call builds a new SqlConnection from it
        /// rather than sharing one across calls.
        /// </summary>
        private string ConnectionString;
        /// <summary>
        /// Copied unchanged into LoginResult.SysType for every successful login.
        /// </summary>
        private SystemType systemType;

        public GallaTraMBClientService(SystemType sysType, string _ConnectionString)
        {
            systemType = sysType;
            ConnectionString = _ConnectionString;
        }

        #region IMBClientService members

        /// <summary>
        /// Branches are not served on their own here; they reach the client only inside the
        /// LoginResult built by GetLoginResult.
        /// </summary>
        public Task<AjaxResp<TenantBranch[]>> GetBranches(string tenantKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Passes no edition, so LoginThis takes its default of Enterprise and runs the operator
        /// query with a password check unless IsBind is set.
        /// </summary>
        public async Task<LoginResult> Login(string tenantId, string usrCode, string pwd, bool IsBind = false)
        {
            return await LoginThis(tenantId, usrCode, pwd, IsBind);
        }

        /// <summary>
        /// The edition picks which account table is queried; a null edition leaves LoginThis on the
        /// operator query.
        /// </summary>
        public async Task<LoginResult> LoginNew(string tenantId, string usrCode, string pwd, bool IsBind = false, ZenbeRiaEdition? edition = ZenbeRiaEdition.Enterprise)
        {
            return await LoginThis(tenantId, usrCode, pwd, IsBind,edition);
        }

        /// <summary>
        /// Operator login query. An empty or null see_gross counts as '0', which sets
        /// hasClassRights, hasSupRights, specSupRights and hasZhuanGuiCtl and gives
        /// AuthorizedItemDataType 0. 'C' sets specClassRights, 'S' sets specSupRights and
        /// AuthorizedCustomerType, and 'T' sets hasZhuanGuiCtl. Members of the role named as system
        /// administrator, or users with no sys_user_ckbranch rows, get the branch from the
        /// g_branch_no option. Others get their first checked branch. The inner join means a user
        /// without a parent row of role type returns no row.
        /// </summary>
        const string loginSql = @"
                declare @g_branch_no varchar(4) ,@hasckbranch char(1),@gbranch_name varchar(30)
                if exists (select 1 from sys_user_ckbranch where oper_id= @uid)
                    set @hasckbranch = '1'
                else
                    set @hasckbranch='0'
                select @g_branch_no = system_value from sys_option where system_id = 'g_branch_no';
                select @gbranch_name = branch_name from ba_stock_info where branch_no=@g_branch_no
                select 
                u.oper_id uid,
                u.oper_name name,
                u.oper_pw pwd,
                dbo.uf_enptyzz(u.oper_pw,1) secretKey,
                case when u.oper_status ='正常' then cast(1 as bit) else cast(0 as bit) end as enable,
                case when r.oper_name ='系统管理员' then cast(1 as bit) else cast(0 as bit) end as isAdmin,               
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' then cast(1 as bit) else cast(0 as bit) end as hasClassRights,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = 'C' then cast(1 as bit) else cast(0 as bit) end  as specClassRights,
                cast(1 as bit)  as shopRights,
                cast(u.see_inprice as bit) viewBuyPrice,
                cast(1 as bit) updateBuyPrice,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' then cast(1 as bit) else cast(0 as bit) end as hasSupRights,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' or u.see_gross='S' then cast(1 as bit) else cast(0 as bit) end as specSupRights,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' or u.see_gross='T' then cast(1 as bit) else cast(0 as bit) end hasZhuanGuiCtl,
                u.oper_id as F_Account,
                case when r.oper_name ='系统管理员' or @hasckbranch <> '1' then @g_branch_no else (select top 1 rtrim(branch_no) from sys_user_ckbranch b1 where u.oper_id = b1.oper_id) end as orgId,
                case when r.oper_name ='系统管理员' or @hasckbranch <> '1' then @g_branch_no else (select top 1 rtrim(branch_no) from sys_user_ckbranch b1 where u.oper_id = b1.oper_id) end as orgCode,
                case when r.oper_name ='系统管理员' or @hasckbranch <> '1' then @gbranch_name else (select top 1 branch_name from sys_user_ckbranch b1 inner join ba_stock_info s on b1.branch_no = s.branch_no and u.oper_id = b1.oper_id) end as orgName,
                case when not exists (SELECT 1 FROM sys_user_ckbranch cb WHERE u.oper_id = cb.oper_id ) or r.oper_name ='系统管理员' then 0 else 1 end F_AuthOrganizeType,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' then 0 else 1 end AuthorizedItemDataType,
                case when case when isnull(u.see_gross,'') ='' then '0' else u.see_gross end = '0' or u.see_gross='S' then cast(1 as bit) else cast(0 as bit) end as AuthorizedCustomerType,
                 0 as SystemProductType,
                 '' as F_SoftwareAttribute
            FROM sys_user_info u 
            inner join sys_user_info r on u.parent_id = r.oper_id and r.oper_type = '角色'
            WHERE u.oper_type = '用户'
            and u.oper_id = @uid ";
        /// <summary>
        /// Supplier login query over ba_sup_info. The rights columns are fixed constants and the
        /// org is always the g_branch_no branch. Only this query fills the BindSupper columns and
        /// CooperationType. Here secretKey is the raw mobile_no column, so LoginThis compares the
        /// decoded password with that value.
        /// </summary>
        const string loginSuppSql = @"
            declare @g_branch_no varchar(4),@gbranch_name varchar(30)
                select @g_branch_no = system_value from sys_option where system_id = 'g_branch_no';
                select @gbranch_name = branch_name from ba_stock_info where branch_no=@g_branch_no
                SELECT rtrim(u.sup_no) as BindSupperId,
                rtrim(u.sup_no) as BindSupperCode,
                u.sup_name as BindSupperName,
                cast(u.sale_type as int) as CooperationType,
                rtrim(u.sup_no) uid,
                u.sup_name name,
                u.mobile_no secretKey ,
                dbo.uf_enptyzz(u.mobile_no,1) pwd,
                case when u.display_flag ='1' then cast(1 as bit) else cast(0 as bit) end as enable,
                cast(0 as bit)  as isAdmin,               
                cast(1 as bit)  as hasClassRights,
                cast(0 as bit)  as specClassRights,
                cast(1 as bit)  as shopRights,
                cast(1 as bit) viewBuyPrice,
                cast(1 as bit) updateBuyPrice,
                cast(1 as bit)  as hasSupRights,
                cast(1 as bit)  as specSupRights,
                cast(0 as bit) hasZhuanGuiCtl,
                rtrim(u.sup_no) as F_Account,
                @g_branch_no as orgId,
                @g_branch_no as orgCode,
                @gbranch_name as orgName,
                0 as F_AuthOrganizeType,
                1 as AuthorizedItemDataType,
                1 as AuthorizedCustomerType,
                0 as SystemProductType,
                '' as F_SoftwareAttribute
            FROM ba_sup_info u 
            WHERE u.sup_no = @uid ";

        /// <summary>
        /// Mobile POS cashier query. It grants only shopRights and takes the org from the cashier's
        /// own branch_no. The left join keeps cashiers whose branch has no ba_stock_info row, with
        /// a null orgName.
        /// </summary>
        const string loginMobilePos = @"SELECT 
            rtrim(u.cashier_id) as uid,
            rtrim(u.cashier_name) as name,
            u.cashier_pw as pwd,
            dbo.uf_enptyzz(u.cashier_pw,1) secretKey,
            case when u.cashier_status ='正常' then cast(1 as bit) else cast(0 as bit) end as enable,
            cast(0 as bit) as isAdmin,
            cast(0 as bit) as hasClassRights,
            cast(0 as bit) as specClassRights,
            cast(1 as bit) as shopRights,
            cast(0 as bit) as viewBuyPrice,
            cast(0 as bit) as updateBuyPrice,
            cast(0 as bit) as hasSupRights,
            cast(0 as bit) as specSupRights,
            cast(0 as bit) as hasZhuanGuiCtl,
            rtrim(u.cashier_id) as F_Account,
            u.branch_no as orgId,
            u.branch_no as orgCode,
            s.branch_name as orgName,
            0 as F_AuthOrganizeType,
            0 AuthorizedItemDataType,
            cast(0 as bit) as AuthorizedCustomerType,
            0 as SystemProductType,
            '' as F_SoftwareAttribute       
            FROM pos_cashier_info u
            left join ba_stock_info s on u.branch_no = s.branch_no
            WHERE u.cashier_id = @uid";

        /// <summary>
        /// Shared login path. It returns an error LoginResult instead of throwing, covering a
        /// missing user, a disabled user, a missing or malformed password and any exception.
        /// </summary>
        private async Task<LoginResult> LoginThis(string tenantId, string usrCode, string pwd, bool IsBind = false, ZenbeRiaEdition? edition = ZenbeRiaEdition.Enterprise)
        {
            string _loginSql = loginSql;
            // Franchisee, Enterprise, Ecommerce, null and any unlisted edition all keep the
            // operator query. Only Supplier and MobilePos switch to their own queries.
            if(edition!=null)
            { 
                switch(edition)
                {
                    case ZenbeRiaEdition.Franchisee:
                    case ZenbeRiaEdition.Enterprise:
                    case ZenbeRiaEdition.Ecommerce:
                        _loginSql = loginSql;
                        break;
                    case ZenbeRiaEdition.Supplier:
                        _loginSql = loginSuppSql;
                        break;
                    case ZenbeRiaEdition.MobilePos:
                        _loginSql = loginMobilePos;
                        break;
                    default:
                        break;
                }
            }
            uiData ui = null;
            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                try
                {
                    // Every query binds the user code to @uid, and the first row wins. Dapper
                    // fills uiData by matching the column aliases to property names.
                    ui = cn.QueryFirstOrDefault<uiData>(_loginSql, new { uid = usrCode });
                    if (ui == null)
                    {
                        Log.Error("Login 出错：无此用户 " + " tenantId:" + tenantId + "usrCode:" + usrCode + "IsBind:" + IsBind);

                        return await Tasks.FromResult(new LoginResult
                        {
                            State = LogState.Error,
                            ErrorMsg = "无此用户，请先到后台进行授权绑定!",
                        });
                    }
                    if (!ui.enable)
                    {
                        Log.Error("Login 出错：用户已停用 " + " tenantId:" + tenantId + "usrCode:" + usrCode + "IsBind:" + IsBind);
                        return await Tasks.FromResult(new LoginResult
                        {
                            State = LogState.Error,
                            ErrorMsg = "用户已停用"
                        });
                    }

                    // Binding skips the password check entirely, so only existence and the enabled
                    // flag are checked.
                    if (!IsBind)
                    {
                        if (string.IsNullOrEmpty(pwd))
                        {
                            Log.Error("Login 出错：未提供密码 " + " tenantId:" + tenantId + "usrCode:" + usrCode + "IsBind:" + IsBind);
                            return await Tasks.FromResult(new LoginResult
                            {
                                State = LogState.Error,
                                ErrorMsg = "未提供密码"
                            });
                        }
                        // Needs at least six characters because three are stripped from each end
                        // before decoding.
                        if (pwd.Length < 6)
                        {
                            return await Tasks.FromResult(new LoginResult
                            {
                                State = LogState.Error,
                                ErrorMsg = "密码错误"
                            });
                        }
                        // The middle of the password, without its first three and last three
                        // characters, is Base64-decoded as UTF-8 and compared with secretKey. For
                        // example, a 12-character input keeps characters 3 through 8, a
                        // 6-character Base64 body. Malformed Base64 throws and ends in the catch
                        // below.
                        if (Encoding.UTF8.GetString(Convert.FromBase64String(pwd.Substring(3,pwd.Length - 6))) != ui.secretKey)
                        {
                            return await Tasks.FromResult(new LoginResult
                            {
                                State = LogState.Error,
                                ErrorMsg = "密码错误"
                            });
                        }
                    }
                    // The still-open connection is reused for the branch and tenant-name queries.
                    return await GetLoginResult(tenantId, ui, cn,edition);
                }
                catch (Exception ex)
                {
                    // The error message returned to the caller is the full exception text, not
                    // just its message.
                    Log.Error("Login 出错：" + " tenantId:" + tenantId + "usrCode:" + usrCode + "IsBind:" + IsBind + ex.ToString());
                    return await Tasks.FromResult(new LoginResult()
                    {
                        State = LogState.Error,
                        ErrorMsg = ex.ToString()
                    });
                }
                finally
                {
                    cn.Close();
                }
            }
        }

        public async Task<LoginResult> GetLoginResult(string tenantId, uiData ui, SqlConnection cn, ZenbeRiaEdition? edition = ZenbeRiaEdition.Enterprise)
        {
            var branches = new List<TenantBranch>();

            // Administrators and all supplier and mobile POS logins see every branch whose code is
            // exactly two characters long.
            if (ui.isAdmin||edition==ZenbeRiaEdition.Supplier||edition==ZenbeRiaEdition.MobilePos)
            {
                branches = cn.Query<TenantBranch>("select rtrim(branch_no) as Id,branch_no as Code,branch_name as Name from ba_stock_info where len(branch_no) = 2", null).ToList();
            }
            else
            {
                // Other operators see only their checked two-character branches. If they have no
                // sys_user_ckbranch rows at all, they fall back to every two-character branch.
                branches = cn.Query<TenantBranch>(@"if exists (select 1 from sys_user_ckbranch where oper_id = @oper_id) 
                                                    select rtrim(a.branch_no) as Id,a.branch_no as Code,a.branch_name as Name 
                                                    from ba_stock_info a
                                                    inner join sys_user_ckbranch b on a.branch_no = b.branch_no
                                                    where len(a.branch_no) = 2 and b.oper_id = @oper_id
                                                    else select rtrim(a.branch_no) as Id,a.branch_no as Code,a.branch_name as Name 
                                                    from ba_stock_info a where len(a.branch_no) = 2", new { oper_id = ui.uid }).ToList();
            }

            // The tenant display name comes from the BUYER_NAME option. A missing row gives null,
            // which becomes an empty TenantName below.
            object BUYER_NAME = DbHelper.ExecuteScalar(cn, "select system_value from sys_option where system_id = 'BUYER_NAME'");

            ErpUserFlags flags = new ErpUserFlags();
            flags.IsAdmin = ui.isAdmin;
            // Every query selects the constant 1 for shopRights, which maps to ErpShopRights.Self.
            flags.ShopRights = (ErpShopRights)ui.shopRights;
            flags.ViewBuyPrice = ui.viewBuyPrice;
            flags.ChangeBuyPrice = ui.updateBuyPrice;
            flags.HasZhuanGuiCtl = ui.hasZhuanGuiCtl;
            flags.HasClassRights = ui.hasClassRights;
            // The query reports a restricted ("spec") scope, while the flags carry the opposite
            // "all" scope, so the two class values are inverted here and the two supplier values
            // on the next lines.
            flags.AllClassRights = !ui.specClassRights;
            flags.HasSupRights = ui.hasSupRights;
            flags.AllSupRights = !ui.specSupRights;
            // GetLayouts opens its own connection, and its failures come back inside the response
            // rather than as an exception.
            var layoutResp = await GetLayouts(ui.uid);
            var layouts = layoutResp.Data;

            return await Tasks.FromResult(new LoginResult()
            {
                State = LogState.Succed,
                TenantId = tenantId,
                TenantName = BUYER_NAME != null ? BUYER_NAME.ToString() : "",
                UserCode = ui.F_Account,
                UserId = ui.uid,
                UserName = ui.name,
                SysCat = SysCategory.weberp,
                SysType = systemType,
                Flags = GetUserFlags(flags),
                EnumMd5 = SysFeture.GetEnumScriptMd5(),
                Branches = branches.ToArray(),
                Precisions = new Precisions() { Qty = 0, Price = 2, Amount = 2 },

                Layouts = layouts,
                OrgId = ui.orgId,
                OrgCode = ui.orgCode,
                OrgName = ui.orgName,

                BindSupperId = ui.BindSupperId,
                BindSupperCode = ui.BindSupperCode,
                BindSupperName = ui.BindSupperName,
                CooperationType = ui.CooperationType,

                F_AuthOrganizeType = ui.F_AuthOrganizeType,
                AuthorizedItemDataType = ui.AuthorizedItemDataType,
                AuthorizedCustomerType = ui.AuthorizedCustomerType,
                SystemProductType = ui.SystemProductType
            });
        }

        /// <summary>
        /// Row shape shared by the three login queries. The property names must match their column
        /// aliases, and properties a query does not select keep their defaults.
        /// </summary>
        public class uiData
        { 
            public string uid { get; set; }
            public string name { get; set; }
            public string pwd { get; set; }
            public string secretKey { get; set; }
            public bool enable { get; set; }
            public bool isAdmin { get; set; }
            public bool hasClassRights { get; set; }
            public bool specClassRights { get; set; }
            /// <summary>
            /// Nullable because it is read straight from the query column before being cast to the
            /// enum for the flags.
            /// </summary>
            public ErpShopRights? shopRights { get; set; }
            public bool viewBuyPrice { get; set; }
            public bool updateBuyPrice { get; set; }
            public bool hasSupRights { get; set; }
            public bool specSupRights { get; set; }
            public bool hasZhuanGuiCtl { get; set; }
            public string F_Account { get; set; }
            public string orgId { get; set; }
            public string orgCode { get; set; }
            public string orgName { get; set; }
            public int F_AuthOrganizeType { get; set; }
            public int AuthorizedItemDataType { get; set; }
            public int AuthorizedCustomerType { get; set; }
            public int SystemProductType { get; set; }
            public string F_SoftwareAttribute { get; set; }

            /// <summary>
            /// Filled only by the supplier query; operator and cashier logins leave these four
            /// values at null or zero.
            /// </summary>
            public string BindSupperId { get; set; }

            public string BindSupperCode { get; set; }

            public string BindSupperName { get; set; }

            public int CooperationType { get; set; }
        }

        /// <summary>
        /// Values 0 to 2 fit in the two bits that GetUserFlags reserves for shop rights.
        /// </summary>
        public enum ErpShopRights : byte
        {
            All = 0,
            Self = 1,
            Specified = 2
        }

        /// <summary>
        /// Intermediate set of rights that GetUserFlags packs into two integers for the client.
        /// </summary>
        public struct ErpUserFlags
        {
            public bool IsAdmin { get; set; }

            public bool ViewBuyPrice { get; set; }

            public bool ChangeBuyPrice { get; set; }

            public ErpShopRights ShopRights { get; set; }

            public bool HasZhuanGuiCtl { get; set; }

            public bool HasClassRights { get; set; }

            public bool AllClassRights { get; set; }

            public bool HasSupRights { get; set; }

            public bool AllSupRights { get; set; }
        }

        /// <summary>
        /// Packs the rights into two ints. In x, bit 0 is admin, bit 1 is view buy price, bit 2 is
        /// change buy price, bits 3 and 4 hold ShopRights and bit 5 is HasZhuanGuiCtl. In y, bits 0
        /// to 3 hold HasClassRights, AllClassRights, HasSupRights and AllSupRights. For example, an
        /// admin who can view and change buy prices with Self shop rights gives x = 1 + 2 + 4 + 8 =
        /// 15.
        /// </summary>
        public static FlagsData GetUserFlags(ErpUserFlags flags)
        {
            int x = (flags.IsAdmin ? 1 : 0);
            x += (flags.ViewBuyPrice ? 1 : 0) << 1;
            x += (flags.ChangeBuyPrice ? 1 : 0) << 2;
            // Addition works like a bitwise OR here because the fields don't overlap, as long as
            // ShopRights stays within two bits.
            x += ((byte)flags.ShopRights << 3);
            x += flags.HasZhuanGuiCtl ? 1 << 5 : 0;

            // For example, an operator whose see_gross is '0' has HasClassRights, AllClassRights
            // and HasSupRights set, but AllSupRights clear, so y = 1 + 2 + 4 = 7.
            int y = flags.HasClassRights ? 1 : 0;
            y += (flags.AllClassRights ? 1 : 0) << 1;
            y += (flags.HasSupRights ? 1 : 0) << 2;
            y += (flags.AllSupRights ? 1 : 0) << 3;

            return new FlagsData { Ints = new int[] { x, y } };
        }

        public Task<AjaxResp> ValidateAdmin(string tenantKey, string uid,string pwd)
        {
            // Admin validation is not offered by this client; callers get NotSupportedException.
            throw new NotSupportedException();

        }

        /// <summary>
        /// 获取枚举语句定义MD5
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetEnumScriptMd5()
        {
            // Runs synchronously and returns the value already wrapped in a completed task.
            return SysFeture.GetEnumScriptMd5();
        }

        /// <summary>
        /// 获取枚举语句
        /// </summary>
        /// <returns>Json字节数组</returns>
        public Task<byte[]> GetEnumScript()
        {
            // Passes straight through to SysFeture, so the script and the MD5 placed in
            // LoginResult.EnumMd5 come from the same source.
            return SysFeture.GetEnumScript();
        }
        #endregion

        /// <summary>
        /// 获取当前用户的所有的界面布局配置
        /// </summary>
        /// <returns>界面布局硬数据</returns>
        public Task<AjaxResp<Dictionary<string, string>>> GetLayouts(string uid)
        {
            // The aliases Key and Value let Dapper build each KeyValuePair row from the two
            // columns.
            string sql = "select 'Key'=layout_key , 'Value'=layout_config from mbc_layout where userId=@uid";
            try
            {
                using (SqlConnection cn = new SqlConnection(ConnectionString))
                {
                    var layouts = cn.Query<KeyValuePair<string, string>>(sql, new { uid = uid }).ToArray();
                    // Duplicate layout keys for one user make ToDictionary throw, and that ends up
                    // as an error response from the catch.
                    var dic = layouts.ToDictionary(a => a.Key, b => b.Value);

                    return Tasks.FromResult(AjaxResp.CreateSucced(dic));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return Tasks.FromResult(AjaxResp.CreateError<Dictionary<string, string>>(ex.Message));
            }
        }

        /// <summary>
        /// 更新当前用户的界面布局配置
        /// </summary>
        /// <param name="layouts">界面布局配置</param>
        /// <returns></returns>
        public Task<AjaxResp> UpdateLayout(string uid, Dictionary<string, string> layouts)
        {
            // Upsert template per layout entry. The {0} and {1} are filled with parameter names,
            // not values, so keys and configs are always sent as SQL parameters.
            string sql =
@"if not exists (select 1 from mbc_layout where userId=@uid and layout_key=@{0}) insert into mbc_layout(userId, layout_key, layout_config) values(@uid, @{0}, @{1}) 
                               else update mbc_layout set layout_config =@{1} where userId=@uid and layout_key=@{0}";

            StringBuilder sqlBulder = new StringBuilder();
            Dictionary<string, object> arg = new Dictionary<string, object>();
            arg.Add("uid", uid);
            // A running index keeps parameter names unique across entries within the single batch.
            int i = 0;
            // A null dictionary throws here, before the try, so the caller gets the exception
            // instead of an error response.
            foreach (KeyValuePair<string, string> item in layouts)
            {
                string keyStr = "pKey_" + i.ToString();
                string cfgStr = "pCfg_" + i.ToString();
                // For example, two entries produce two upsert statements using @pKey_0/@pCfg_0 and
                // @pKey_1/@pCfg_1, plus the shared @uid, which makes five parameters in all.
                sqlBulder.AppendLine(string.Format(sql, keyStr, cfgStr));
                arg.Add(keyStr, item.Key);
                arg.Add(cfgStr, item.Value);
                i++;
            }

            try
            {
                using (SqlConnection cn = new SqlConnection(ConnectionString))
                {
                    // All entries go to the database as one batch on a single connection.
                    DbHelper.ExecuteNonQuery(cn, sqlBulder.ToString(), arg);
                }

                return Tasks.FromResult(AjaxResp.CreateSucced());
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return Tasks.FromResult(AjaxResp.CreateError(ex.Message));
            }
        }
        /// <summary>
        /// 微信登录
        /// </summary>
        /// <param name="tenantKey"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Task<LoginResult> WxLogin(string tenantKey, string userId)
        {
            // Starts as an error result, so every path except a successful GetLoginResult returns
            // State Error with a message.
            var logRet = new LoginResult() { State = LogState.Error };

            try
            {
                using (SqlConnection cn = new SqlConnection(ConnectionString))
                {
                    // Always uses the operator query whatever the edition, and checks no password,
                    // only existence and the enabled flag.
                    uiData ui = cn.QueryFirstOrDefault<uiData>(loginSql, new { tenantId = tenantKey, uid = userId });
                    if (ui != null)
                    {
                        if (!ui.enable)
                        {
                            logRet.ErrorMsg = "用户已停用";
                        }
                        else
                        {
                            // GetLoginResult runs its queries on cn before its first await, so
                            // they finish before the using block disposes the connection. An await
                            // added ahead of those queries would leave them running on a disposed
                            // connection.
                            return GetLoginResult(tenantKey, ui, cn);
                        }                  
                    }
                    else
                    {
                        logRet.ErrorMsg = "用户不存在";
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                logRet.ErrorMsg = ex.Message;
            }
            return Tasks.FromResult(logRet);
        }

        /// <summary>
        /// 获取老板通流水摘要
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        public Task<AjaxResp<TigerpayDailySumarry[]>> GetTigerpayDailySummaries(TigerpayDailySumarryRequest request)
        {
            // Always succeeds with an empty array and reads no data.
            return Tasks.FromResult(AjaxResp.CreateSucced(new TigerpayDailySumarry[0]));
        }

        /// <summary>
        /// 根据userCode获取userId
        /// </summary>
        /// <param name="tenantKey">租户标识</param>
        ///<param name="userCode">UserCode</param>
        /// <returns></returns>
        public Task<AjaxResp<List<UserInfo>>> GetUser(string tenantKey, string userCode)
        {
            string sql =
            @" select a.oper_id as UserId, a.oper_id as UserCode,a.oper_name as UserName
                    from sys_user_info a  where 1=1 ";
                        // An empty or null user code adds an always-false condition, so the call
                        // succeeds with an empty list instead of returning every user.
                        if (!string.IsNullOrEmpty(userCode))
                        {
                            sql += " and a.oper_id=@userCode";
                        }
                        else
                        {
                            sql += " and 1=0 ";
                        }
            try
            {
                using (SqlConnection cn = new SqlConnection(ConnectionString))
                {
                    // UserId and UserCode both come from oper_id, so for a match they are equal.
                    var dt = cn.Query<UserInfo>(sql, new { tenantId = tenantKey, userCode = userCode }).ToList();
                    return Tasks.FromResult(AjaxResp.CreateSucced(dt));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return Tasks.FromResult(AjaxResp.CreateError<List<UserInfo>>(ex.Message));
            }
        }

        /// <summary>
        /// 客户资料创建
        /// </summary>
        /// <param name="user"></param>
        /// <param name="supplierCode"></param>
        /// <returns></returns>
        public Task<AjaxResp<string>> SupplierGeneration(UserInfo user, string supplierCode)
        {
            // Supplier creation is not offered by this client and always throws.
            throw new NotSupportedException();
        }


    }
}
