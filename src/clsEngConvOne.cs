/*
 * Runs one receipt conversion. The constructor stores the community object and error-check flag in
 * clsCommon static fields that the helper classes read. main then builds the work tables and
 * copies the unregistered import data into them. It checks that data, and either deletes the
 * imported source rows when errors are found or converts the data into individual receipt data. A
 * progress dialog stays open throughout, and runEnd drops the work tables and closes it at the end
 * of the run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using rz20simple;
using rz20PluginBase;

namespace rz30PlgConvOne
{
	class clsEngConvOne
	{
		/// <summary>
		/// Progress dialog, shared with clsTempCopy and closed in runEnd.
		/// </summary>
		private clsDispMess dspMess;
		private clsMakeTable mkTbl;

		/// <summary>
		/// Must run before main, because clsTempCopy and clsOrgTable build their SQL from
		/// clsCommon.p_obj団体.
		/// </summary>
		public clsEngConvOne(rz20団体 objCommunity, bool ChkErr)
		{
			try
			{
				//団体オブジェクトの取得
				if (objCommunity == null) {
					throw new System.ArgumentNullException(
						"団体オブジェクトが取得できませんでした。");
				}
				clsCommon.p_obj団体 = objCommunity;
				clsCommon.CHKERR = ChkErr;
			} 
			catch(ArgumentNullException) { throw; } 
		}

		public void main() {
			this.dspMess = new clsDispMess();
			this.mkTbl = new clsMakeTable();
            try
            {
                this.dspMess.Show();
                this.dspMess.Message = "傷病名コード及び一時テーブルを作成しています。";
                this.mkTbl.makeTable();

                this.dspMess.Message = "レセプト取込データを一時テーブルにコピーしています。";
                clsTempCopy TCpy = new clsTempCopy(this.dspMess);
                // False means no unregistered import rows were found; runEnd is called here, and
                // the return skips the second runEnd after the handlers.
                if (!TCpy.copyAll())
                {
                    this.runEnd();
                    return;
                }

                clsCheckData CData = new clsCheckData();
                DataTable TBL = CData.getError();

                // Any error row stops conversion and removes the imported source rows instead;
                // rzStatus then stays at the 0 set by doExec.
                if (TBL.Rows.Count > 0)
                {
                    this.dspMess.Message = "変換元のデータに不具合内容があります。";
                    frmError frmErr = new frmError(TBL);
                    frmErr.Text = "エラーメッセージ";
                    frmErr.lbl_Title.Text = "変換元のデータに不具合内容があります。";
                    frmErr.ShowDialog();
                    frmErr.Dispose();
                    //変換ファイル削除

                    this.dspMess.Message = "取込レセプトデータを削除しています。";
                    clsOrgTable OrgTbl = new clsOrgTable();
                    OrgTbl.delORG();
                }
                else
                {

                    this.dspMess.Message = "レセプト個別データ変換（一時）";
                    clsMakeOne MONE = new clsMakeOne();
                    MONE.execMakeOne();

                    this.dspMess.Message = "レセプト個別データ更新（一時）";
                    MONE.execUpdOne();

                    this.dspMess.Message = "レセプト個別データ登録";
                    MONE.execIns個別();

                    //ステータスを変換した'1'に
                    rzPlugin.rzStatus = 1;
                }
            }
			catch(System.ApplicationException Exp) {
				clsCommon.dspErrMsg(this.dspMess, "アプリケーションエラーが発生しました。(" + Exp.Message + ")");
			} 
			catch(Exception Exp) {
				clsCommon.dspErrMsg(this.dspMess, "予期せぬエラーが発生しました。(" + Exp.Message + ")");
			} 
			try
			{
				this.runEnd();
			}
			catch(System.ApplicationException Exp) {
				clsCommon.dspErrMsg("アプリケーションエラーが発生しました。(" + Exp.Message + ")");
			} 
			catch(Exception Exp) {
				clsCommon.dspErrMsg("予期せぬエラーが発生しました。(" + Exp.Message + ")");
			} 
		}
		
		private void runEnd() {
			this.dspMess.Message = "一時テーブルを削除しています。";
			// The dialog is closed even when the drop fails; the error still goes to main's handler.
			try { this.mkTbl.dropTempTable(); }
			finally { this.dspMess.Close(); }
		}
	}
}
