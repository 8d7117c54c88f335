/*
 * Turns a JSON transfer order (source branch, receiving branch, totals and item lines) into one
 * SQL script that inserts a WH_ALLOCATE header row and one WH_ALLOCATE_D row per line, all keyed
 * by the SQL variable @sheet_no. Execute deserializes jsondata into the private all_master and
 * all_detail shapes and rejects empty input. It then appends the header insert, the numbered line
 * inserts and a final select of @sheet_no, in that order, separated by CRLF, and runs the script
 * in one call. Text values pass through SqlText before being quoted, while decimals are formatted
 * straight in. Every outcome, success or failure, comes back as a JSON string.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using Globals.Result;

namespace ObmeNia.Service.Request
{
	public class wh_allocate_create_request : base_request, IRequest
	{
		/// <summary>
		/// Shape of the JSON root: the totals arrive as strings and are written quoted into the
		/// header insert, and details must hold at least one line for Execute to go on.
		/// </summary>
		private class all_master
		{
			private string _branch_no;
			private string _branch_no_in;
			private string _total_qty;
			private string _total_amt;
			private all_detail[] _details;

			public string branch_no
			{
				get
				{
					return _branch_no;
				}
				set
				{
					_branch_no = value;
				}
			}

			public string branch_no_in
			{
				get
				{
					return _branch_no_in;
				}
				set
				{
					_branch_no_in = value;
				}
			}

			public string total_qty
			{
				get
				{
					return _total_qty;
				}
				set
				{
					_total_qty = value;
				}
			}

			public string total_amt
			{
				get
				{
					return _total_amt;
				}
				set
				{
					_total_amt = value;
				}
			}

			public all_detail[] details
			{
				get
				{
					return _details;
				}
				set
				{
					_details = value;
				}
			}
		}

		/// <summary>
		/// One JSON line item, whose decimal prices feed both the stored price columns and the
		/// amounts computed in addDetail.
		/// </summary>
		private class all_detail
		{
			private string _item_no;
			private decimal _qty;
			private decimal _wa_out_price;
			private decimal _wa_in_price;
			private decimal _in_price;
			private decimal _sale_price;
			private decimal _wa_price;
			private string _unit_no;

			public string item_no
			{
				get
				{
					return _item_no;
				}
				set
				{
					_item_no = value;
				}
			}

			public decimal qty
			{
				get
				{
					return _qty;
				}
				set
				{
					_qty = value;
				}
			}

			public decimal wa_out_price
			{
				get
				{
					return _wa_out_price;
				}
				set
				{
					_wa_out_price = value;
				}
			}

			public decimal wa_in_price
			{
				get
				{
					return _wa_in_price;
				}
				set
				{
					_wa_in_price = value;
				}
			}

			public decimal in_price
			{
				get
				{
					return _in_price;
				}
				set
				{
					_in_price = value;
				}
			}

			public decimal sale_price
			{
				get
				{
					return _sale_price;
				}
				set
				{
					_sale_price = value;
				}
			}

			public decimal wa_price
			{
				get
				{
					return _wa_price;
				}
				set
				{
					_wa_price = value;
				}
			}

			public string unit_no
			{
				get
				{
					return _unit_no;
				}
				set
				{
					_unit_no = value;
				}
			}
		}

		/// <summary>
		/// Raw JSON the caller sets before Execute, which must deserialize to all_master.
		/// </summary>
		private string m_jsondata;

		public string jsondata
		{
			get
			{
				return m_jsondata;
			}
			set
			{
				m_jsondata = value;
			}
		}

		//
		// 函数: Execute
		// 功能: 执行wh_allocate_create的新增
		// 输入: 空
		// 输出: result
		// 时间: 2025-08-19
		//
		public string Execute()
		{
			string result = null;
			StringBuilder sb_sql = null;
			int row_index = 0;
			//
			try
			{
				all_master obj_all = JsonConvert.DeserializeObject<all_master>(this.jsondata);
				// A missing body, a missing details array or an empty array all give the same
				// no_data failure before any SQL is built.
				if (obj_all == null || obj_all.details == null || obj_all.details.Length == 0)
				{
					IxdenexResult<string> ixdenex_tmp = new IxdenexResult<string>(false, "no_data");
					ixdenex_tmp.ErrKey = "sys_error";
					result = JsonConvert.SerializeObject(ixdenex_tmp);
					return result;
				}
				import_data_request obj_request = new import_data_request();
				obj_request.serial_no = this.serial_no;
				obj_request.oper_id = this.oper_id;
				obj_request.uuid = this.uuid;
				obj_request.SetDbHelper();
				sb_sql = new StringBuilder();
				sb_sql.Append(CreateSheetnoSql());
				sb_sql.Append("\r\n");
				sb_sql.Append(addMaster(obj_all));
				// Line numbers start at 1 and rise by one per detail, in array order.
				row_index = 1;
				all_detail detail;
				for (int i = 0; i < obj_all.details.Length; i++)
				{
					detail = obj_all.details[i];
					sb_sql.Append("\r\n");
					sb_sql.Append(addDetail(detail, row_index));
					row_index++;
				}
				sb_sql.Append("\r\n");
				sb_sql.Append("select @sheet_no as sheet_no;");
				result = JsonConvert.SerializeObject(ObmeNia.Service.Utility.DataService.ExecuteNonQuery(dbHelper, sb_sql.ToString()));
			}
			catch (Exception exp)
			{
				// Any exception, such as malformed JSON or a database error, is logged and
				// returned as a sys_error result carrying the exception message.
				ObmeNia.Service.Tool.Logs.Error("wh_allocate_create_request Execute", exp.Message);

				IxdenexResult<string> ixdenex_tmp = new IxdenexResult<string>(false, exp.Message);
				ixdenex_tmp.ErrKey = "sys_error";
				result = JsonConvert.SerializeObject(ixdenex_tmp);
			}
			return result;
		}

		private string addMaster(all_master obj)
		{
			// FLAG is fixed at 2, and both SHEET_DATE and OPER_TIME use the database now(). The
			// operator comes from the request, not the JSON.
			string sql = String.Format(@"insert into WH_ALLOCATE (SHEET_NO,BRANCH_NO,BRANCH_NO_IN,SHEET_DATE,TOTAL_QTY,TOTAL_AMT,FLAG,OPER_ID,OPER_TIME) 
		values(@sheet_no,'{0}','{1}',now(),'{2}','{3}',2,'{4}',now());", SqlText(obj.branch_no), SqlText(obj.branch_no_in), SqlText(obj.total_qty), SqlText(obj.total_amt), SqlText(this.oper_id));

			return sql;
		}

		private string addDetail(all_detail detail, int line_no)
		{
			// AMT_IN is wa_price times qty and AMT_OUT is wa_out_price times qty, so qty 3 and
			// wa_price 2.5 give AMT_IN 7.5. FEE_OUT and FEE_IN reuse wa_out_price and wa_in_price.
			string sql = String.Format(@"insert into WH_ALLOCATE_D (SHEET_NO,LINE_NO,ITEM_NO,UNIT_NO,QTY,WA_OUT_PRICE,WA_PRICE,AMT_IN,AMT_OUT,SALE_PRICE,WA_IN_PRICE,
	FEE_OUT,FEE_IN) values (@sheet_no,{0},'{1}','{2}',{3},{4},{5},{6},{7},{8},{9},{10},{11});", line_no, SqlText(detail.item_no), SqlText(detail.unit_no), detail.qty, detail.wa_out_price, detail.wa_price, detail.wa_price * detail.qty, detail.wa_out_price * detail.qty, detail.sale_price, detail.wa_in_price, detail.wa_out_price, detail.wa_in_price);
			return sql;
		}

		private static string SqlText(string value)
		{
			// Doubles each backslash and single quote so the value can sit inside a quoted SQL
			// literal, turning O'Neil into O''Neil. Null stays null, which String.Format prints as
			// nothing, giving ''.
			return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "''");
		}

		private string CreateSheetnoSql()
		{
			string sql = @"
";
			return sql;
		}

		//
		// 函数: RequestName
		// 功能: 获取请求的名字
		// 输入: 空
		// 输出: 功能名字
		// 时间: 2025-08-19
		//
		public string RequestName()
		{
			return "wh_allocate_create";
		}
	}
}
