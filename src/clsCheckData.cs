/*
 * Checks the converted data in the rz20_temp_ work tables and returns at most 100 problems, each
 * as a file line number and a message. getError uses the shared flag clsCommon.CHKERR to decide
 * whether to check at all. chkData builds one SQL statement from many subqueries and hands it to
 * mm40Database.doSqlQuery. Each subquery covers one rule group for one table: a CASE picks the
 * first failing rule per record, and only records with a message are kept. The groups are merged
 * with UNION, and the outer select folds the two line numbers into one.
 */
using System.Data;
using System.Text;

using rz20simple;

namespace rz30PlgConvOne
{
    class clsCheckData
    {
        /// <summary>
        /// globalの値がTRUEの場合のみ、データを検査する。
        /// </summary>
        /// <returns></returns>
        public DataTable getError()
        {
            // CHKERR is a public, writable static field of clsCommon, true by default, so its
            // value at the moment of the call decides whether any query runs.
            if (clsCommon.CHKERR)
            {
                return chkData();
            }
            else
            {
                // A new DataTable has no columns and no rows, so a caller counting rows sees no
                // errors.
                return new DataTable();
            }

        }
        /// <summary>
        /// 変換後のレセプト質管理情報、個別テーブルより
        /// 必要なデータが存在しているかどうか
        /// </summary>
        /// <returns></returns>
        private DataTable chkData()
        {
            StringBuilder sb = new StringBuilder();
            // top 100 caps the returned rows at 100, however many records fail.
            sb.Append("select top 100 ");
            sb.Append(" ( [ERMSG].[管理行番号] + [ERMSG].[行番号] - 1 ) as [行番号] ");
            sb.Append(",[ERMSG].[メッセージ]");
            sb.Append("from ");
            sb.Append("( ");
            // Every subquery yields the same columns in the same order (種別, 管理行番号, 行番号, 枝番号,
            // レコード識別番号, メッセージ), as UNION needs matching lists, yet only 行番号 and メッセージ reach the
            // outer select.
            sb.Append("select 'レセプト取込医療薬局機関' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // CASE returns the first matching branch, so each record gets at most one 都道府県 message
            // here. The null test must come first, because len and comparisons on null yield
            // unknown and would fall through to else null.
            sb.Append(",case when [a].[都道府県] is null then '都道府県が未設定です。'");
            sb.Append("      when len([a].[都道府県]) <> 2 then '都道府県が不正です。'");
            // This is a string comparison, which acts as a numeric range only because the branch
            // before has already forced exactly two characters; for example '48' fails here, while
            // '5' was caught by the length test.
            sb.Append("      when [a].[都道府県] < '01' or [a].[都道府県] > '47' then '都道府県が不正です。' ");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医療薬局機関] as [a] ");
            // Left joins keep a record even when its 医科共通 or 管理 row is missing; it is still
            // checked, only without a file line.
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[ID] = [b].[取込医療機関ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            // Filtering on the alias needs the derived table msg, since a column alias can't be
            // used in the WHERE of its own select.
            sb.Append("where [メッセージ] is not null ");
            // UNION, not UNION ALL, drops rows equal in every column, so a record that a join
            // repeats with identical values is listed once.
            sb.Append("union ");
            sb.Append("select 'レセプト取込医療薬局機関' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // The value must read as five digits whose first digit, the era in the message, is 1
            // to 5. For example, 43004 passes both tests and is then given to mmレセプト年月.
            sb.Append(",case when [a].[請求年月] is null then '請求年月が未設定です。' ");
            sb.Append("      when len(cast([a].[請求年月] as varchar)) <> 5 then '請求年月が不正です。' ");
            sb.Append("      when substring(cast([a].[請求年月] as varchar),1,1) < '1' ");
            sb.Append("        or substring(cast([a].[請求年月] as varchar),1,1) > '5' ");
            sb.Append("           then '請求年月の元号が不正です。'");
            // mmレセプト年月 is a database function whose null result is read as an invalid year-month;
            // it is reached only after the length and era tests pass.
            sb.Append("      when [dbo].[mmレセプト年月]([a].[請求年月]) is null then '請求年月が不正です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医療薬局機関] as [a]");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[ID] = [b].[取込医療機関ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医療薬局機関' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[医療機関コード] is null then '医療機関コードが未設定です。'");
            // Only the length is checked, so any 7-character value passes whatever its characters.
            sb.Append("      when len([a].[医療機関コード]) <> 7 then '医療機関コードが不正です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医療薬局機関] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[ID] = [b].[取込医療機関ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医療薬局機関' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // An empty string is not null and passes this check.
            sb.Append(",case when [a].[医療機関名称] is null then '医療機関名称が未設定です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医療薬局機関] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[ID] = [b].[取込医療機関ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[診療年月] is null then '診療年月が未設定です。'");
            sb.Append("      when len(cast([a].[診療年月] as varchar)) <> 5 then '診療年月が不正です。'");
            sb.Append("      when substring(cast([a].[診療年月] as varchar),1,1) < '1' ");
            sb.Append("        or substring(cast([a].[診療年月] as varchar),1,1) > '5' ");
            sb.Append("           then '診療年月の元号が不正です。'");
            sb.Append("      when [dbo].[mmレセプト年月]([a].[診療年月]) is null then '診療年月が不正です。'");
            // [b] is the institution row joined below, so 請求年月 comes from the institution the
            // record points to; with no such row the comparison is unknown and no message is
            // raised.
            sb.Append("      when [a].[診療年月] > [b].[請求年月] then '診療年月が請求年月より未来です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医療薬局機関] as [b] on [a].[取込医療機関ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [b].[レセプト共通ID] is null then '対応する保険者[HO]が見つかりません。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            // Putting 処理区分 = 1 in the ON clause rather than in WHERE keeps a 医科共通 record that has
            // no such 保険者 row, with all of [b] null, so it gets the not-found message.
            sb.Append("left join [rz20_temp_レセプト保険者] as [b] on [a].[ID] = [b].[レセプト共通ID] ");
            sb.Append("and 1 = [b].[処理区分] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append("[z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[氏名] is null then '氏名が未設定です。'");
            // datalength of the varchar cast counts bytes, not characters, so how many characters
            // fit in 40 depends on the bytes each takes in the database's code page.
            sb.Append("      when datalength(cast([a].[氏名] as varchar(100))) > 40 then '氏名が４０バイトを超えています。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append("[z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[男女区分] is null then '性別が未設定です。'");
            // Only 1 and 2 are accepted.
            sb.Append("      when [a].[男女区分] < 1 or [a].[男女区分] > 2 then '男女区分が不正です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[生年月日] is null then '生年月日が未設定です。'");
            // Here the era test comes before the length test, so a value of wrong length with a
            // bad first digit gets the era message.
            sb.Append("      when substring(cast([a].[生年月日] as varchar),1,1) < '1' ");
            sb.Append("        or substring(cast([a].[生年月日] as varchar),1,1) > '5' ");
            sb.Append("           then '生年月日の元号が不正です。'");
            sb.Append("      when len(cast([a].[生年月日] as varchar)) <> 7 then '生年月日が不正です。'");
            sb.Append("      when [dbo].[mmレセプト年月日]([a].[生年月日]) is null then '生年月日が不正です。'");
            // Dividing by 100 drops the day: under integer division 4300415 becomes 43004, which
            // can then be compared with the five-digit 診療年月 and 請求年月.
            sb.Append("      when [a].[生年月日] / 100 > [a].[診療年月] then '生年月日が診療年月より未来です。'");
            sb.Append("      when [a].[生年月日] / 100 > [b].[請求年月] then '生年月日が請求年月より未来です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医療薬局機関] as [b] on [a].[取込医療機関ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト取込医科共通' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // This CASE has no null branch: rows with a null 入院年月日 are removed by the WHERE below,
            // so the field is checked only when present.
            sb.Append(",case when len(cast([a].[入院年月日] as varchar)) <> 7 then '入院年月日が不正です。'");
            sb.Append("      when substring(cast([a].[入院年月日] as varchar),1,1) < '1' ");
            sb.Append("        or substring(cast([a].[入院年月日] as varchar),1,1) > '5' ");
            sb.Append("           then '入院年月日の元号が不正です。'");
            sb.Append("      when [dbo].[mmレセプト年月日]([a].[入院年月日]) is null then '入院年月日が不正です。'");
            sb.Append("      when [a].[入院年月日] / 100 > [a].[診療年月] then '入院年月日が診療年月より未来です。'");
            sb.Append("      when [a].[入院年月日] / 100 > [b].[請求年月] then '入院年月日が請求年月より未来です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト取込医科共通] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医療薬局機関] as [b] on [a].[取込医療機関ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [a].[取込管理ID] = [z].[ID] ");
            sb.Append("where [a].[入院年月日] is not null ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト保険者' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[保険者番号] is null then '保険者番号が未設定です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト保険者] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[レセプト共通ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            // Only 保険者 rows with 処理区分 = 1 are checked, here and in the next three subqueries,
            // which matches the 処理区分 used in the HO existence test.
            sb.Append("where [a].[処理区分] = 1 ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト保険者' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // 被保険者証記号 may be null, since only its length is tested and len of null gives unknown;
            // 被保険者証番号 must be present and at most 20 characters.
            sb.Append(",case when [被保険者証番号] is null then '被保険者証番号が未設定です。'");
            sb.Append("      when len([被保険者証記号]) > 20 then '被保険者証記号が２０文字を超えています。'");
            sb.Append("      when len([被保険者証番号]) > 20 then '被保険者証番号が２０文字を超えています。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト保険者] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[レセプト共通ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append("where [処理区分] = 1 ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト保険者' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[合計点数] is null then '合計点数が未設定です。'");
            sb.Append("else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト保険者] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[レセプト共通ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append("where [a].[処理区分] = 1 ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト保険者' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            sb.Append(",case when [a].[診療実日数_受付回数] is null then '診療実日数が未設定です。'");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト保険者] as [a] ");
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [b] on [a].[レセプト共通ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [b].[取込管理ID] = [z].[ID] ");
            sb.Append("where [a].[処理区分] = 1 ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            sb.Append("union ");
            sb.Append("select 'レセプト傷病名' as [種別],[msg].* ");
            sb.Append("from ");
            sb.Append("( ");
            sb.Append("select ");
            sb.Append(" [z].[取込ファイル行番号] as [管理行番号],[a].[行番号],[a].[枝番号],[a].[レコード識別番号] ");
            // The null test, era test, length test and function test run in this order, as for
            // 生年月日.
            sb.Append(",case when [a].[診療開始日] is null then '診療開始日が未設定です。' ");
            sb.Append("      when substring(cast([a].[診療開始日] as varchar),1,1) < '1' ");
            sb.Append("        or substring(cast([a].[診療開始日] as varchar),1,1) > '5' ");
            sb.Append("           then '診療開始日の元号が不正です。' ");
            sb.Append("      when len(cast([a].[診療開始日] as varchar)) <> 7 then '診療開始日が不正です。' ");
            sb.Append("      when [dbo].[mmレセプト年月日]([a].[診療開始日]) is null then '診療開始日が不正です。' ");
            // [c] supplies 診療年月, and [b], reached through [c], supplies 請求年月; both comparisons use
            // the same divide-by-100 step as for 生年月日.
            sb.Append("      when [a].[診療開始日] / 100 > [c].[診療年月] then '診療開始日が診療年月より未来です。' ");
            sb.Append("      when [a].[診療開始日] / 100 > [b].[請求年月] then '診療開始日が請求年月より未来です。' ");
            sb.Append("      else null ");
            sb.Append(" end as [メッセージ] ");
            sb.Append("from [rz20_temp_レセプト傷病名] as [a] ");
            // [c] must be joined before [b], because [b]'s join condition uses [c].取込医療機関ID.
            sb.Append("left join [rz20_temp_レセプト取込医科共通] as [c] on [a].[レセプト共通ID] = [c].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込医療薬局機関] as [b] on [c].[取込医療機関ID] = [b].[ID] ");
            sb.Append("left join [rz20_temp_レセプト取込管理] as [z] on [c].[取込管理ID] = [z].[ID] ");
            // Only 傷病名 rows with 処理区分 = 1 are checked.
            sb.Append("where [a].[処理区分] = 1 ");
            sb.Append(") as msg ");
            sb.Append("where [メッセージ] is not null ");
            // The alias ERMSG names the whole union, so the outer select at the top can reach its
            // columns.
            sb.Append(" ) as ERMSG");

            // The SQL goes as one built string with no parameters, and whatever doSqlQuery returns
            // is handed back to getError.
            return mm40Database.doSqlQuery(sb.ToString());

        }
    }
}
