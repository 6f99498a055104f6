using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using rz20PluginBase;
using rz20simple;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace rz30PlgConvOne.Tests
{
	// The host's side of a test: runs the plug-in as the host does, answers its dialogs as a user
	// would, and reads and writes the host's tables (database RZ20_DB) with parameters.
	static class Host
	{
		public static int Run(params string[] args)
		{
			return Call(new PluginParameter { 団体 = new rz20団体(), args = args });
		}

		// Like a host program, calls the plug-in from one STA thread of its own, the same every time.
		public static int Call(PluginParameter pa)
		{
			rzPlugin plugin = new rzPlugin();
			Exception error = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				calls.Add(() =>
				{
					try { plugin.doExec(pa); }
					catch (Exception e) { error = e; }
					finally { done.Set(); }
				});
				done.Wait();
			}
			if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
			return plugin.Status;
		}

		private static readonly BlockingCollection<Action> calls = new BlockingCollection<Action>();

		static Host()
		{
			Thread t = new Thread(() => { foreach (Action call in calls.GetConsumingEnumerable()) call(); });
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
		}

		public static DataTable Query(string sql, params object[] args)
		{
			DataTable tbl = new DataTable();
			using (NpgsqlConnection cn = new NpgsqlConnection(Environment.GetEnvironmentVariable("RZ20_DB")))
			{
				cn.Open();
				using (NpgsqlCommand cmd = new NpgsqlCommand(sql, cn))
				{
					for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
					using (NpgsqlDataReader rd = cmd.ExecuteReader()) tbl.Load(rd);
				}
			}
			return tbl;
		}

		public static void Exec(string sql, params object[] args)
		{
			Query(sql, args);
		}

		public static long Count(string table, string where = "true", params object[] args)
		{
			return Convert.ToInt64(Query("select count(*) from \"" + table + "\" where " + where, args).Rows[0][0]);
		}

		// The レセプト個別 row registered for a claim, through レセプト個別取込対応.
		public static DataRow One(int claim)
		{
			DataTable t = Query("select k.* from \"rz20_レセプト個別\" k join \"rz20_レセプト個別取込対応\" m "
				+ "on m.\"レセプトid\" = k.\"レセプトid\" where m.\"レセプト共通id\" = @p0", claim);
			Assert.Equal(1, t.Rows.Count);
			return t.Rows[0];
		}

		public static readonly string[] ChildTables = { "rz20_レセプト保険者", "rz20_レセプト傷病名", "rz20_レセプト診療行為",
			"rz20_レセプトコメント", "rz20_レセプト医薬品", "rz20_レセプト公費", "rz20_レセプト国保連固有情報",
			"rz20_レセプト症状詳記", "rz20_レセプト特定器材", "rz20_レセプト日計表" };

		// Removes what the tests wrote: imports 9000 and up, their claims (900000 and up) and
		// what was registered from them.
		public static void Clean()
		{
			Exec("delete from \"rz20_レセプト個別\" where \"レセプトid\" in (select \"レセプトid\" "
				+ "from \"rz20_レセプト個別取込対応\" where \"レセプト共通id\" >= 900000)");
			Exec("delete from \"rz20_レセプト個別取込対応\" where \"レセプト共通id\" >= 900000");
			foreach (string t in ChildTables) Exec("delete from \"" + t + "\" where \"レセプト共通id\" >= 900000");
			Exec("delete from \"rz20_レセプト取込医科共通\" where \"id\" >= 900000");
			Exec("delete from \"rz20_レセプト取込医療薬局機関\" where \"id\" >= 9000");
			Exec("delete from \"rz20_レセプト取込管理\" where \"id\" >= 9000");
		}
	}

	// One import in the host's tables: its control row, one facility, and claims added one by one.
	class Import
	{
		public readonly int Id;

		public Import(int id, string prefecture = "13", int billed = 43005)
		{
			Id = id;
			Host.Exec("insert into \"rz20_レセプト取込管理\"(\"id\",\"取込ファイル行番号\") values (@p0, 1)", id);
			Host.Exec("insert into \"rz20_レセプト取込医療薬局機関\"(\"id\",\"行番号\",\"都道府県\",\"医療機関コード\","
				+ "\"医療機関名称\",\"請求年月\") values (@p0, 1, @p1, '1234567', '試験病院', @p2)", id, prefecture, billed);
		}

		// A claim at file line `line` (its id is Id * 100 + line), with an insurer (HO) row unless
		// insurer is false.
		public int Claim(int line, int month = 43004, int birth = 3250415, string name = "試験太郎", int sex = 1,
			int? inpatient = null, string notes = null, bool insurer = true)
		{
			int id = Id * 100 + line;
			Host.Exec("insert into \"rz20_レセプト取込医科共通\"(\"id\",\"取込管理id\",\"取込医療機関id\",\"行番号\","
				+ "\"レセプト種別\",\"診療年月\",\"氏名\",\"男女区分\",\"生年月日\",\"入院年月日\",\"レセプト特記事項\") "
				+ "values (@p0, @p1, @p1, @p2, 1112, @p3, @p4, @p5, @p6, @p7, @p8)",
				id, Id, line, month, name, sex, birth, inpatient, notes);
			if (insurer)
				Host.Exec("insert into \"rz20_レセプト保険者\"(\"id\",\"レセプト共通id\",\"保険者番号\",\"被保険者証番号\","
					+ "\"診療実日数_受付回数\",\"合計点数\",\"処理区分\") values (@p0, @p0, '06130012', '123', 1, 100, 1)", id);
			return id;
		}

		public void Disease(int claim, int no, int code, int start, int? outcome = null)
		{
			Host.Exec("insert into \"rz20_レセプト傷病名\"(\"id\",\"レセプト共通id\",\"傷病名コード\",\"診療開始日\",\"転帰区分\","
				+ "\"処理区分\") values (@p0, @p1, @p2, @p3, @p4, 1)", claim * 10 + no, claim, code, start, outcome);
		}

		public void Procedure(int claim, int no, string code)
		{
			Host.Exec("insert into \"rz20_レセプト診療行為\"(\"id\",\"レセプト共通id\",\"診療行為コード\",\"処理区分\") "
				+ "values (@p0, @p1, @p2, 1)", claim * 10 + no, claim, code);
		}
	}

	// Answers the plug-in's dialogs as a user would: reads each message box and presses OK, reads
	// the error list and clicks 閉じる, each a second after it has come up.
	sealed class Dialogs : IDisposable
	{
		public readonly List<string> Messages = new List<string>();
		public DataTable Errors;
		private readonly Thread thread;
		private volatile bool stop;

		public Dialogs()
		{
			thread = new Thread(Watch) { IsBackground = true };
			thread.Start();
		}

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private void Watch()
		{
			Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
			while (!stop)
			{
				Thread.Sleep(200);
				Form[] forms;
				try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
				catch (InvalidOperationException) { continue; }
				foreach (Form f in forms.Where(x => x.IsHandleCreated && x.Visible))
				{
					bool box = f.GetType().Name == "MessageBoxForm";
					if (!box && !(f is frmError)) continue;
					if (!seen.ContainsKey(f))
					{
						seen[f] = DateTime.Now;
						if (box) lock (Messages) Messages.Add((string)Field(f, "msgbox_text"));
						else Errors = (DataTable)((DataGridView)Field(f, "dGV_Error")).DataSource;
					}
					if (DateTime.Now - seen[f] < TimeSpan.FromSeconds(1)) continue;
					seen[f] = DateTime.Now;
					try
					{
						if (box) f.BeginInvoke(new MethodInvoker(() => f.DialogResult = DialogResult.OK));
						else f.BeginInvoke(new MethodInvoker(() => ((Button)Field(f, "btn_Close")).PerformClick()));
					}
					catch (InvalidOperationException) { }
				}
			}
		}

		public void Dispose()
		{
			stop = true;
			thread.Join();
		}
	}
}

namespace rz30PlgConvOne.Tests
{
	// Each test starts and ends with none of the tests' rows in the host's tables.
	public abstract class HostTest : IDisposable
	{
		protected HostTest()
		{
			Host.Clean();
		}

		public void Dispose()
		{
			Host.Clean();
		}
	}
}
