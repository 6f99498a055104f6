/*
 * Builds one summary row per imported medical receipt from the staging tables, then copies those
 * rows into the organisation's receipt tables, in three SQL batches. execMakeOne refills
 * [rz20_temp_レセプト個別] from the staging tables. execUpdOne then fills age, the group-12 date and the
 * lifestyle flag from those rows. execIns個別 copies the rows out, writes link rows, stamps the
 * import-management rows and clears SYS_DUMMY. The calls must run in that order, since each batch
 * reads what the previous one wrote, and SYS_DUMMY carries the source record ID between them.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using rz20simple;

namespace rz30PlgConvOne
{
	// 作成クラス
	class clsMakeOne 
	{
		// 処理
		public void execMakeOne()
		{
			// Only SqlException is converted here; any other exception passes through unchanged.
			try
			{
				this.makeOne();
			}
			catch( SqlException sqle )
			{
				// Only the message survives; the SQL error number and stack trace are dropped, so
				// callers cannot tell one database error from another.
				throw new ApplicationException( sqle.Message );
			}
		}
		// 更新処理
		public void execUpdOne()
		{
			try
			{
				this.updOne();
			}
			catch( SqlException sqle )
			{
				throw new ApplicationException( sqle.Message );
			}
		}
		// 処理 個別対応
		public void execIns個別()
		{
			try
			{
				this.ins個別対応();
			}
			catch( SqlException sqle )
			{
				throw new ApplicationException( sqle.Message );
			}
		}

		// 個別データ作成
		private void makeOne()
		{
			// The whole job is built as one text batch and sent in a single doSqlExecTran call at
			// the end.
			StringBuilder sb = new StringBuilder();
			// Truncating first makes a rerun rebuild the table rather than add duplicate rows.
			sb.Append("truncate table [rz20_temp_レセプト個別];");
			sb.Append("insert into [rz20_temp_レセプト個別] ");
			sb.Append("select ");
			// The insert has no column list, so the order of these select items must match the
			// temp table's column order one for one.
			sb.Append(" null ");
			sb.Append(",cast([rz20_temp_レセプト取込医療薬局機関].[都道府県] as int)");
			// The codes are joined as text before the cast, e.g. '13' + '1234567' gives 131234567;
			// a result above the int range makes the whole batch fail.
			sb.Append(",cast(");
			sb.Append("[rz20_temp_レセプト取込医療薬局機関].[都道府県] ");
			sb.Append("+ [rz20_temp_レセプト取込医療薬局機関].[医療機関コード] ");
			sb.Append("as int)");
			sb.Append(",[rz20_temp_レセプト取込医療薬局機関].[医療機関名称]");
			sb.Append(",[dbo].mmレセプト年月([rz20_temp_レセプト取込医療薬局機関].[請求年月])");
			sb.Append(",null");
			sb.Append(",cast([rz20_temp_レセプト取込医科共通].[レセプト種別] as int)");
			sb.Append(",[dbo].mmレセプト年月([rz20_temp_レセプト取込医科共通].[診療年月])");
			sb.Append(",[rz20_temp_レセプト取込医科共通].[氏名]");
			sb.Append(",[rz20_temp_レセプト取込医科共通].[男女区分]");
			sb.Append(",[dbo].mmレセプト年月日([rz20_temp_レセプト取込医科共通].[生年月日])");
			sb.Append(",null"); // 生年月日のみの時の年齢
			sb.Append(",null"); // 個人番号
			sb.Append(",null"); // データ管理番号１
			// The date function is applied only when an admission date exists, so outpatient rows
			// keep null.
			sb.Append(",(case when [rz20_temp_レセプト取込医科共通].[入院年月日] is null then null else [dbo].mmレセプト年月日([rz20_temp_レセプト取込医科共通].[入院年月日]) end)");
			sb.Append(",[rz20_temp_レセプト取込医科共通].[レセプト特記事項]");
			// Takes the first filled department of slots 1 to 3 as an int; if all three are empty
			// the value is null.
			sb.Append(",(case when [rz20_temp_レセプト取込医科共通].[診療科名１] is not null then cast([rz20_temp_レセプト取込医科共通].[診療科名１] as int) when [rz20_temp_レセプト取込医科共通].[診療科名２] is not null then cast([rz20_temp_レセプト取込医科共通].[診療科名２] as int) when [rz20_temp_レセプト取込医科共通].[診療科名３] is not null then cast([rz20_temp_レセプト取込医科共通].[診療科名３] as int) else null end)");
			sb.Append(",cast([rz20_temp_レセプト保険者].[保険者番号] as int)");
			sb.Append(",[rz20_temp_レセプト保険者].[被保険者証記号]");
			sb.Append(",[rz20_temp_レセプト保険者].[被保険者証番号]");
			sb.Append(",[rz20_temp_レセプト保険者].[診療実日数_受付回数]");
			sb.Append(",[rz20_temp_レセプト保険者].[合計点数]");
			// A death outcome (3) on any disease wins. Exactly one outcome gives that code, and
			// more than one gives 1. For example, outcomes {2, 2} give count 2, so the result is
			// 1; with no outcomes the value is null.
			sb.Append(",(case when [転帰死亡].[件数] > 0 then 3 when [転帰複数].[件数] = 1 then [転帰単数区分].[転帰区分] when [転帰複数].[件数] > 1 then 1 else null end)");
			sb.Append(",(case when [rz20_temp_レセプト取込医科共通].[入院年月日] is null then 0 else 1 end)"); // 入院年月日があれば入院それ以外は外来として
			sb.Append(",[疾病].[疾病０１]");
			// Slot 02 holds the treatment month when the insulin procedure subquery found rows;
			// without a match the left join leaves the count null and the result is null.
			sb.Append(",(case when [インスリン].[件数] > 0 and [インスリン].[件数] is not null then [dbo].mmレセプト年月([rz20_temp_レセプト取込医科共通].[診療年月]) else null end)");
			sb.Append(",[疾病].[疾病０３]");
			sb.Append(",[疾病].[疾病０４]");
			sb.Append(",[疾病].[疾病０５]");
			sb.Append(",[疾病].[疾病０６]");
			sb.Append(",[疾病].[疾病０７]");
			sb.Append(",[疾病].[疾病０８]");
			sb.Append(",[疾病].[疾病０９]");
			sb.Append(",[疾病].[疾病１０]");
			sb.Append(",[疾病].[疾病１１]");
			// Group 12 is left empty here and filled by updOne from groups 13 to 15.
			sb.Append(",null"); // 疾病１２ 脳血管疾患は個別対応後
			sb.Append(",[疾病].[疾病１３]");
			sb.Append(",[疾病].[疾病１４]");
			sb.Append(",[疾病].[疾病１５]");
			sb.Append(",[疾病].[疾病１６]");
			sb.Append(",[疾病].[疾病１７]");
			sb.Append(",[疾病].[疾病１８]");
			// The slot-19 date is set only when the special-note flag is 1, a listed
			// artificial-kidney procedure exists and no glomerulonephritis code exists. The date
			// is the earlier of groups 01 and 03. When one of them is null the comparisons are
			// unknown, so the third or fourth branch picks the other; e.g. 01 = 2020-05-01 and 03
			// = null gives 2020-05-01.
			sb.Append(@",
                case
                    when [レセプト特記事項_長].[レセプト特記事項] = 1 and [人工腎臓].[件数] > 0 and ([糸球体腎炎].[件数] = 0 or [糸球体腎炎].[件数] is null) then
                        case
                            when [疾病].[疾病０１] <= [疾病].[疾病０３] then [疾病].[疾病０１]
                            when [疾病].[疾病０１] > [疾病].[疾病０３] then [疾病].[疾病０３]
                            when [疾病].[疾病０１] is not NULL then [疾病].[疾病０１]
                            when [疾病].[疾病０３] is not NULL then [疾病].[疾病０３]
                        end
                    else null
                end 
            ");
            sb.Append(",[疾病].[疾病２０]");
			sb.Append(",null "); // "疾病８１_洞調整不全
			sb.Append(",null "); // "疾病８２_心疾患その他
			sb.Append(",null "); // "疾病８３_動脈硬化
			// Fixed defaults for the flag columns; the lifestyle flag stays null until updOne sets
			// it.
			sb.Append(",0 "); //欠損_生年のみ
			sb.Append(",0 "); //欠損_レセプト種別
			sb.Append(",null "); //有無_生活習慣病
			sb.Append(",0 "); //老人医療受給者番号
			sb.Append(",0 "); //入院主病名
			// The source record ID goes last; the later batches read it as [SYS_DUMMY] and join on
			// it.
			sb.Append(",[rz20_temp_レセプト取込医科共通].[ID] ");
			sb.Append("from [rz20_temp_レセプト取込医科共通] ");
			sb.Append("left join [rz20_temp_レセプト保険者] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [rz20_temp_レセプト保険者].[レセプト共通ID] ");
			// Putting 処理区分 = 1 in the ON clause keeps the receipt row even when no such insurer
			// row exists; only the joined columns become null.
			sb.Append("and 1 = [rz20_temp_レセプト保険者].[処理区分] ");
			sb.Append("left join [rz20_temp_レセプト取込医療薬局機関] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[取込医療機関ID] = [rz20_temp_レセプト取込医療薬局機関].[ID] ");
			sb.Append("left join ");
			// Counts the diseases with the death outcome for each record.
			sb.Append("(select [レセプト共通ID],[処理区分],count([ID]) as [件数] ");
			sb.Append(" from [rz20_temp_レセプト傷病名] ");
			sb.Append(" where [転帰区分] = 3 "); // rz20panels.client_frame.Util.clsReceDefine.clcRece傷病名転帰死亡
			sb.Append(" group by [レセプト共通ID],[処理区分] ");
			sb.Append(") as [転帰死亡] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [転帰死亡].[レセプト共通ID] ");
			sb.Append("and 1 = [転帰死亡].[処理区分] ");
			sb.Append("left join ");
			sb.Append("(select [レセプト共通ID],[処理区分],count([ID]) as [件数] ");
			sb.Append(" from [rz20_temp_レセプト傷病名] ");
			sb.Append(" where [転帰区分] is not null ");
			sb.Append(" group by [レセプト共通ID],[処理区分] ");
			sb.Append(") as [転帰複数] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [転帰複数].[レセプト共通ID] ");
			sb.Append("and 1 =[転帰複数].[処理区分] ");
			sb.Append("left join ");
			// This is only used when exactly one outcome exists, so min returns that single code.
			sb.Append("(select [レセプト共通ID],[処理区分],min([転帰区分]) as [転帰区分] ");
			sb.Append(" from [rz20_temp_レセプト傷病名] ");
			sb.Append(" where [転帰区分] is not null ");
			sb.Append(" group by [レセプト共通ID],[処理区分] ");
			sb.Append(") as [転帰単数区分] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [転帰単数区分].[レセプト共通ID] ");
			sb.Append("and 1 = [転帰単数区分].[処理区分] ");
			sb.Append("left join ");
			// This pivots the data. The inner query finds the earliest start date per record and
			// disease group, and each outer case/min picks one group into its own column. Codes
			// missing from the master get a null group and fall into no column.
			sb.Append("(select ");
			sb.Append(" [medical].[レセプト共通ID],[medical].[処理区分]");
			sb.Append(" ,min((case when [medical].[グループ] = 1 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０１]");
			sb.Append(" ,min((case when [medical].[グループ] = 3 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０３]");
			sb.Append(" ,min((case when [medical].[グループ] = 4 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０４]");
			sb.Append(" ,min((case when [medical].[グループ] = 5 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０５]");
			sb.Append(" ,min((case when [medical].[グループ] = 6 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０６]");
			sb.Append(" ,min((case when [medical].[グループ] = 7 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０７]");
			sb.Append(" ,min((case when [medical].[グループ] = 8 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０８]");
			sb.Append(" ,min((case when [medical].[グループ] = 9 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病０９]");
			sb.Append(" ,min((case when [medical].[グループ] = 10 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１０]");
			sb.Append(" ,min((case when [medical].[グループ] = 11 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１１]");
			sb.Append(" ,min((case when [medical].[グループ] = 13 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１３]");
			sb.Append(" ,min((case when [medical].[グループ] = 14 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１４]");
			sb.Append(" ,min((case when [medical].[グループ] = 15 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１５]");
			sb.Append(" ,min((case when [medical].[グループ] = 16 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１６]");
			sb.Append(" ,min((case when [medical].[グループ] = 17 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１７]");
			sb.Append(" ,min((case when [medical].[グループ] = 18 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病１８]");
			sb.Append(" ,min((case when [medical].[グループ] = 20 then [dbo].mmレセプト年月日([診療開始日]) else null end)) as [疾病２０]");
			sb.Append(" from ");
			sb.Append(" ( ");
			sb.Append(" select [rzb].[レセプト共通ID],[rzb].[処理区分],[rzdb].[グループ],min([rzb].[診療開始日]) as [診療開始日] ");
			sb.Append(" from [rz20_temp_レセプト傷病名] as [rzb] ");
			sb.Append(" left join [rz20_mレセ電傷病名コード] as [rzdb] on [rzb].[傷病名コード] = [rzdb].[傷病名コード] ");
			sb.Append(" group by [rzb].[レセプト共通ID],[rzb].[処理区分],[rzdb].[グループ] ");
			sb.Append(" ) as [medical] ");
			sb.Append(" group by [medical].[レセプト共通ID],[medical].[処理区分] ");
			sb.Append(") as [疾病] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [疾病].[レセプト共通ID] ");
			sb.Append("and 1 = [疾病].[処理区分] ");
			sb.Append("left join ");
			sb.Append(" (select [レセプト共通ID],[処理区分],count([ID]) as [件数] ");
			sb.Append("  from [rz20_temp_レセプト診療行為] ");
			// Counts procedure rows matching any of the five listed codes for the record.
			sb.Append("  where [診療行為コード] in ( 140036710, 140007710, 140051010, 140051110, 140052810) ");
			sb.Append("  group by [レセプト共通ID],[処理区分] ");
			sb.Append(" ) as [人工腎臓] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [人工腎臓].[レセプト共通ID] ");
			sb.Append("and 1 = [人工腎臓].[処理区分] ");
			sb.Append("left join ");
			sb.Append(" (select [レセプト共通ID],[処理区分],count([ID]) as [件数] ");
			sb.Append("  from [rz20_temp_レセプト傷病名] ");
			sb.Append("  where [傷病名コード] = 5839007 ");//rz20panels.client_frame.Util.clsReceDefine.clc糸球体腎炎
			// Grouping by the single filtered code still yields one row per record and 処理区分.
			sb.Append("  group by [レセプト共通ID],[処理区分],[傷病名コード] ");
			sb.Append(" ) as [糸球体腎炎] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [糸球体腎炎].[レセプト共通ID] ");
			sb.Append("and 1 = [糸球体腎炎].[処理区分] ");
			sb.Append("left join ");
			sb.Append(" (select [レセプト共通ID],[処理区分],count([ID]) as [件数] ");
			sb.Append("  from [rz20_temp_レセプト診療行為] ");
			sb.Append("  where [診療行為コード] = 114009210 ");//rz20panels.client_frame.Util.clsReceDefine.clcインスリン
			sb.Append("  group by [レセプト共通ID],[処理区分],[診療行為コード] ");
			sb.Append(" ) as [インスリン] ");
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [インスリン].[レセプト共通ID] ");
			sb.Append("and 1 = [インスリン].[処理区分] ");
			sb.Append("left join ");
			// Gives 1 when any of the first five two-character slots of the note is '02' or '16';
			// e.g. '0116' matches in slot 2.
			sb.Append(" (select ");
			sb.Append("   [ID] ");
			sb.Append("  ,(case when substring([レセプト特記事項],1,2) = '02' or substring([レセプト特記事項],1,2) = '16' then 1 ");
			sb.Append("         when substring([レセプト特記事項],3,2) = '02' or substring([レセプト特記事項],3,2) = '16' then 1 ");
			sb.Append("         when substring([レセプト特記事項],5,2) = '02' or substring([レセプト特記事項],5,2) = '16' then 1 ");
			sb.Append("         when substring([レセプト特記事項],7,2) = '02' or substring([レセプト特記事項],7,2) = '16' then 1 ");
			sb.Append("         when substring([レセプト特記事項],9,2) = '02' or substring([レセプト特記事項],9,2) = '16' then 1 ");
			sb.Append("    else 0 ");
			sb.Append("   end) as [レセプト特記事項] ");
			sb.Append("  from [rz20_temp_レセプト取込医科共通] ");
			sb.Append(" ) as [レセプト特記事項_長] ");
			// This joins on the same table's own ID, so it needs no 処理区分 filter.
			sb.Append("on [rz20_temp_レセプト取込医科共通].[ID] = [レセプト特記事項_長].[ID] ");
			
			mm40Database.doSqlExecTran( sb.ToString() ); // sql実行		
		}

		// 更新
		private void updOne()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("update [rz20_temp_レセプト個別] ");
			// Age is counted at 31 March of the April–March year holding the treatment month. For
			// example, treatment 2021-05 plus 9 months is 2022-02, giving 2022/03/31. Born
			// 1950-04-15, datediff counts 863 month boundaries, and 863 / 12 = 71 by integer
			// division.
			sb.Append("set [年齢] = datediff(month,[生年月日],cast(year(dateadd(month,9,[診療年月])) as varchar) + '/03/31') / 12 ");
			// 脳血管疾患
			sb.Append("   ,[疾病１２_脳血管疾患] = [脳血管疾患].[疾病１２_脳血管疾患] ");
			// 生活習慣病-
			sb.Append("   ,[有無_生活習慣病] = ");
			// Gives 1 if any listed disease date is filled. Group 12 is not listed, but its
			// sources, groups 13 to 15, are.
			sb.Append("( ");
			sb.Append("case ");
			sb.Append("when [疾病０１_糖尿病] is not null then 1 ");
			sb.Append("when [疾病０２_インスリン] is not null then 1 ");
			sb.Append("when [疾病０３_高血圧] is not null then 1 ");
			sb.Append("when [疾病０４_脂質異常] is not null then 1 ");
			sb.Append("when [疾病０５_高尿酸血症] is not null then 1 ");
			sb.Append("when [疾病０６_肝機能障害] is not null then 1 ");
			sb.Append("when [疾病０７_糖尿病性神経障害] is not null then 1 ");
			sb.Append("when [疾病０８_糖尿病性網膜症] is not null then 1 ");
			sb.Append("when [疾病０９_糖尿病性腎症] is not null then 1 ");
			sb.Append("when [疾病１０_痛風腎] is not null then 1 ");
			sb.Append("when [疾病１１_高血圧性腎臓障害] is not null then 1 ");
			sb.Append("when [疾病１３_脳出血] is not null then 1 ");
			sb.Append("when [疾病１４_脳梗塞] is not null then 1 ");
			sb.Append("when [疾病１５_その他の脳血管疾患] is not null then 1 ");
			sb.Append("when [疾病１６_虚血性心疾患] is not null then 1 ");
			sb.Append("when [疾病１７_動脈閉塞] is not null then 1 ");
			sb.Append("when [疾病１８_大動脈疾患] is not null then 1 ");
			sb.Append("when [疾病１９_人工透析] is not null then 1 ");
			sb.Append("when [疾病２０_その他] is not null then 1 ");
			sb.Append("else 0 end ");
			sb.Append(") ");
			sb.Append("from [rz20_temp_レセプト個別] ");
			sb.Append("left join ");
			sb.Append("( ");
			// Finds the earliest date among groups 13, 14 and 15 per record. Rows with none of
			// them get no match, so the left join sets group 12 to null.
			sb.Append("select [疾病１２].[SYS_DUMMY] as [SYS_DUMMY],min([疾病１２].[疾病１２_脳血管疾患]) as [疾病１２_脳血管疾患] ");
			sb.Append("from ( ");
			sb.Append(" select [SYS_DUMMY],[疾病１３_脳出血] as [疾病１２_脳血管疾患] ");
			sb.Append(" from [rz20_temp_レセプト個別]");
			sb.Append(" where [疾病１３_脳出血] is not null ");
			sb.Append(" union ");
			sb.Append(" select [SYS_DUMMY],[疾病１４_脳梗塞] as [疾病１２_脳血管疾患] ");
			sb.Append(" from [rz20_temp_レセプト個別]");
			sb.Append(" where [疾病１４_脳梗塞] is not null ");
			sb.Append(" union ");
			sb.Append(" select [SYS_DUMMY],[疾病１５_その他の脳血管疾患] as [疾病１２_脳血管疾患] ");
			sb.Append(" from [rz20_temp_レセプト個別]");
			sb.Append(" where [疾病１５_その他の脳血管疾患] is not null ");
			sb.Append(" ) as [疾病１２] ");
			sb.Append(" group by [SYS_DUMMY] ");
			sb.Append(" ) as [脳血管疾患] ");
			sb.Append("on [rz20_temp_レセプト個別].[SYS_DUMMY] = [脳血管疾患].[SYS_DUMMY] ");

			mm40Database.doSqlExecTran( sb.ToString() ); // sql実行	
		}

		// 個別データ作成
		private void ins個別対応()
		{
			// The target table names come from clsCommon.p_obj団体.Tables and are pasted into
			// brackets in the SQL text.
			StringBuilder sb = new StringBuilder();
			sb.Append("insert into [" + clsCommon.p_obj団体.Tables.sqlレセプト個別 + "] ");
			sb.Append("select ");
			sb.Append(" [医療機関県コード]");
			sb.Append(",[医療機関コード]");
			sb.Append(",[医療機関名称]");
			sb.Append(",[請求年月]");
			sb.Append(",[レセプト番号]");
			sb.Append(",[レセプト種別]");
			sb.Append(",[診療年月]");
			sb.Append(",[氏名]");
			sb.Append(",[性別]");
			sb.Append(",[生年月日]");
			sb.Append(",[年齢]");
			sb.Append(",[個人番号]");
			sb.Append(",[データ管理番号1]");
			sb.Append(",[入院年月日]");
			sb.Append(",[レセプト特記事項]");
			sb.Append(",[診療科]");
			sb.Append(",[保険者番号]");
			sb.Append(",[被保険者記号]");
			sb.Append(",[被保険者番号]");
			sb.Append(",[診療実日数]");
			sb.Append(",[合計点数]");
			sb.Append(",[転帰]");
			sb.Append(",[入院外来]");

			sb.Append(",[疾病０１_糖尿病]");
			sb.Append(",[疾病０２_インスリン]");
			sb.Append(",[疾病０３_高血圧]");
			sb.Append(",[疾病０４_脂質異常]");
			sb.Append(",[疾病０５_高尿酸血症]");
			sb.Append(",[疾病０６_肝機能障害]");
			sb.Append(",[疾病０７_糖尿病性神経障害]");
			sb.Append(",[疾病０８_糖尿病性網膜症]");
			sb.Append(",[疾病０９_糖尿病性腎症]");
			sb.Append(",[疾病１０_痛風腎]");
			sb.Append(",[疾病１１_高血圧性腎臓障害]");
			sb.Append(",[疾病１２_脳血管疾患]");
			sb.Append(",[疾病１３_脳出血]");
			sb.Append(",[疾病１４_脳梗塞]");
			sb.Append(",[疾病１５_その他の脳血管疾患]");
			sb.Append(",[疾病１６_虚血性心疾患]");
			sb.Append(",[疾病１７_動脈閉塞]");
			sb.Append(",[疾病１８_大動脈疾患]");
			sb.Append(",[疾病１９_人工透析]");
			sb.Append(",[疾病２０_その他]");

			sb.Append(",[疾病８１_洞調整不全]");
			sb.Append(",[疾病８２_心疾患その他]");
			sb.Append(",[疾病８３_動脈硬化]");

			sb.Append(",[欠損_生年のみ]");
			sb.Append(",[欠損_レセプト種別]");
			sb.Append(",[有無_生活習慣病]");
			sb.Append(",[有無_老人医療受給者番号]");
			sb.Append(",[入院主病名]");
			// [SYS_DUMMY] is copied so the next statement can find the rows just inserted.
			sb.Append(",[SYS_DUMMY]");
			sb.Append(" from [rz20_temp_レセプト個別] ");
			sb.Append("; ");
			// 取込対応テーブル 
			sb.Append("insert into [" + clsCommon.p_obj団体.Tables.sqlレセプト個別取込対応 + "] ");
			// Writes one link row per new row: its [レセプトID], the constant 1 and its [SYS_DUMMY].
			sb.Append("select [org].[レセプトID],1,[org].[SYS_DUMMY] ");
			sb.Append("from [rz20_temp_レセプト個別] ");
			// The inner join on [SYS_DUMMY] finds the new rows. Earlier batches do not match
			// because their rows had the value cleared by the last statement here.
			sb.Append("inner join [" + clsCommon.p_obj団体.Tables.sqlレセプト個別 + "] as [org] ");
			sb.Append("on [rz20_temp_レセプト個別].[SYS_DUMMY] = [org].[SYS_DUMMY] ");
			sb.Append("; ");
			// 取込管理のアップデート
			sb.Append("update [" + clsCommon.p_obj団体.Tables.sqlレセプト取込管理 + "] ");
			// The timestamp comes from the local clock, formatted into the SQL text rather than
			// taken from the server.
			sb.Append("set [レセプト個別登録年月日] = '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' ");
			sb.Append("where [ID] in ");
			// Only the management rows named in the temp management table are stamped.
			sb.Append("(select [ID] from [rz20_temp_レセプト取込管理])");
			sb.Append("; "); // 取込管理のアップデート
			// 個別データのアップデート
			sb.Append("update [" + clsCommon.p_obj団体.Tables.sqlレセプト個別 + "] ");
			// The value is cleared after the link insert has used it; reversing these two
			// statements would leave the link table empty.
			sb.Append("set [SYS_DUMMY] = null ");
			sb.Append("where [SYS_DUMMY] in (");
			sb.Append("select [SYS_DUMMY] from [rz20_temp_レセプト個別])");
			sb.Append("; "); // 個別データのアップデート
			// SQLを発行する
			mm40Database.doSqlExecTran( sb.ToString() ); // sql実行
		}
	}
}
