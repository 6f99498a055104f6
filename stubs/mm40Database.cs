// Stand-in for the host library's mm40Database (namespace rz20simple): the host's SQL Server
// access. Here every T-SQL text is translated by TsqlToPg and run on a local PostgreSQL through
// Npgsql; the connection string comes from the environment variable RZ20_DB (see README.md).
// Every database error leaves as System.Data.SqlClient.SqlException with the database's message.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Npgsql;

namespace rz20simple
{
	public static class mm40Database
	{
		public static void doSqlExec(string sql)
		{
			run(sql, false);
		}

		// One transaction; the rows affected are summed over the batch.
		public static int doSqlExecTran(string sql)
		{
			return run(sql, true);
		}

		public static DataTable doSqlQuery(string sql)
		{
			DataTable tbl = new DataTable();
			use(cn =>
			{
				using (NpgsqlCommand cmd = new NpgsqlCommand(string.Join(";", TsqlToPg.Translate(sql)), cn))
				using (NpgsqlDataReader rd = cmd.ExecuteReader())
					tbl.Load(rd);
			});
			return tbl;
		}

		public static bool ExistTable(string name)
		{
			return count("select count(*) from pg_class c join pg_namespace n on n.oid = c.relnamespace "
				+ "where c.relname = @name and n.nspname = any(current_schemas(false))", name) > 0;
		}

		public static bool ExistProcedure(string name)
		{
			return count("select count(*) from pg_proc p join pg_namespace n on n.oid = p.pronamespace "
				+ "where p.proname = @name and n.nspname = 'dbo'", name) > 0;
		}

		private static int run(string sql, bool tran)
		{
			int rows = 0;
			use(cn =>
			{
				NpgsqlTransaction tx = tran ? cn.BeginTransaction() : null;
				foreach (string st in TsqlToPg.Translate(sql))
				{
					using (NpgsqlCommand cmd = new NpgsqlCommand(st, cn, tx))
					{
						int n = cmd.ExecuteNonQuery();
						if (n > 0) rows += n;
					}
				}
				if (tx != null) tx.Commit();
			});
			return rows;
		}

		private static long count(string sql, string name)
		{
			long n = 0;
			use(cn =>
			{
				using (NpgsqlCommand cmd = new NpgsqlCommand(sql, cn))
				{
					cmd.Parameters.AddWithValue("name", TsqlToPg.AsciiLower(name));
					n = (long)cmd.ExecuteScalar();
				}
			});
			return n;
		}

		private static void use(Action<NpgsqlConnection> work)
		{
			try
			{
				using (NpgsqlConnection cn = new NpgsqlConnection(Environment.GetEnvironmentVariable("RZ20_DB")))
				{
					cn.Open();
					work(cn);
				}
			}
			catch (NpgsqlException e)
			{
				PostgresException pe = e as PostgresException;
				throw (SqlException)Activator.CreateInstance(typeof(SqlException),
					BindingFlags.NonPublic | BindingFlags.Instance, null,
					new object[] { pe != null ? pe.MessageText : e.Message, null, null, Guid.Empty }, null);
			}
		}
	}
}
