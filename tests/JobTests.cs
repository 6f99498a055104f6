/*
 * Runs the plug-in end to end against import rows written by Import, with a Dialogs open to answer
 * its dialogs, then checks the returned Status, the messages seen and what is left in the host's
 * tables. HostTest clears ids 9000 and up before and after each test, so each test sees only its
 * own imports. Each Host.Run needs a Dialogs open around it, or nothing would answer the plug-in's
 * dialogs.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

namespace rz30PlgConvOne.Tests
{
	public class JobTests : HostTest
	{
		[Fact]
		public void 取込データをレセプト個別に変換する()
		{
			Import imp = new Import(9001);
			// Claim ids are Id * 100 + line, so this claim is 900102, and its disease and
			// procedure rows are 9001021 (claim * 10 + no). All of these fall in the range
			// Host.Clean removes.
			int a = imp.Claim(2, month: 42705, birth: 3250415);
			imp.Disease(a, 1, 2500013, 4260601, outcome: 1);
			imp.Procedure(a, 1, "114009210");
			int b = imp.Claim(5, birth: 4010108, inpatient: 4300410);
			// 令和 (era 5) dates pass the check and convert from 2019 on.
			Import reiwa = new Import(9008, billed: 50106);
			int c = reiwa.Claim(2, month: 50105, birth: 5010501, inpatient: 5010510);
			reiwa.Disease(c, 1, 2500013, 5010502);
			using (Dialogs d = new Dialogs())
			{
				// A successful run returns Status 1 and shows no message box.
				Assert.Equal(1, Host.Run());
				Assert.Empty(d.Messages);
			}
			DataRow ra = Host.One(a), rb = Host.One(b);
			// Claim a has code 2500013 (糖尿病 in the master) with outcome 1, so its date columns and
			// 転帰 are filled. Claim b has no disease and is an inpatient, so it gets 入院外来 1 and
			// nulls.
			Assert.Equal(new object[] { 65, new DateTime(2014, 6, 1), new DateTime(2015, 5, 1), 0, 1, 1 },
				new[] { ra["年齢"], ra["疾病０１_糖尿病"], ra["疾病０２_インスリン"], ra["入院外来"], ra["転帰"], ra["有無_生活習慣病"] });
			Assert.Equal(new object[] { 30, DBNull.Value, DBNull.Value, 1, DBNull.Value, 0 },
				new[] { rb["年齢"], rb["疾病０１_糖尿病"], rb["疾病０２_インスリン"], rb["入院外来"], rb["転帰"], rb["有無_生活習慣病"] });
			DataRow rc = Host.One(c);
			Assert.Equal(new object[] { new DateTime(2019, 6, 1), new DateTime(2019, 5, 1), new DateTime(2019, 5, 1), new DateTime(2019, 5, 10), new DateTime(2019, 5, 2) },
				new[] { rc["請求年月"], rc["診療年月"], rc["生年月日"], rc["入院年月日"], rc["疾病０１_糖尿病"] });
			// A successful run stamps the import's registration date and leaves no rz20_temp_ work
			// table behind.
			Assert.Equal(1, Host.Count("rz20_レセプト取込管理", "\"id\" = 9001 and \"レセプト個別登録年月日\" is not null"));
			Assert.Equal(0, Host.Count("pg_tables", "tablename like 'rz20_temp_%'"));
		}

		[Fact]
		public void 変換対象がなければ知らせて終わる()
		{
			// With no import rows present, the run reports that there is nothing to convert,
			// returns 0 and adds no rows.
			long before = Host.Count("rz20_レセプト個別");
			using (Dialogs d = new Dialogs())
			{
				Assert.Equal(0, Host.Run());
				Assert.Equal(new[] { "変換対象データがありません。処理を終了します。" }, d.Messages);
			}
			Assert.Equal(before, Host.Count("rz20_レセプト個別"));
		}

		[Fact]
		public void 不具合があれば一覧を示して取込データを削除する()
		{
			Import imp = new Import(9002, prefecture: "99");
			int a = imp.Claim(2);
			imp.Disease(a, 1, 2500013, 4300401);
			imp.Procedure(a, 1, "114009210");
			Host.Exec("insert into \"rz20_レセプトコメント\" values (@p0, @p1, 1), (@p2, @p1, 2)", a * 10 + 1, a, a * 10 + 2);
			using (Dialogs d = new Dialogs())
			{
				Assert.Equal(0, Host.Run());
				Assert.Equal("行番号", d.Errors.Columns[0].ColumnName);
				Assert.Equal(new object[] { 1, "都道府県が不正です。" }, Assert.Single(d.Errors.Rows.Cast<DataRow>()).ItemArray);
			}
			Assert.Equal(0, Host.Count("rz20_レセプト取込管理", "\"id\" = 9002"));
			Assert.Equal(0, Host.Count("rz20_レセプト取込医療薬局機関", "\"id\" = 9002"));
			Assert.Equal(0, Host.Count("rz20_レセプト取込医科共通", "\"id\" = @p0", a));
			foreach (string t in new[] { "rz20_レセプト保険者", "rz20_レセプト傷病名", "rz20_レセプト診療行為" })
				Assert.Equal(0, Host.Count(t, "\"レセプト共通id\" = @p0", a));
			// a child row whose 処理区分 is not 1 stays
			Assert.Equal(1, Host.Count("rz20_レセプトコメント", "\"レセプト共通id\" = @p0", a));
			Assert.Equal(0, Host.Count("rz20_レセプト個別取込対応", "\"レセプト共通id\" = @p0", a));
		}

		[Fact]
		public void 引数0なら検査せずに変換する()
		{
			int a = new Import(9003, prefecture: "99").Claim(2);
			using (Dialogs d = new Dialogs())
			{
				// Argument 0 skips the check, so prefecture 99 goes through. It is joined with the
				// facility code, so 99 and 1234567 give 991234567.
				Assert.Equal(1, Host.Run("0"));
				Assert.Null(d.Errors);
			}
			Assert.Equal(991234567, Host.One(a)["医療機関コード"]);
		}

		[Fact]
		public void 失敗を伝えて変換しない()
		{
			// A null parameter fails with an exception that Host.Call rethrows on the test thread.
			Assert.Throws<ArgumentNullException>(() => Host.Call(null));
			new Import(9004).Claim(2);
			// Renaming the claim table makes the plug-in's SQL fail. The finally block restores
			// the name so that Clean and later tests still find the table.
			Host.Exec("alter table \"rz20_レセプト取込医科共通\" rename to \"rz20_test_退避\"");
			try
			{
				using (Dialogs d = new Dialogs())
				{
					Assert.Equal(0, Host.Run());
					Assert.StartsWith("アプリケーションエラーが発生しました。(", Assert.Single(d.Messages));
				}
			}
			finally
			{
				Host.Exec("alter table \"rz20_test_退避\" rename to \"rz20_レセプト取込医科共通\"");
			}
			// With the database unreachable both the work and the cleanup fail, and the progress
			// dialog is still closed.
			string db = Environment.GetEnvironmentVariable("RZ20_DB");
			// mm40Database reads RZ20_DB for every connection, so pointing it at port 1 makes each
			// connection fail.
			Environment.SetEnvironmentVariable("RZ20_DB", new NpgsqlConnectionStringBuilder(db) { Port = 1 }.ConnectionString);
			try
			{
				using (Dialogs d = new Dialogs())
				{
					Assert.Equal(0, Host.Run());
					Assert.Equal(2, d.Messages.Count(m => m.StartsWith("アプリケーションエラーが発生しました。(")));
				}
				// OpenForms can throw while forms open or close, and that counts as not yet
				// closed. The check waits up to 5 seconds.
				Assert.True(SpinWait.SpinUntil(() =>
				{
					try { return !Application.OpenForms.OfType<frmMess>().Any(); }
					catch (InvalidOperationException) { return false; }
				}, 5000));
			}
			finally
			{
				Environment.SetEnvironmentVariable("RZ20_DB", db);
			}
			// After both failures the import is still unregistered and no work table is left.
			Assert.Equal(1, Host.Count("rz20_レセプト取込管理", "\"id\" = 9004 and \"レセプト個別登録年月日\" is null"));
			Assert.Equal(0, Host.Count("pg_tables", "tablename like 'rz20_temp_%'"));
		}
	}
}
