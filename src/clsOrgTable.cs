/*
 * Deletes the imported receipts that failed the data check from the live tables, using the rows
 * copied into rz20_temp_レセプト取込医科共通 as the list of targets. All the deletes are joined into one SQL
 * string and sent in a single doSqlExecTran call. A SqlException comes back as an
 * ApplicationException, so main shows it as an application error.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using rz20simple;

namespace rz30PlgConvOne {
	class clsOrgTable {
		/// <summary>
		/// Called by main only after the temp copy and before runEnd, so the work tables it reads
		/// still exist.
		/// </summary>
		public void delORG()  {
			try
			{
				delOriginal();
			}
			catch (SqlException Exp) 
			{
				throw new System.ApplicationException(Exp.Message);
			}
		}
		private void delOriginal() {
			// Child tables go first and match on レセプト共通ID, keeping only rows whose 処理区分 is 1; rows
			// of the same receipt with another 処理区分 are left in place.
			StringBuilder sb = new StringBuilder();
			//レセプトコメント
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプトコメント + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト医薬品
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト医薬品 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト公費
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト公費 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト国保連固有情報
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト国保連固有情報 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト傷病名
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト傷病名 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト症状詳記
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト症状詳記 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト診療行為
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト診療行為 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト特定器材
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト特定器材 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト日計表
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト日計表 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト保険者
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト保険者 + "] ");
			sb.Append("where [処理区分] = 1 ");
			sb.Append("and [レセプト共通ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト取込医療薬局機関
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト取込医療薬局機関 + "] ");
			sb.Append("where [ID] in (select [取込医療機関ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト取込管理
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト取込管理 + "] ");
			sb.Append("where [ID] in (select [取込管理ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			//レセプト取込医科共通
			sb.Append("delete from [" + clsCommon.p_obj団体.Tables.sqlレセプト取込医科共通 + "] ");
			sb.Append("where [ID] in (select [ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append("; ");
			mm40Database.doSqlExecTran(sb.ToString());
		}
	}
}
