/*
 * Turns scanned records into sheet rows in the database, one call per scanned item. insertDB picks
 * the tables by the record's nOrginType: codes 1, 3 and 4 write sheet master and detail tables
 * with the prefixes PI, RO and SO, and code 2 writes check tables with PD. The first time a sheet
 * number is seen, it creates the master row and an operator log row; otherwise it adds the item's
 * quantity, and price times amount, onto the existing rows. The DataRow overload first parses a
 * row into a ClsScanInfo, the two name lookups map the same codes to display labels, and DeleteDB
 * empties tblscaninfo. Results are 0 for success and 2 for failure.
 */
namespace Control.STK
{
	using Boundary.EAI;
	using DBAccess.BRATANIA;
	using Entity.STK;
	using System;
	using System.Data;
	using System.Net;

	public class ClsAK9800ScanDataControl
	{
		/// <summary>
		/// Maps codes 0 through 4 to fixed labels; any other code, including a negative one, yields
		/// an empty string.
		/// </summary>
		public static string getJBLLTypeName(int nOrginType)
		{
			string empty = string.Empty;
			int num = nOrginType;
			switch (num)
			{
			case 0:
				empty = "无线枪";
				break;
			case 1:
				empty = "收货";
				break;
			case 2:
				empty = "盘点";
				break;
			case 3:
				empty = "退货";
				break;
			case 4:
				empty = "批发";
				break;
			}
			return empty;
		}

		/// <summary>
		/// Takes the same codes as getJBLLTypeName but returns its own label set, where codes 0, 1
		/// and 3 differ from that method's labels.
		/// </summary>
		public static string getBillName(int nOrginType)
		{
			string empty = string.Empty;
			int num = nOrginType;
			switch (num)
			{
			case 0:
				empty = "SCAN";
				break;
			case 1:
				empty = "入库";
				break;
			case 2:
				empty = "盘点";
				break;
			case 3:
				empty = "出库";
				break;
			case 4:
				empty = "批发";
				break;
			}
			return empty;
		}

		/// <summary>
		/// Overwrites the record's nType with the label for its nOrginType, so an unknown code
		/// leaves nType empty.
		/// </summary>
		public static void update(ClsScanInfo Aobj)
		{
			Aobj.nType = ClsAK9800ScanDataControl.getJBLLTypeName(Aobj.nOrginType);
		}

		/// <summary>
		/// Removes every row of tblscaninfo. Returns 0 when DataExecute returns true, and 2 when it
		/// returns false or throws; a thrown exception is logged together with the statement.
		/// </summary>
		public int DeleteDB()
		{
			string cExeString = string.Empty;
			int result;
			try
			{
				cExeString = "delete from  tblscaninfo";
				if (ClsGlobal.objDataConnect.DataExecute(cExeString))
				{
					result = 0;
				}
				else
				{
					result = 2;
				}
			}
			catch (Exception exception)
			{
				ClsFormInfo.LogError(exception);
				ClsFormInfo.LogInfo(cExeString);
				result = 2;
			}
			return result;
		}

