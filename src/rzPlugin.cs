/*
 * Exposes the conversion as an IPlugin. doShow and doExec reset the result, then read the
 * community and the first argument from the plugin parameter. They then run clsEngConvOne, whose
 * success sets the static rzStatus that Status reports.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using rz20simple;
using rz20PluginBase;

namespace rz30PlgConvOne {
	public class rzPlugin : IPlugin {

		//* IPlugin インターフェイスの実装 *//

		//表示名プロパティ
		public string タイトル {
			get {
				return "電算レセプト変換";
			}
		}
		//説明プロパティ
		public string 説明 {
			get {
				return "レセプト電算データをレセプト個別データに変換します。";
			}
		}
		//バージョンプロパティ
		public string Version {
			get {
				return System.Windows.Forms.Application.ProductVersion;
			}
		}
		//結果
		//  0=変換していない
		//  1=変換した
		public int Status {
			get {
				return rzStatus;
			}
		}

		//初期化メソッド
		public void doInit()  {
		}
		//表示メソッド 
		[STAThread()]
		public void doShow(PluginParameter pa) 
		{
			doExec(pa);
		}
		//実行メソッド
		public void doExec(PluginParameter pa) 
		{
			try
			{
				//結果
				rzStatus = 0;
				
				//エラーチェック
				if (pa == null) {
					throw new System.ArgumentNullException(
						"プラグインパラメータが取得できません。");
				} 
				//団体オブジェクトの取得
				rzActive団体 = pa.団体;
				//引数処理
				string[] p = pa.args;
				// Error checking stays on unless the first argument is exactly "0"; null or empty
				// args leave it true.
				bool Ptn = true;
				if (p != null)  {
					if (p.Length > 0)  {
						if (p[0] == "0")  {
							Ptn = false;
						}
					}
				}
				//レセプト変換クラスのインスタンス化
				clsEngConvOne CExe;
				CExe = new clsEngConvOne(rzActive団体, Ptn);
				//制御開始
				CExe.main();
			}
			catch(ArgumentNullException) { throw; } 
		}
		//実行メソッド int型
		public void doExec(PluginParameter pa, int value) {}

		internal static rz20団体 rzActive団体 = null;
		/// <summary>
		/// Reset to 0 at the start of each doExec and set to 1 by clsEngConvOne only when the
		/// conversion finishes.
		/// </summary>
		internal static int rzStatus = 0;
	}
}
