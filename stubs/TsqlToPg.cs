// Part of the mm40Database stand-in: turns one T-SQL batch of the plug-in into PostgreSQL
// statements. It handles only the T-SQL the plug-in sends; the T-SQL built-ins the statements call
// (len, datalength, isdate, year, dateadd, datediff, + on strings, ...) come from stubs/db/setup.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace rz20simple
{
	internal static class TsqlToPg
	{
		private class Tok
		{
			public readonly string K, V;
			public Tok(string k, string v) { K = k; V = v; }
			public bool Is(params string[] words) { return K == "word" && words.Contains(V.ToLowerInvariant()); }
			public bool Op(string op) { return K == "op" && V == op; }
		}

		private static readonly string[] kinds = { "ws", "str", "bid", "qid", "var", "num", "word", "op" };
		private static readonly Regex token = new Regex(
			@"(?<ws>\s+)|(?<str>'(?:[^']|'')*')|(?<bid>\[[^\]]*\])|(?<qid>""(?:[^""]|"""")*"")|(?<var>@\w+)"
			+ @"|(?<num>\d+)|(?<word>[^\W\d][\w$#]*)|(?<op><=|>=|<>|!=|.)", RegexOptions.Singleline);
		private static readonly string[] types = { "int", "bigint", "varchar", "nvarchar", "datetime" };
		private static readonly string[] stmtWords = { "declare", "set", "if", "else", "return", "begin", "end" };

		public static string[] Translate(string tsql)
		{
			List<string> stmts = new List<string>();
			foreach (List<Tok> st in Split(Tokenize(tsql)))
			{
				List<Tok> t = Rewrite(st);
				stmts.Add(CreateFunction(t) ?? Render(UpdateFromSelf(Top(CleanCreateTable(t)))));
			}
			return stmts.ToArray();
		}

		public static string AsciiLower(string s)
		{
			return new string(s.Select(c => c < 0x80 ? char.ToLowerInvariant(c) : c).ToArray());
		}

		private static List<Tok> Tokenize(string s)
		{
			List<Tok> toks = new List<Tok>();
			foreach (Match m in token.Matches(s))
			{
				string k = kinds.First(n => m.Groups[n].Success);
				if (k != "ws") toks.Add(new Tok(k, m.Value));
			}
			return toks;
		}

		private static string Render(List<Tok> toks)
		{
			return string.Join(" ", toks.Select(t => t.V));
		}

		// At top-level ';'; begin..end and case..end nest, so a function body stays whole.
		private static List<List<Tok>> Split(List<Tok> toks)
		{
			List<List<Tok>> stmts = new List<List<Tok>>();
			List<Tok> cur = new List<Tok>();
			int depth = 0;
			foreach (Tok t in toks)
			{
				if (t.Is("case", "begin")) depth++;
				else if (t.Is("end") && depth > 0) depth--;
				if (t.Op(";") && depth == 0)
				{
					if (cur.Count > 0) stmts.Add(cur);
					cur = new List<Tok>();
					continue;
				}
				cur.Add(t);
			}
			if (cur.Count > 0) stmts.Add(cur);
			return stmts;
		}

		// [x] -> "x" (ASCII lower-cased, as T-SQL ignores case), [col] [type] -> type, @v -> "@v",
		// nvarchar -> varchar, COLLATE x dropped, the date part of datediff/dateadd -> a string.
		private static List<Tok> Rewrite(List<Tok> toks)
		{
			List<Tok> r = new List<Tok>();
			for (int i = 0; i < toks.Count; i++)
			{
				Tok t = toks[i], p = i > 0 ? toks[i - 1] : null;
				if (t.K == "bid")
				{
					string name = t.V.Substring(1, t.V.Length - 2);
					if (p != null && p.K == "bid" && types.Contains(name.ToLowerInvariant()))
						r.Add(new Tok("word", name.ToLowerInvariant() == "nvarchar" ? "varchar" : name.ToLowerInvariant()));
					else
						r.Add(new Tok("qid", "\"" + AsciiLower(name) + "\""));
				}
				else if (t.K == "var") r.Add(new Tok("qid", "\"" + AsciiLower(t.V) + "\""));
				else if (t.Is("nvarchar")) r.Add(new Tok("word", "varchar"));
				else if (t.Is("collate")) i++;
				else if (t.K == "word" && i >= 2 && toks[i - 2].Is("datediff", "dateadd") && p.Op("(")
					&& i + 1 < toks.Count && toks[i + 1].Op(","))
					r.Add(new Tok("str", "'" + t.V.ToLowerInvariant() + "'"));
				else r.Add(t);
			}
			return r;
		}

		// CREATE TABLE: CLUSTERED, ASC in the key list, WITH ( .. = .. ) and ON [PRIMARY] go.
		private static List<Tok> CleanCreateTable(List<Tok> t)
		{
			if (!(t.Count > 2 && t[0].Is("create") && t[1].Is("table"))) return t;
			List<Tok> r = new List<Tok>();
			int depth = 0, keyDepth = -1;
			for (int j = 0; j < t.Count; j++)
			{
				Tok x = t[j];
				if (x.Is("with") && j + 3 < t.Count && t[j + 1].Op("(") && t[j + 3].Op("="))
				{
					int d = 0;
					for (j++; ; j++)
					{
						if (t[j].Op("(")) d++;
						else if (t[j].Op(")") && --d == 0) break;
					}
					continue;
				}
				if (x.Op("("))
				{
					depth++;
					if (t[j - 1].Is("key", "clustered")) keyDepth = depth;
				}
				else if (x.Op(")"))
				{
					if (keyDepth == depth) keyDepth = -1;
					depth--;
				}
				if (x.Is("clustered") || (x.Is("asc") && keyDepth >= 0)) continue;
				if (x.Is("on") && t[j - 1].Op(")") && j + 1 < t.Count && (t[j + 1].K == "qid" || t[j + 1].K == "word"))
				{
					j++;
					continue;
				}
				r.Add(x);
			}
			return r;
		}

		// select top N ... -> select ... limit N (outermost select only).
		private static List<Tok> Top(List<Tok> t)
		{
			if (!(t.Count > 2 && t[0].Is("select") && t[1].Is("top"))) return t;
			List<Tok> r = new List<Tok> { t[0] };
			r.AddRange(t.Skip(3));
			r.Add(new Tok("word", "limit"));
			r.Add(t[2]);
			return r;
		}

		// update T set .. from T left join .. on T.c = ..: T-SQL's FROM names the target itself.
		// PostgreSQL gets the target's rows as a row value joined by ctid, so the left join keeps
		// every target row and the unqualified SET columns stay the target's.
		private static List<Tok> UpdateFromSelf(List<Tok> t)
		{
			if (!(t.Count > 1 && t[0].Is("update"))) return t;
			int d = 0, f = -1;
			for (int j = 2; j < t.Count && f < 0; j++)
			{
				if (t[j].Op("(")) d++;
				else if (t[j].Op(")")) d--;
				else if (d == 0 && t[j].Is("from")) f = j;
			}
			if (f < 0 || t[f + 1].V != t[1].V) return t;
			string self = t[1].V;
			List<Tok> r = t.GetRange(0, f + 1);
			r.Add(new Tok("raw", "(select ctid as \"__ctid\", \"__t\" as \"__row\" from " + self + " as \"__t\") as \"__self\""));
			Stack<int> subs = new Stack<int>();
			d = 0;
			for (int j = f + 2; j < t.Count; j++)
			{
				Tok x = t[j];
				if (x.Op("("))
				{
					d++;
					if (j + 1 < t.Count && t[j + 1].Is("select")) subs.Push(d);
				}
				else if (x.Op(")"))
				{
					if (subs.Count > 0 && subs.Peek() == d) subs.Pop();
					d--;
				}
				if (subs.Count == 0 && x.V == self && j + 2 < t.Count && t[j + 1].Op("."))
				{
					r.Add(new Tok("raw", "(\"__self\".\"__row\")."));
					r.Add(t[j + 2]);
					j += 2;
					continue;
				}
				r.Add(x);
			}
			r.Add(new Tok("raw", "where " + self + ".ctid = \"__self\".\"__ctid\""));
			return r;
		}

		// create function f(@p int) returns T as begin .. end -> PL/pgSQL, built from the given
		// text: declare, set, if/else, return and begin/end.
		private static string CreateFunction(List<Tok> t)
		{
			if (!(t.Count > 3 && t[0].Is("create") && t[1].Is("function"))) return null;
			int ret = t.FindIndex(x => x.Is("returns"));
			int a = t.FindIndex(ret, x => x.Is("as"));
			List<string> decls = new List<string>();
			int i = a + 1;
			string body = Stmt(t, ref i, decls);
			return "create function " + Render(t.GetRange(2, ret - 2)) + " returns " + Render(t.GetRange(ret + 1, a - ret - 1))
				+ " language plpgsql as $tsql$ declare " + string.Join(" ", decls) + " begin " + body + " end $tsql$";
		}

		private static string Stmt(List<Tok> t, ref int i, List<string> decls)
		{
			Tok k = t[i++];
			if (k.Op(";")) return "";
			if (k.Is("declare"))
			{
				int s = i;
				while (!t[i].Op(";") && !IsStmt(t[i])) i++;
				decls.Add(Render(t.GetRange(s, i - s)) + ";");
				return "";
			}
			if (k.Is("set"))
			{
				string v = t[i].V;
				i += 2;
				return v + " := " + Expr(t, ref i) + ";";
			}
			if (k.Is("return")) return "return " + Expr(t, ref i) + ";";
			if (k.Is("if"))
			{
				string s = "if " + Expr(t, ref i) + " then " + Stmt(t, ref i, decls);
				if (t[i].Is("else"))
				{
					i++;
					s += " else " + Stmt(t, ref i, decls);
				}
				return s + " end if;";
			}
			if (k.Is("begin"))
			{
				string s = "";
				while (!t[i].Is("end")) s += Stmt(t, ref i, decls) + " ";
				i++;
				return s;
			}
			throw new NotSupportedException("not handled in a function body: " + k.V);
		}

		// Up to the next statement word at depth 0; ( .. ) and case .. end nest.
		private static string Expr(List<Tok> t, ref int i)
		{
			int s = i, d = 0, c = 0;
			for (; i < t.Count; i++)
			{
				Tok x = t[i];
				if (x.Op("(")) d++;
				else if (x.Op(")")) d--;
				else if (x.Is("case")) c++;
				else if (x.Is("end") && c > 0) c--;
				else if (d == 0 && c == 0 && (x.Op(";") || IsStmt(x))) break;
			}
			return Render(t.GetRange(s, i - s));
		}

		private static bool IsStmt(Tok x)
		{
			return x.Is(stmtWords);
		}
	}
}