		/// <summary>
		/// Writes one scanned item into the sheet chosen by nOrginType and returns 0 or 2; codes
		/// other than 1 to 4 write nothing and return 0. Each branch builds a sheet number and
		/// looks up its master row. If the row is absent, it inserts a master row and a log row.
		/// Otherwise it updates the detail row for cSelfID and adds to the master total, and it
		/// inserts a new detail row when no update was run or the update returned false. Example:
		/// price 2.5 and amount 4 on a new sheet give sheet_amt and sub_amt of 10; a later scan of
		/// amount 2 makes real_qty 6 and both totals 15.
		/// </summary>
		public static int insertDB(ClsScanInfo Aobj)
		{
			string cExeString = string.Empty;
			string cExeString2 = string.Empty;
			string hostName = Dns.GetHostName();
			DateTime now = DateTime.Now;
			// text is the current time with milliseconds; its first ten characters, the yyyy-MM-dd
			// part, fill the date-only columns.
			string text = now.ToString("yyyy-MM-dd HH:mm:ss.fff");
			// text2 is the same moment thirty days later, used for valid_date and pay_date.
			now = now.AddDays(30.0);
			string text2 = now.ToString("yyyy-MM-dd HH:mm:ss.fff");
			string text3 = string.Empty;
			DataSet dataSet = null;
			bool flag = false;
			bool flag2 = false;
			int result;
			try
			{
				switch (Aobj.nOrginType)
				{
				case 1:
				{
					// The sheet number joins the prefix, today's yyyyMMdd and the bill. Scans of
					// one bill on one day share a sheet, while the same bill on another day starts
					// a new one. The bill text also goes into supcust_no of a new master.
					text3 = "PI" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
					cExeString = " select * from t_pm_sheet_master where sheet_no =" + ClsCommon.GetSqlString(text3);
					dataSet = ClsGlobal.objDataConnect.DataQuery(cExeString);
					// A null result and an empty first table both count as no sheet yet.
					if (dataSet == null || dataSet.Tables[0].Rows.Count <= 0)
					{
						cExeString2 = " INSERT INTO t_pm_sheet_master ( sheet_no, supcust_no, oper_id, valid_date, oper_date, work_date, trans_no, db_no, order_status, branch_no, sale_way, approve_flag, pay_date, sheet_amt ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cBill) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text.Substring(0, 10)) + ", 'PI', '+', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2) + ", ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
						// The results of the master and log inserts are not checked; only the
						// detail write decides the return value.
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						ClsFormInfo.LogInfo(cExeString2);
						cExeString2 = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(hostName) + ",'采购管理' , '采集保存：采购收货单' ,";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ")";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						// flag marks a sheet created in this call. Such a sheet has no detail rows
						// yet, so the update is skipped and the detail insert runs directly.
						flag = true;
					}
					if (flag)
					{
						flag2 = false;
					}
					else
					{
						// Adds this scan's amount to real_qty and large_qty, and price times
						// amount to sub_amt, on the row matching both sheet and item.
						cExeString2 = "update t_pm_sheet_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", large_qty=large_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						cExeString2 = cExeString2 + " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
						flag2 = ClsGlobal.objDataConnect.DataExecute(cExeString2);
						// The master total grows by the same product whatever the detail update
						// returned, so a detail row inserted below is also counted in sheet_amt.
						cExeString2 = "update t_pm_sheet_master set  sheet_amt=sheet_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						ClsFormInfo.LogInfo(cExeString2);
					}
					// flag2 is true only when the detail update ran and DataExecute returned true;
					// in that case the scan is already recorded and no insert follows.
					if (flag2)
					{
						result = 0;
						break;
					}
					cExeString = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, orgi_price, valid_price, order_qty, real_qty, sub_amt, tax, other2, valid_date, large_qty, num3, num2, discount ) VALUES ( ";
					cExeString = cExeString + ClsCommon.GetSqlString(text3) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ", 0.1700, ";
					cExeString = cExeString + ClsCommon.GetSqlString(text.Substring(0, 10)) + ", ";
					cExeString = cExeString + ClsCommon.GetSqlString(text) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.0000, 1) ";
					// The final result reflects only this insert: 0 if DataExecute returns true, 2
					// otherwise.
					result = ((!ClsGlobal.objDataConnect.DataExecute(cExeString)) ? 2 : 0);
					break;
				}
				case 2:
				{
					// The check number carries no date, so one bill maps to one check whatever the
					// day. The linked sheet number starts as the check number with PD replaced by
					// CK; for example, bill 55 gives PD55 and CK55.
					text3 = "PD" + Aobj.cBill;
					string text4 = text3.Replace("PD", "CK");
					cExeString = " select * from t_im_check_master where check_no =" + ClsCommon.GetSqlString(text3);
					dataSet = ClsGlobal.objDataConnect.DataQuery(cExeString);
					if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
					{
						// An existing check keeps the sheet_no stored on its master row, and the
						// detail update and insert then use that instead of the derived CK value.
						text4 = dataSet.Tables[0].Rows[0]["sheet_no"].ToString();
					}
					else
					{
						cExeString2 = " INSERT INTO t_im_check_master ( check_no, sheet_no, trans_no, oper_id, oper_date, branch_no, approve_flag, other3, oper_range, dup_process, check_cls, sheet_amt ) VALUES (";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text4) + ",'CR','1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cStock) + ",  '0', 0.0000, '0','1','',0.0000 )";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						cExeString2 = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(hostName) + ",'仓库管理' , '采集保存：存货盘点单' ,";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ")";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						flag = true;
					}
					if (flag)
					{
						flag2 = false;
					}
					else
					{
						// Check details add the amount to real_qty and recheck_qty only, and the
						// check master has no total to update.
						cExeString2 = "update t_im_check_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", recheck_qty=recheck_qty+" + ClsCommon.GetSqlString(Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text4);
						cExeString2 = cExeString2 + " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
						flag2 = ClsGlobal.objDataConnect.DataExecute(cExeString2);
					}
					if (flag2)
					{
						result = 0;
						break;
					}
					cExeString = "INSERT INTO t_im_check_detail ( item_no, real_qty, recheck_qty, in_price, sale_price, sheet_no, other3 ) VALUES ( ";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.1700, ";
					cExeString = cExeString + ClsCommon.GetSqlString(text4) + ",";
					// The item's price goes into other3, while in_price and sale_price get fixed
					// constants.
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice) + ") ";
					result = ((!ClsGlobal.objDataConnect.DataExecute(cExeString)) ? 2 : 0);
					break;
				}
				case 3:
				{
					// Return sheets use the RO prefix in the same t_pm_sheet tables as receipts.
					// Unlike the receipt branch, the master has no work_date, and pay_date gets
					// only the date part of text2.
					text3 = "RO" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
					cExeString = " select * from t_pm_sheet_master where sheet_no =" + ClsCommon.GetSqlString(text3);
					dataSet = ClsGlobal.objDataConnect.DataQuery(cExeString);
					if (dataSet == null || dataSet.Tables[0].Rows.Count <= 0)
					{
						cExeString2 = " INSERT INTO t_pm_sheet_master ( sheet_no, supcust_no, oper_id, valid_date, oper_date, trans_no, db_no, order_status, branch_no, sale_way, approve_flag, pay_date, sheet_amt ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cBill) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ", 'RO', '+', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2.Substring(0, 10)) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						cExeString2 = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(hostName) + ", '采购管理' , '采集保存：采购退货单' , ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ")";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						flag = true;
					}
					if (flag)
					{
						flag2 = false;
					}
					else
					{
						cExeString2 = "update t_pm_sheet_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", large_qty=large_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						cExeString2 = cExeString2 + " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
						flag2 = ClsGlobal.objDataConnect.DataExecute(cExeString2);
						cExeString2 = "update t_pm_sheet_master set  sheet_amt=sheet_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
					}
					if (flag2)
					{
						result = 0;
						break;
					}
					// This detail row leaves out the other2 and valid_date columns that the
					// receipt branch fills.
					cExeString = "INSERT INTO t_pm_sheet_detail ( sheet_no, item_no, orgi_price, valid_price, order_qty, real_qty, sub_amt, tax, large_qty, num3, num2, discount )  VALUES ( ";
					cExeString = cExeString + ClsCommon.GetSqlString(text3) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ", 0.1700, ";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000, 0.0000, 1) ";
					result = ((!ClsGlobal.objDataConnect.DataExecute(cExeString)) ? 2 : 0);
					break;
				}
				case 4:
				{
					// Wholesale uses the t_wm tables. Its master gets '-' in db_no where the other
					// sheet masters get '+', an empty order_man, and zeros in the four payment
					// columns.
					text3 = "SO" + DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill;
					cExeString = " select * from t_wm_sheet_master where sheet_no =" + ClsCommon.GetSqlString(text3);
					dataSet = ClsGlobal.objDataConnect.DataQuery(cExeString);
					if (dataSet == null || dataSet.Tables[0].Rows.Count <= 0)
					{
						cExeString2 = " INSERT INTO t_wm_sheet_master ( sheet_no, supcust_no, order_man, oper_id, valid_date, oper_date, trans_no, db_no, order_status, branch_no, sale_way, approve_flag, pay_date, sheet_amt , all_s_pay, now_s_pay, credit_amt, paid_amt) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cBill) + ",'','1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",  'SO', '-', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.cStock) + ", 'A', '0',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text2.Substring(0, 10)) + ",";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ",0.0000 ,0.0000,0.0000 , 0.00)";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						cExeString2 = "INSERT INTO t_sys_operator_log ( oper_date , oper_id , computer_name , trans_no , description , memo ) VALUES ( ";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text) + ",'1001',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(hostName) + ", '批发管理' , '保存：批发销售单',";
						cExeString2 = cExeString2 + ClsCommon.GetSqlString(text3) + ")";
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
						flag = true;
					}
					if (flag)
					{
						flag2 = false;
					}
					else
					{
						cExeString2 = "update t_wm_sheet_detail set real_qty=real_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", large_qty=large_qty+" + ClsCommon.GetSqlString(Aobj.nAmount) + ", sub_amt=sub_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						cExeString2 = cExeString2 + " and  item_no=" + ClsCommon.GetSqlString(Aobj.cSelfID);
						flag2 = ClsGlobal.objDataConnect.DataExecute(cExeString2);
						cExeString2 = "update t_wm_sheet_master set  sheet_amt=sheet_amt+" + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount);
						cExeString2 = cExeString2 + " where sheet_no=" + ClsCommon.GetSqlString(text3);
						ClsGlobal.objDataConnect.DataExecute(cExeString2);
					}
					if (flag2)
					{
						result = 0;
						break;
					}
					// The price fills both valid_price and num2, cost_price is zero, and the date
					// part of text goes into other3.
					cExeString = "INSERT INTO t_wm_sheet_detail ( sheet_no, item_no, order_qty, real_qty, num3, orgi_price, valid_price, tax, other3, large_qty, cost_price, num2, sale_discount, sub_amt )  VALUES ( ";
					cExeString = cExeString + ClsCommon.GetSqlString(text3) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.cSelfID) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000,0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice) + ", 0.1700, ";
					cExeString = cExeString + ClsCommon.GetSqlString(text.Substring(0, 10)) + ",";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nAmount) + ", 0.0000,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice) + ",1,";
					cExeString = cExeString + ClsCommon.GetSqlString(Aobj.nPrice * Aobj.nAmount) + ")";
					result = ((!ClsGlobal.objDataConnect.DataExecute(cExeString)) ? 2 : 0);
					break;
				}
				default:
					result = 0;
					break;
				}
			}
			catch (Exception exception)
			{
				// The log records cExeString, which holds the master lookup or the detail insert,
				// not the master, log or update statements kept in cExeString2.
				ClsFormInfo.LogError(exception);
				ClsFormInfo.LogInfo(cExeString);
				result = 2;
			}
			return result;
		}

		/// <summary>
		/// Builds a ClsScanInfo from the row's OrginType, Bill, SelfID, Barcode, Stock, Price and
		/// Amount columns. int.Parse and double.Parse run outside the other overload's try, so a
		/// missing column or unparsable text throws to the caller instead of returning 2.
		/// double.Parse reads the number using the current culture.
		/// </summary>
		public static int insertDB(DataRow row)
		{
			return ClsAK9800ScanDataControl.insertDB(new ClsScanInfo
			{
				nOrginType = int.Parse(row["OrginType"].ToString()),
				cBill = row["Bill"].ToString(),
				cSelfID = row["SelfID"].ToString(),
				cBarcode = row["Barcode"].ToString(),
				cStock = row["Stock"].ToString(),
				nPrice = double.Parse(row["Price"].ToString()),
				nAmount = double.Parse(row["Amount"].ToString())
			});
		}
	}
}
