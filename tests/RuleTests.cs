/*
 * Checks single rules of the conversion: the era-date SQL functions the plug-in's run leaves in
 * the database, each field check with its line number, when the disease master is built, and how
 * the dialysis, cerebrovascular and outcome columns are derived. Each test writes its own import
 * under a 9000 id, runs the plug-in with Dialogs answering, and reads the results through Host.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace rz30PlgConvOne.Tests
{
	public class RuleTests : HostTest
	{
		[Fact]
		public void 元号付きの日付を関数が日付にする()
		{
			using (new Dialogs()) Host.Run();
			// The run comes first because the query calls functions that the plug-in's run leaves
			// in the database. For example, 4300115 gives 2018-01-15, while 4300230 and 999999
			// give null. The year-month form gives the first of the month, so 43001 gives
			// 2018-01-01.
			DataRow r = Host.Query("select dbo.\"mmレセプト年月日\"(4300115), dbo.\"mmレセプト年月日\"(3640107), "
				+ "dbo.\"mmレセプト年月日\"(2150730), dbo.\"mmレセプト年月日\"(1450729), dbo.\"mmレセプト年月日\"(4300230), "
				+ "dbo.\"mmレセプト年月日\"(999999), dbo.\"mmレセプト年月\"(43001)").Rows[0];
			Assert.Equal(new object[] { new DateTime(2018, 1, 15), new DateTime(1989, 1, 7), new DateTime(1926, 7, 30),
				new DateTime(1912, 7, 29), DBNull.Value, DBNull.Value, new DateTime(2018, 1, 1) }, r.ItemArray);
		}

		[Fact]
		public void 検査が項目ごとの不具合を行番号とともに返す()
		{
			Import imp = new Import(9005, prefecture: "1");
			imp.Claim(2, month: 63004);
			imp.Claim(3, name: new string('あ', 21));
			imp.Claim(4, sex: 3);
			imp.Claim(5, birth: 4300501);
			imp.Claim(6, insurer: false);
			imp.Claim(7, name: new string('あ', 20));
			using (Dialogs d = new Dialogs())
			{
				Assert.Equal(0, Host.Run());
				// The rows are sorted ordinally so the check does not depend on the order in which
				// the plug-in lists them.
				Assert.Equal(new[] { "1 都道府県が不正です。", "2 診療年月の元号が不正です。", "3 氏名が４０バイトを超えています。",
					"4 男女区分が不正です。", "5 生年月日が診療年月より未来です。", "6 対応する保険者[HO]が見つかりません。" },
					d.Errors.Rows.Cast<DataRow>().Select(x => x[0] + " " + x[1]).OrderBy(s => s, StringComparer.Ordinal));
			}
		}

		[Fact]
		public void 傷病名マスタは無いときだけ作って埋める()
		{
			Host.Exec("drop table if exists \"rz20_mレセ電傷病名コード\"");
			using (new Dialogs()) Host.Run();
			// Dropping the master makes the run create it and fill it with 356 codes. After one
			// code is deleted, a second run leaves 355, so an existing table is not refilled.
			Assert.Equal(356, Host.Count("rz20_mレセ電傷病名コード"));
			Host.Exec("delete from \"rz20_mレセ電傷病名コード\" where \"傷病名コード\" = 2500013");
			try
			{
				using (new Dialogs()) Host.Run();
				Assert.Equal(355, Host.Count("rz20_mレセ電傷病名コード"));
			}
			finally
			{
				// on conflict do nothing keeps the restore from failing if the row is already
				// there.
				Host.Exec("insert into \"rz20_mレセ電傷病名コード\" values (2500013, 1, '糖尿病') on conflict do nothing");
			}
		}

		[Fact]
		public void 人工透析と脳血管疾患の日付()
		{
			Import imp = new Import(9006);
			// Claim a has note 0102 and dialysis code 140036710. Claim b has note 16 but also code
			// 5839007, and claim c has only note 01. By the comment below, only a meets every
			// condition.
			int a = imp.Claim(2, notes: "0102");
			imp.Disease(a, 1, 2500013, 4260601);
			imp.Disease(a, 2, 8833421, 4260401);
			imp.Procedure(a, 1, "140036710");
			int b = imp.Claim(3, notes: "16");
			imp.Disease(b, 1, 2500013, 4260601);
			imp.Disease(b, 2, 5839007, 4260601);
			imp.Procedure(b, 1, "140051010");
			int c = imp.Claim(4, notes: "01");
			imp.Disease(c, 1, 2500013, 4260601);
			imp.Procedure(c, 1, "140036710");
			// Claim e's earliest start among its three diseases, 4300201, becomes 2018-02-01.
			int e = imp.Claim(5);
			imp.Disease(e, 1, 4319020, 4300301);
			imp.Disease(e, 2, 8838708, 4300201);
			imp.Disease(e, 3, 4369009, 4300401);
			using (new Dialogs()) Assert.Equal(1, Host.Run());
			// the earlier of 糖尿病 and 高血圧, only with the 02/16 note, dialysis, and no 糸球体腎炎
			Assert.Equal(new DateTime(2014, 4, 1), Host.One(a)["疾病１９_人工透析"]);
			Assert.Equal(DBNull.Value, Host.One(b)["疾病１９_人工透析"]);
			Assert.Equal(DBNull.Value, Host.One(c)["疾病１９_人工透析"]);
			// the earliest of 脳出血, 脳梗塞 and その他の脳血管疾患
			Assert.Equal(new DateTime(2018, 2, 1), Host.One(e)["疾病１２_脳血管疾患"]);
			Assert.Equal(DBNull.Value, Host.One(a)["疾病１２_脳血管疾患"]);
		}

		[Fact]
		public void 転帰は死亡_単数_複数で決まる()
		{
			Import imp = new Import(9007);
			int death = imp.Claim(2);
			imp.Disease(death, 1, 2500013, 4300401, 1);
			imp.Disease(death, 2, 8833421, 4300401, 3);
			int one = imp.Claim(3);
			imp.Disease(one, 1, 2500013, 4300401, 2);
			imp.Disease(one, 2, 8833421, 4300401);
			int several = imp.Claim(4);
			imp.Disease(several, 1, 2500013, 4300401, 2);
			imp.Disease(several, 2, 8833421, 4300401, 2);
			using (new Dialogs()) Assert.Equal(1, Host.Run());
			// An outcome of 3 on any disease gives 3. A single outcome of 2 gives 2, and two
			// diseases with outcome 2 give 1.
			Assert.Equal(new object[] { 3, 2, 1 }, new[] { Host.One(death)["転帰"], Host.One(one)["転帰"], Host.One(several)["転帰"] });
		}
	}
}
