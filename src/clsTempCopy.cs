/*
 * Copies the import data still awaiting individual registration into rz20_temp_ work tables. The
 * management rows come first; only if any exist are the linked common receipt rows copied,
 * followed by the insurer, institution, diagnosis and treatment rows linked to those. SQL errors
 * are rethrown as ApplicationException for main's handler.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using rz20simple;

namespace rz30PlgConvOne {
	class clsTempCopy {
		private clsDispMess dspMess;

		public clsTempCopy(clsDispMess obj) {
			this.dspMess = obj;
		}
		/// <summary>
		/// Returns false with no further copying when no management row qualifies; main then ends
		/// the run.
		/// </summary>
		public bool copyAll() {
			bool ret = copy取込管理();
			if (ret) {
				copyEtc();
			}
			return ret;
		}
		private bool copy取込管理() {
			bool ret = false;
			int rCou = 0;
			try
			{
				// Emptied first, so only the rows copied in this run remain.
				mm40Database.doSqlExec("truncate table [rz20_temp_レセプト取込管理]");
				StringBuilder sb = new StringBuilder();
				sb.Append("insert into [rz20_temp_レセプト取込管理] ");
				sb.Append("select * from [" + clsCommon.p_obj団体.Tables.sqlレセプト取込管理 + "] ");
				sb.Append("where [レセプト個別登録年月日] is null ");
				// The returned count decides the outcome: 0 inserted rows shows the no-data
				// message and returns false, while any positive count returns true.
				rCou = mm40Database.doSqlExecTran(sb.ToString());
				if (rCou == 0) {
					ret = false;
					clsCommon.dspInfoMsg2(this.dspMess, "変換対象データがありません。処理を終了します。");
				} else {
					ret = true;
				}
			}
			catch (SqlException Exp) 
			{
				throw new System.ApplicationException(Exp.Message);
			}
			return ret;
		}
		private void copyEtc() {
			StringBuilder sb = new StringBuilder();
			sb.Append("truncate table [rz20_temp_レセプト取込医科共通]; ");
			sb.Append("insert into [rz20_temp_レセプト取込医科共通] ");
			// select tblb.* needs each temp table to have the same columns, in the same order, as
			// its live table. The temp common table is filled first because the next four inserts
			// read it.
			sb.Append("select tblb.* from [rz20_temp_レセプト取込管理] as tbla ");
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト取込医科共通 + "] as tblb on ");
			sb.Append("[tbla].[ID] = [tblb].[取込管理ID]");
			sb.Append("; ");
			sb.Append("truncate table [rz20_temp_レセプト保険者]; ");
			sb.Append("insert into [rz20_temp_レセプト保険者] ");
			sb.Append("select tblb.* from [rz20_temp_レセプト取込医科共通] as tbla ");
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト保険者 + "] as tblb on ");
			sb.Append("[tbla].[ID] = [tblb].[レセプト共通ID]");
			sb.Append("; ");
			sb.Append("truncate table [rz20_temp_レセプト取込医療薬局機関]; ");
			sb.Append("insert into [rz20_temp_レセプト取込医療薬局機関] ");
			sb.Append("select tblb.* from ");
			// distinct keeps one institution row per ID: if three common rows share 取込医療機関ID 5,
			// institution 5 is copied once.
			sb.Append("(select distinct [取込医療機関ID] from [rz20_temp_レセプト取込医科共通]) ");
			sb.Append(" as tbla ");
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト取込医療薬局機関 + "] as tblb on ");
			sb.Append("[tbla].[取込医療機関ID] = [tblb].[ID]");
			sb.Append("; ");
			sb.Append("truncate table [rz20_temp_レセプト傷病名]; ");
			sb.Append("insert into [rz20_temp_レセプト傷病名] ");
			sb.Append("select tblb.* from [rz20_temp_レセプト取込医科共通] as tbla ");
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト傷病名 + "] as tblb on ");
			sb.Append("[tbla].[ID] = [tblb].[レセプト共通ID]");
			sb.Append("; ");
			sb.Append("truncate table [rz20_temp_レセプト診療行為]; ");
			sb.Append("insert into [rz20_temp_レセプト診療行為] ");
			sb.Append("select tblb.* from [rz20_temp_レセプト取込医科共通] as tbla ");
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト診療行為 + "] as tblb on ");
			sb.Append("[tbla].[ID] = [tblb].[レセプト共通ID]");
			sb.Append("; ");
			try
			{
				mm40Database.doSqlExecTran(sb.ToString());
			}
			catch (SqlException Exp) 
			{
				throw new System.ApplicationException(Exp.Message);
			}
		}
	}
}
