/*
 * Holds one process-wide list of schema-update scripts, filled once by the private constructor and
 * handed out live through Instance.SqlList. Its single entry makes sure the sc_pay_flow table that
 * the front-desk pr_cs_card_pay inserts into exists and has the pay_date, voucher_no and branch_no
 * columns that insert names. Each step first checks sysobjects or syscolumns, so running the
 * script again on an up-to-date database changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Tiger.Utility.DBUpdate;
using Tiger.Utility.Product;

namespace CylaNex.Service
{
    public class SqlDefinitions
    {
        /// <summary>
        /// Same ownership rule as the procedure list: filled here once and shared with every reader
        /// through SqlList.
        /// </summary>
        List<UpdateSqlInfo> _sqllist = new List<UpdateSqlInfo>();

        #region 构造函数将所需操作添加到列表中
        private SqlDefinitions()
        {
            // One script, ExecuteIndex 1, listed for all ten product types, including those whose
            // payment writes vip_salepay_flow instead. The fresh create already has pay_date and
            // voucher_no but not branch_no, so on a new database the first two column checks are
            // skipped and the third always adds branch_no as varchar(8); on an older table each
            // missing column is added on its own.
            _sqllist.Add(new UpdateSqlInfo() { ExecuteIndex = 1, SupportSystems = new ProductType[] { ProductType.Retail, ProductType.VIPCenter, ProductType.NortetecRetail, ProductType.EJournalForDalsatia, ProductType.VIPCenterPlus, ProductType.EJourRetail, ProductType.TigerForDalsatia, ProductType.TigerForMY, ProductType.VIPCenter_Update, ProductType.TigerForIDZA },
                UpdateSQL=@" if not exists(select 1 from sysobjects where name='sc_pay_flow' and type='u')
                    begin

                        create table sc_pay_flow(
                            com_no      int identity(1, 1) not null,
                            oper_date   datetime    not null,
                            card_id     char(20)    not null,
                            pay_amt decimal(14, 4)   not null default(0),
              residual_amt    decimal(14, 4)   null default(0),  
                            pay_date datetime,
                            voucher_no varchar(30),
		                    num1        decimal(14, 4)	null,   
		                    num2        decimal(14, 4)	null,   
		                    num3        decimal(14, 4)	null,   
		                    remark1 varchar(50) null,
                            remark2     varchar(100)    null,
                            remark3     varchar(255)    null  primary key(com_no)
		                    )
	                    create index idx_scpayflow_operdate on sc_pay_flow(oper_date)

                        create index idx_scpayflow_cardid on sc_pay_flow(card_id)
                    end
                    if not exists(select 1 From syscolumns where id = (select id from sysobjects where [name] = 'sc_pay_flow' and type = 'u')
                                and[name] = 'pay_date')
                    begin
                        alter table sc_pay_flow add pay_date datetime
                    end
                    if not exists(select 1 From syscolumns where id = (select id from sysobjects where [name] = 'sc_pay_flow' and type = 'u')
                                and[name] = 'voucher_no')
                    begin
                        alter table sc_pay_flow add voucher_no varchar(30)
                    end
                    if not exists(select 1 From syscolumns where id = (select id from sysobjects where [name] = 'sc_pay_flow' and type = 'u')
                                and[name] = 'branch_no')
                    begin
                        alter table sc_pay_flow add branch_no varchar(8)
                    end"
            });
        }
        #endregion
        #region 实例
        /// <summary>
        /// Built once at type initialization; the constructor is private, so this is the only
        /// instance.
        /// </summary>
        private static SqlDefinitions _instance = new SqlDefinitions();
        public static SqlDefinitions Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<UpdateSqlInfo> SqlList
        {
            get { return _sqllist; }
        }
    }
}
