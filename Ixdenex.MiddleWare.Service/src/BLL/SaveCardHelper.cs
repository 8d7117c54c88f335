/*
 * Looks up a stored-value or member card by its ID and fills a W82SaveCardInfo with its details, a
 * success flag in State and a failure text in Message. GetSaveCardInfo maps the configured product
 * type to a sale type and picks one of two readers: one queries Card_Info, the other queries
 * VIPINFO. Each reader opens its own connection and copies the first matching row into the value
 * passed by ref. Exceptions inside a reader are logged and returned as a failed result, not
 * rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service.BLL
{
	public partial class SaveCardHelper
	{
		/// <summary>
		/// Returns the filled card info; a product type that matches no case gets State false and a
		/// product-type error message without any database access.
		/// </summary>
		public static W82SaveCardInfo GetSaveCardInfo(string cardId)
		{
			// Starts from the default value, so any field a reader does not set keeps its default,
			// for example every field but State and Message when the card is not found.
			W82SaveCardInfo result = default(W82SaveCardInfo);
			// The configured product type is cast to int for Product.SaleType, and the returned
			// type decides which table is queried.
			switch (Product.SaleType((int)GlobalHelper._Global._MiddleWareArgs.ProductType))
			{
			case Product.ProductType.Retail:
			case Product.ProductType.Chain:
			case Product.ProductType.City:
			case Product.ProductType.Enterprise:
			case Product.ProductType.RetailDealer:
			case Product.ProductType.ChainDealer:
			case Product.ProductType.PaperPos:
			case Product.ProductType.CityDealer:
			case Product.ProductType.Enterprise2:
				// These product types keep balances in Card_Info.
				SaveCardHelper.GetSavingCardInfo(ref result, cardId);
				break;
			case Product.ProductType.Restaruant:
			case Product.ProductType.Fast:
			case Product.ProductType.RestarauntDealer:
			case Product.ProductType.Milk:
			case Product.ProductType.Supermarket:
			case Product.ProductType.FootShop:
				// These product types keep member accounts in VIPINFO.
				SaveCardHelper.GetVipAccountInfo(ref result, cardId);
				break;
			default:
				result.State = false;
				result.Message = "判断产品类型,发生错误";
				break;
			}
			return result;
		}

		/// <summary>
		/// The card ID is typed object and goes unchanged into the SQL parameter, so the database
		/// does any conversion.
		/// </summary>
		private static void GetSavingCardInfo(ref W82SaveCardInfo cardInfo, object cardId)
		{
			try
			{
				using (IDbConnection MyConnection = GlobalHelper._Global._MiddleWareArgs.GetPosMainCon())
				{
					MyConnection.Open();
					// Columns are read by position below: 0 card ID, 1 name, 3 and 4 start and end
					// dates, 5 balance, 6 phone. CardLevel and state are selected but not read.
					using (IDataReader rdr = GlobalHelper._Global._MiddleWareArgs.ExecuteReader(MyConnection, "SELECT CardID,CardName,CardLevel,startDate,endDate,surplusMoney,telphone,[state] FROM Card_Info Where cardID=@cardID", new IDbDataParameter[]
					{
						new SqlParameter("@cardID", cardId)
					}))
					{
						// Only the first row is read; any further rows with the same card ID are
						// ignored.
						if (rdr.Read())
						{
							cardInfo.CardNo = rdr[0].ToString();
							if (!rdr.IsDBNull(1))
							{
								cardInfo.CardName = rdr[1].ToString();
							}
							if (!rdr.IsDBNull(6))
							{
								cardInfo.Mobile = rdr[6].ToString();
							}
							if (!rdr.IsDBNull(3))
							{
								cardInfo.StartDate = rdr.GetDateTime(3);
							}
							if (!rdr.IsDBNull(4))
							{
								cardInfo.EndDate = rdr.GetDateTime(4);
							}
							decimal curRemain;
							// The balance column is cast to string before parsing, so a DBNull or
							// non-string value throws and ends in the catch. A value of "125.50"
							// gives 125.50 and State true; "abc" gives State false, but the fields
							// already copied remain set.
							if (decimal.TryParse((string)rdr[5], out curRemain))
							{
								cardInfo.ResidualAmount = curRemain;
								cardInfo.State = true;
							}
							else
							{
								cardInfo.Message = "会员卡余额格式错误";
								cardInfo.State = false;
							}
						}
						else
						{
							// No matching row is reported as an unknown card number.
							cardInfo.State = false;
							cardInfo.Message = "没有该卡号";
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The full exception goes only to the log; the caller sees State false and a
				// generic message.
				LogHelper.Error("SaveCardHelper", "GetSavingCardInfo Catch异常:" + ex.ToString());
				cardInfo.State = false;
				cardInfo.Message = "获取会员卡信息发生异常";
			}
		}

		private static void GetVipAccountInfo(ref W82SaveCardInfo cardInfo, object cardId)
		{
			try
			{
				using (IDbConnection MyConnection = GlobalHelper._Global._MiddleWareArgs.GetPosMainCon())
				{
					MyConnection.Open();
					// Every index below is a position in this column list, so inserting or
					// reordering a column shifts all reads after it.
					using (IDataReader rdr = GlobalHelper._Global._MiddleWareArgs.ExecuteReader(MyConnection, "SELECT CardID,VipName,Tel,AccountNo,AccountName,CardType,VipAddress,Vehicle,Workspace,LicNo,BirthdayType,Birthday,BirthdayYL,VipSex,Income,Interests,VipZip,VipEmail,VipIDNo,SalesmanNo,Parentvip,ResidualAmount,ResidualIntegral,VipStatus,VipConsAmount,VipConsCount,VipTax,VipAdjustIntegral,InitAmount,PaidAmount,AddAmount,Other1,Other2,Other3,LastUpgrade,LastDate,VipTelphone,CreateDate,OperID,CreateShopType,CreateID,CreateBranch,AcceptMessage,Num1,Num2,Num3 FROM [VIPINFO] where cardID=@cardID", new IDbDataParameter[]
					{
						new SqlParameter("@cardID", cardId)
					}))
					{
						if (rdr.Read())
						{
							cardInfo.CardNo = rdr[0].ToString();
							if (!rdr.IsDBNull(1))
							{
								cardInfo.CardName = rdr[1].ToString();
							}
							if (!rdr.IsDBNull(2))
							{
								cardInfo.Mobile = rdr[2].ToString();
							}
							if (!rdr.IsDBNull(3))
							{
								cardInfo.AccountNo = rdr[3].ToString();
							}
							if (!rdr.IsDBNull(5))
							{
								cardInfo.CardType = rdr[5].ToString();
							}
							if (!rdr.IsDBNull(11))
							{
								cardInfo.Birthday = rdr.GetDateTime(11);
							}
							if (!rdr.IsDBNull(12))
							{
								cardInfo.BirthdayYL = rdr[12].ToString();
							}
							// Read without a null check, so a NULL or non-integer value throws and
							// the whole lookup becomes a failure even though earlier fields were
							// filled.
							cardInfo.ResidualIntegral = rdr.GetInt32(22);
							decimal Remain;
							// State is decided here from the balance parse, yet the remaining
							// columns are still read afterwards; an exception in any of them sets
							// State back to false.
							if (decimal.TryParse((string)rdr[21], out Remain))
							{
								cardInfo.ResidualAmount = Remain;
								cardInfo.State = true;
							}
							else
							{
								cardInfo.Message = "会员卡余额格式错误";
								cardInfo.State = false;
							}
							if (!rdr.IsDBNull(13))
							{
								cardInfo.VipSex = rdr[13].ToString();
							}
							if (!rdr.IsDBNull(18))
							{
								cardInfo.VipIDNo = rdr[18].ToString();
							}
							if (!rdr.IsDBNull(10))
							{
								cardInfo.BirthdayType = rdr[10].ToString();
							}
							if (!rdr.IsDBNull(36))
							{
								cardInfo.VipTelphone = rdr[36].ToString();
							}
							if (!rdr.IsDBNull(42))
							{
								cardInfo.AcceptMessage = rdr[42].ToString();
							}
							if (!rdr.IsDBNull(6))
							{
								cardInfo.VipAddress = rdr[6].ToString();
							}
							if (!rdr.IsDBNull(16))
							{
								cardInfo.VipZip = rdr[16].ToString();
							}
							if (!rdr.IsDBNull(17))
							{
								cardInfo.VipEmail = rdr[17].ToString();
							}
							if (!rdr.IsDBNull(19))
							{
								cardInfo.SalesManNo = rdr[19].ToString();
							}
							if (!rdr.IsDBNull(20))
							{
								cardInfo.ParentVip = rdr[20].ToString();
							}
							if (!rdr.IsDBNull(7))
							{
								cardInfo.Vehicle = rdr[7].ToString();
							}
							if (!rdr.IsDBNull(14))
							{
								cardInfo.Income = rdr[14].ToString();
							}
							if (!rdr.IsDBNull(15))
							{
								cardInfo.Interests = rdr[15].ToString();
							}
							if (!rdr.IsDBNull(8))
							{
								cardInfo.Workspace = rdr[8].ToString();
							}
							if (!rdr.IsDBNull(23))
							{
								cardInfo.VipStatus = rdr[23].ToString();
							}
							// These integer columns, like those at 43 to 45, are read without null
							// checks.
							cardInfo.VipTax = rdr.GetInt32(26);
							cardInfo.VipConsAmount = rdr.GetInt32(24);
							cardInfo.VipConsCount = rdr.GetInt32(25);
							cardInfo.VipAdjustIntegral = rdr.GetInt32(27);
							cardInfo.InitAmount = rdr.GetInt32(28);
							cardInfo.PaidAmount = rdr.GetInt32(29);
							if (!rdr.IsDBNull(30))
							{
								cardInfo.AddAmount = rdr[30].ToString();
							}
							if (!rdr.IsDBNull(35))
							{
								cardInfo.LastDate = rdr.GetDateTime(35);
							}
							cardInfo.Num1 = rdr.GetInt32(43);
							cardInfo.Num2 = rdr.GetInt32(44);
							cardInfo.Num3 = rdr.GetInt32(45);
							if (!rdr.IsDBNull(31))
							{
								cardInfo.Other1 = rdr[31].ToString();
							}
							if (!rdr.IsDBNull(32))
							{
								cardInfo.Other2 = rdr[32].ToString();
							}
							if (!rdr.IsDBNull(33))
							{
								cardInfo.Other3 = rdr[33].ToString();
							}
							if (!rdr.IsDBNull(39))
							{
								cardInfo.CreateShoptype = rdr[39].ToString();
							}
							if (!rdr.IsDBNull(41))
							{
								cardInfo.CreateBranch = rdr[41].ToString();
							}
							if (!rdr.IsDBNull(40))
							{
								cardInfo.CreateID = rdr[40].ToString();
							}
							if (!rdr.IsDBNull(37))
							{
								cardInfo.CreateDate = rdr.GetDateTime(37);
							}
							if (!rdr.IsDBNull(34))
							{
								cardInfo.LastUpgrade = rdr[34].ToString();
							}
							if (!rdr.IsDBNull(38))
							{
								cardInfo.OperID = rdr[38].ToString();
							}
							// OperDate is filled only when the reader returns more than 47
							// columns.
							if (rdr.FieldCount > 47 && !rdr.IsDBNull(47))
							{
								cardInfo.OperDate = rdr.GetDateTime(47);
							}
						}
						else
						{
							// No matching member row is reported as an unknown card number.
							cardInfo.State = false;
							cardInfo.Message = "没有该卡号";
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Same handling as the Card_Info reader: log the exception, mark failure, return a
				// generic message.
				LogHelper.Error("SaveCardHelper", "GetVipAccountInfo Catch异常:" + ex.ToString());
				cardInfo.State = false;
				cardInfo.Message = "获取会员卡信息发生异常";
			}
		}
	}
}
