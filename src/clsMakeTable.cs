/*
 * Sets up SQL Server objects: two scalar date functions, a disease-code master table with its seed
 * rows, and seven work tables. makeTable drops and recreates both functions. It creates and fills
 * the master only when that table is absent, then drops whichever work tables exist and recreates
 * all seven. The private sql methods only assemble T-SQL text with StringBuilder, and every
 * statement goes through mm40Database, so the class keeps no state between calls. dropTempTable
 * removes the work tables on their own, and a SqlException from either public method reaches the
 * caller as an ApplicationException carrying only the message.
 */
using System;
using System.Text;
using rz20simple;

namespace rz30PlgConvOne
{
/// <summary>
/// Declares no fields. Every method either builds T-SQL text or sends it through mm40Database, so
/// what a call does depends only on what already exists in the database.
/// </summary>
internal class clsMakeTable
{
    #region クラス変数

    #endregion

    #region クラス要件

    #endregion

    #region クラスイベント

    #endregion

    #region コンストラクタ＆デストラクタ

    #endregion

    #region パブリックプロパティ

    #endregion

    #region パブリック メソッド

    #endregion

    #region プライベート メソッド

    /// <summary>
    /// テーブル作成
    /// </summary>
    public void makeTable()
    {
        try
        {

            // Both functions are dropped when present and then recreated, so after every run their
            // bodies match the text built in this class. The existence check keeps the drop from
            // being sent for a function that is not there.
            if (mm40Database.ExistProcedure("mmレセプト年月日"))
            {
                mm40Database.doSqlExecTran("drop function [dbo].[mmレセプト年月日]");
            }
            // mmレセプト年月日 is created before mmレセプト年月 because the second function's body calls
            // dbo.mmレセプト年月日 by name. Keeping this order means the called function is already in
            // place when the caller is created.
            mm40Database.doSqlExecTran(this.sqlCreFunc年月日());

            if (mm40Database.ExistProcedure("mmレセプト年月"))
            {
                mm40Database.doSqlExecTran("drop function [dbo].[mmレセプト年月]");
            }
            mm40Database.doSqlExecTran(this.sqlCreFunc年月());

            // The master table is created and filled only when it is missing. An existing table is
            // left as it is, rows and all, so edits to sqlIns傷病名マスタ reach only databases that do
            // not have the table yet, and a table that exists but is empty is not refilled.
            if (!(mm40Database.ExistTable(rz20Table.rz20_mレセ電傷病名コード.ToString())))
            {
                mm40Database.doSqlExecTran(this.sqlCreateTable傷病名マスタ());
                // The inserts run right after the create and only in this branch, so they always
                // start on an empty table and no old row can clash with the primary key on 傷病名コード.
                mm40Database.doSqlExecTran(this.sqlIns傷病名マスタ());
            }

            // sqlCreateTableTmp issues plain CREATE TABLE statements with no existence check, so
            // any work table left from a previous run would make that batch fail; dropping first
            // prevents this. Any rows from an earlier run are discarded here.
            this.dropTemp();
            // All seven CREATE TABLE statements are sent in one call as a single batch separated
            // by semicolons.
            mm40Database.doSqlExecTran(this.sqlCreateTableTmp());

        }
        catch (System.Data.SqlClient.SqlException xx)
        {
            // Only SqlException is converted. The new ApplicationException keeps the message text
            // but not the original exception, so the SQL error number and stack are not passed on.
            // Exceptions of other types pass through unchanged.
            throw new System.ApplicationException(xx.Message);
        }

    }

    /// <summary>
    /// Public entry for removing the work tables without recreating them. It shares dropTemp with
    /// makeTable and converts SqlException the same way.
    /// </summary>
    public void dropTempTable()
    {
        try
        {
            dropTemp();
        }
        catch (System.Data.SqlClient.SqlException xx)
        {
            throw new System.ApplicationException(xx.Message);
        }
    }

    /// <summary>
    /// Checks each of the seven work tables separately and drops only those that exist, so a partly
    /// built set is still cleared, and a database with none of them is left unchanged. Each drop is
    /// sent as its own statement. The names match those used by sqlCreateTableTmp because both read
    /// them from the same rz20Table members.
    /// </summary>
    private void dropTemp()
    {
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト取込管理.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト取込管理.ToString());
        }

        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト取込医科共通.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト取込医科共通.ToString());
        }
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト保険者.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト保険者.ToString());
        }
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト取込医療薬局機関.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト取込医療薬局機関.ToString());
        }
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト傷病名.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト傷病名.ToString());
        }
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト診療行為.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト診療行為.ToString());
        }

        // レセプト個別 is the only work table without a primary key, but it is dropped the same way as
        // the others.
        if (mm40Database.ExistTable(rz20Table.rz20_temp_レセプト個別.ToString()))
        {
            mm40Database.doSqlExecTran("drop table " + rz20Table.rz20_temp_レセプト個別.ToString());
        }

 
    }

    /// <summary>
    /// テーブル作成SQL文その他
    /// </summary>
    /// <returns></returns>
    private string sqlCreateTable傷病名マスタ()
    {
        // Builds the CREATE TABLE text for the disease-code master. The table name comes from
        // ToString() on the rz20Table member and is bracketed, and the same name is reused to form
        // the constraint name, PK_ followed by the table name.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_mレセ電傷病名コード.ToString() + "]");
        sb.Append("(");
        // 傷病名コード becomes the clustered primary key, so each code can appear only once. グループ is
        // required, while 傷病名 may be null.
        sb.Append("[傷病名コード] [int] NOT NULL,");
        sb.Append("[グループ] [int] NOT NULL,");
        sb.Append("[傷病名] [nvarchar](50) COLLATE Japanese_CI_AS NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_mレセ電傷病名コード.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("(");
        sb.Append("[傷病名コード] ASC");
        sb.Append(")");
        // IGNORE_DUP_KEY = OFF makes an insert with a code that already exists raise an error
        // instead of being silently skipped.
        sb.Append("WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        return sb.ToString();

    }


    /// <summary>
    /// テーブル作成SQL文テンポラリ
    /// </summary>
    /// <returns></returns>
    private string sqlCreateTableTmp()
    {
        // Builds seven CREATE TABLE statements in one string, each ending in a semicolon so they
        // run as one batch. The first six share one shape: an int ID that is NOT NULL and is the
        // clustered primary key, followed by nullable columns. None of these IDs is an IDENTITY
        // column, so whatever inserts rows must supply the ID values itself.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト取込管理.ToString() + "]");
        sb.Append("(");
        // ID has no default and no IDENTITY, so every insert must give a distinct value. Because
        // IGNORE_DUP_KEY is OFF, a repeated ID is an error rather than being skipped.
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[レセプト管理番号] [bigint] NULL,");
        sb.Append("[保険医療機関の所在地] [nvarchar](80) NULL,");
        sb.Append("[予備１] [varchar](30) NULL,");
        sb.Append("[予備２] [int] NULL,");
        sb.Append("[予備３] [int] NULL,");
        sb.Append("[予備４] [nvarchar](100) NULL,");
        // レセプト個別登録年月日 is datetime, while the date-like columns in the other five keyed work tables
        // are stored as int.
        sb.Append("[レセプト個別登録年月日] [datetime] NULL,");
        sb.Append("[レセプト区分] [int] NULL,");
        sb.Append("[取込ファイル行番号] [int] NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト取込管理.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        // The WITH options are identical for all six keyed tables: no index padding, automatic
        // statistics updates left on, and both row and page locks allowed.
        sb.Append("WITH ");
        sb.Append("(PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        // The first ON [PRIMARY] places the primary key index and the second places the table, so
        // both land on the PRIMARY filegroup.
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        // 取込管理ID and 取込医療機関ID are plain int columns with no foreign key, so nothing in the
        // database checks that they refer to existing rows of the other work tables.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト取込医科共通.ToString() + "]");
        sb.Append("(");
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[取込管理ID] [int] NULL,");
        sb.Append("[取込医療機関ID] [int] NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[レセプト番号] [int] NULL,");
        sb.Append("[レセプト種別] [int] NULL,");
        // 診療年月, 生年月日 and 入院年月日 are int here. That is the input type taken by mmレセプト年月 and
        // mmレセプト年月日, which return datetime, and datetime is the type of the matching columns in
        // レセプト個別.
        sb.Append("[診療年月] [int] NULL,");
        sb.Append("[氏名] [nvarchar](40) NULL,");
        sb.Append("[男女区分] [int] NULL,");
        sb.Append("[生年月日] [int] NULL,");
        sb.Append("[給付割合] [int] NULL,");
        sb.Append("[入院年月日] [int] NULL,");
        sb.Append("[病棟区分] [varchar](8) NULL,");
        sb.Append("[標準負担額区分] [int] NULL,");
        sb.Append("[レセプト特記事項] [varchar](10) NULL,");
        sb.Append("[病床数] [int] NULL,");
        sb.Append("[カルテ番号等] [varchar](20) NULL,");
        sb.Append("[割引点数単価] [int] NULL,");
        sb.Append("[旧診療科] [varchar](2) NULL,");
        sb.Append("[レセプト総括区分] [int] NULL,");
        sb.Append("[明細情報数] [int] NULL,");
        sb.Append("[検索番号] [varchar](30) NULL,");
        sb.Append("[記録条件仕様年月情報] [int] NULL,");
        sb.Append("[請求情報] [nvarchar](40) NULL,");
        // The three numbered groups of 診療科名, 人体の部位等, 性別等, 医学的処置 and 特定疾病 give fixed room for at
        // most three entries per row.
        sb.Append("[診療科名１] [varchar](2) NULL,");
        sb.Append("[人体の部位等１] [varchar](3) NULL,");
        sb.Append("[性別等１] [varchar](3) NULL,");
        sb.Append("[医学的処置１] [varchar](3) NULL,");
        sb.Append("[特定疾病１] [varchar](3) NULL,");
        sb.Append("[診療科名２] [varchar](2) NULL,");
        sb.Append("[人体の部位等２] [varchar](3) NULL,");
        sb.Append("[性別等２] [varchar](3) NULL,");
        sb.Append("[医学的処置２] [varchar](3) NULL,");
        sb.Append("[特定疾病２] [varchar](3) NULL,");
        sb.Append("[診療科名３] [varchar](2) NULL,");
        sb.Append("[人体の部位等３] [varchar](3) NULL,");
        sb.Append("[性別等３] [varchar](3) NULL,");
        sb.Append("[医学的処置３] [varchar](3) NULL,");
        sb.Append("[特定疾病３] [varchar](3) NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト取込医科共通.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        sb.Append(" WITH ");
        sb.Append("(PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        // 保険者, 傷病名 and 診療行為 each carry a レセプト共通ID column, again with no foreign key, and each ends
        // with a 処理区分 int column.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト保険者.ToString() + "]");
        sb.Append("(");
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[レセプト共通ID] [int] NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[保険者番号] [varchar](8) NULL,");
        sb.Append("[被保険者証記号] [nvarchar](40) NULL,");
        sb.Append("[被保険者証番号] [nvarchar](40) NULL,");
        sb.Append("[診療実日数_受付回数] [int] NULL,");
        sb.Append("[合計点数] [int] NULL,");
        sb.Append("[食事生活療養回数] [int] NULL,");
        sb.Append("[食事生活療養合計金額] [int] NULL,");
        sb.Append("[職務上の事由] [int] NULL,");
        sb.Append("[証明書番号] [int] NULL,");
        sb.Append("[医療保険] [bigint] NULL,");
        sb.Append("[一部負担金] [int] NULL,");
        sb.Append("[減免区分] [int] NULL,");
        sb.Append("[減額割合] [int] NULL,");
        sb.Append("[減額金額] [int] NULL,");
        sb.Append("[標準負担額] [int] NULL,");
        sb.Append("[処理区分] [int] NULL,");

        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト保険者.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        sb.Append(" WITH (PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        // The 医療薬局機関 table has no column pointing at another work table. Only its own ID
        // identifies a row, and that is the value 取込医療機関ID in the 医科共通 table can hold.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト取込医療薬局機関.ToString() + "]");
        sb.Append("(");
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[審査支払機関] [int] NULL,");
        sb.Append("[都道府県] [varchar](2) NULL,");
        sb.Append("[点数表] [int] NULL,");
        // 医療機関コード and 都道府県 are varchar here, so leading zeros are kept. In レセプト個別, 医療機関コード and
        // 医療機関県コード are int, so moving a value across requires a conversion.
        sb.Append("[医療機関コード] [varchar](7) NULL,");
        sb.Append("[医療機関名称] [nvarchar](40) NULL,");
        sb.Append("[請求年月] [int] NULL,");
        sb.Append("[マルチボリューム識別情報] [int] NULL,");
        sb.Append("[電話番号] [varchar](15) NULL,");
        sb.Append("[レセプト区分] [int] NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト取込医療薬局機関.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        sb.Append(" WITH (PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        // 傷病名コード is int, the same type as the key of the disease-code master, so values can be
        // compared with that table directly.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト傷病名.ToString() + "]");
        sb.Append("(");
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[レセプト共通ID] [int] NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[傷病名コード] [int] NULL,");
        sb.Append("[診療開始日] [int] NULL,");
        sb.Append("[転帰区分] [int] NULL,");
        sb.Append("[修飾語コード] [varchar](80) NULL,");
        sb.Append("[傷病名称] [nvarchar](40) NULL,");
        sb.Append("[主傷病] [int] NULL,");
        sb.Append("[補足コメント] [nvarchar](40) NULL,");
        sb.Append("[処理区分] [int] NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト傷病名.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        sb.Append(" WITH (PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        // The 診療行為 table holds up to three pairs of comment code and text, followed by one int
        // column for each day of a month.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト診療行為.ToString() + "]");
        sb.Append("(");
        sb.Append("[ID] [int] NOT NULL,");
        sb.Append("[レセプト共通ID] [int] NULL,");
        sb.Append("[行番号] [int] NULL,");
        sb.Append("[枝番号] [int] NULL,");
        sb.Append("[レコード識別番号] [varchar](2) NULL,");
        sb.Append("[診療識別] [varchar](2) NULL,");
        sb.Append("[負担区分] [varchar](2) NULL,");
        sb.Append("[診療行為コード] [varchar](9) NULL,");
        sb.Append("[数量データ] [int] NULL,");
        sb.Append("[点数] [int] NULL,");
        sb.Append("[回数] [int] NULL,");
        sb.Append("[コメントコード１] [varchar](9) NULL,");
        sb.Append("[文字データ１] [nvarchar](100) NULL,");
        sb.Append("[コメントコード２] [varchar](9) NULL,");
        sb.Append("[文字データ２] [nvarchar](100) NULL,");
        sb.Append("[コメントコード３] [varchar](9) NULL,");
        sb.Append("[文字データ３] [nvarchar](100) NULL,");

        // There are exactly 31 day columns, numbered 1 through 31 with full-width digits. Code
        // that builds these column names must use the same form, for example １０日の情報 and not
        // 10日の情報.
        sb.Append("[１日の情報] [int] NULL,");
        sb.Append("[２日の情報] [int] NULL,");
        sb.Append("[３日の情報] [int] NULL,");
        sb.Append("[４日の情報] [int] NULL,");
        sb.Append("[５日の情報] [int] NULL,");
        sb.Append("[６日の情報] [int] NULL,");
        sb.Append("[７日の情報] [int] NULL,");
        sb.Append("[８日の情報] [int] NULL,");
        sb.Append("[９日の情報] [int] NULL,");
        sb.Append("[１０日の情報] [int] NULL,");
        sb.Append("[１１日の情報] [int] NULL,");
        sb.Append("[１２日の情報] [int] NULL,");
        sb.Append("[１３日の情報] [int] NULL,");
        sb.Append("[１４日の情報] [int] NULL,");
        sb.Append("[１５日の情報] [int] NULL,");
        sb.Append("[１６日の情報] [int] NULL,");
        sb.Append("[１７日の情報] [int] NULL,");
        sb.Append("[１８日の情報] [int] NULL,");
        sb.Append("[１９日の情報] [int] NULL,");
        sb.Append("[２０日の情報] [int] NULL,");
        sb.Append("[２１日の情報] [int] NULL,");
        sb.Append("[２２日の情報] [int] NULL,");
        sb.Append("[２３日の情報] [int] NULL,");
        sb.Append("[２４日の情報] [int] NULL,");
        sb.Append("[２５日の情報] [int] NULL,");
        sb.Append("[２６日の情報] [int] NULL,");
        sb.Append("[２７日の情報] [int] NULL,");
        sb.Append("[２８日の情報] [int] NULL,");
        sb.Append("[２９日の情報] [int] NULL,");
        sb.Append("[３０日の情報] [int] NULL,");
        sb.Append("[３１日の情報] [int] NULL,");
        sb.Append("[処理区分] [int] NULL,");
        sb.Append(" CONSTRAINT [PK_" + rz20Table.rz20_temp_レセプト診療行為.ToString() + "] PRIMARY KEY CLUSTERED ");
        sb.Append("( [ID] ASC )");
        sb.Append(" WITH (PAD_INDEX  = OFF,");
        sb.Append("STATISTICS_NORECOMPUTE  = OFF,");
        sb.Append("IGNORE_DUP_KEY = OFF,");
        sb.Append("ALLOW_ROW_LOCKS  = ON,");
        sb.Append("ALLOW_PAGE_LOCKS  = ON");
        sb.Append(") ON [PRIMARY]");
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");


        // レセプト個別 is built differently from the six tables above. It has no NOT NULL ID and no
        // primary key, so duplicate rows are accepted. Every text column carries an explicit
        // Japanese_CI_AS collation, and its date columns are datetime instead of int.
        sb.Append("CREATE TABLE ");
        sb.Append("[" + rz20Table.rz20_temp_レセプト個別.ToString() + "]");
        sb.Append("(");
        // レセプトID is nullable and unconstrained, unlike the ID columns of the other work tables.
        sb.Append("[レセプトID] [int] NULL,");
        sb.Append("[医療機関県コード] [int] NULL,");
        sb.Append("[医療機関コード] [int] NULL,");
        sb.Append("[医療機関名称] [nvarchar](50) COLLATE Japanese_CI_AS NULL,");
        sb.Append("[請求年月] [datetime] NULL,");
        sb.Append("[レセプト番号] [int] NULL,");
        sb.Append("[レセプト種別] [int] NULL,");
        sb.Append("[診療年月] [datetime] NULL,");
        sb.Append("[氏名] [nvarchar](40) COLLATE Japanese_CI_AS NULL,");
        sb.Append("[性別] [int] NULL,");
        sb.Append("[生年月日] [datetime] NULL,");
        sb.Append("[年齢] [int] NULL,");
        sb.Append("[個人番号] [bigint] NULL,");
        sb.Append("[データ管理番号1] [bigint] NULL,");
        sb.Append("[入院年月日] [datetime] NULL,");
        sb.Append("[レセプト特記事項] [varchar](10) COLLATE Japanese_CI_AS NULL,");
        sb.Append("[診療科] [int] NULL,");
        // 保険者番号 is int here but varchar(8) in the 保険者 work table, so moving a value across needs a
        // conversion, and leading zeros do not survive it.
        sb.Append("[保険者番号] [int] NULL,");
        sb.Append("[被保険者記号] [nvarchar](20) COLLATE Japanese_CI_AS NULL,");
        sb.Append("[被保険者番号] [nvarchar](20) COLLATE Japanese_CI_AS NULL,");
        sb.Append("[診療実日数] [int] NULL,");
        // 合計点数 is bigint here, wider than the int used for the same column in the 保険者 work table.
        sb.Append("[合計点数] [bigint] NULL,");
        sb.Append("[転帰] [int] NULL,");
        sb.Append("[入院外来] [int] NULL,");
        // The 疾病 columns are datetime, so each holds a date rather than a yes/no flag. Their
        // two-digit prefixes run from 01 to 20 and then from 81 to 83. The グループ values seeded into
        // the master fall within 1 to 20.
        sb.Append("[疾病０１_糖尿病] [datetime] NULL,");
        sb.Append("[疾病０２_インスリン] [datetime] NULL,");
        sb.Append("[疾病０３_高血圧] [datetime] NULL,");
        sb.Append("[疾病０４_脂質異常] [datetime] NULL,");
        sb.Append("[疾病０５_高尿酸血症] [datetime] NULL,");
        sb.Append("[疾病０６_肝機能障害] [datetime] NULL,");
        sb.Append("[疾病０７_糖尿病性神経障害] [datetime] NULL,");
        sb.Append("[疾病０８_糖尿病性網膜症] [datetime] NULL,");
        sb.Append("[疾病０９_糖尿病性腎症] [datetime] NULL,");
        sb.Append("[疾病１０_痛風腎] [datetime] NULL,");
        sb.Append("[疾病１１_高血圧性腎臓障害] [datetime] NULL,");
        sb.Append("[疾病１２_脳血管疾患] [datetime] NULL,");
        sb.Append("[疾病１３_脳出血] [datetime] NULL,");
        sb.Append("[疾病１４_脳梗塞] [datetime] NULL,");
        sb.Append("[疾病１５_その他の脳血管疾患] [datetime] NULL,");
        sb.Append("[疾病１６_虚血性心疾患] [datetime] NULL,");
        sb.Append("[疾病１７_動脈閉塞] [datetime] NULL,");
        sb.Append("[疾病１８_大動脈疾患] [datetime] NULL,");
        sb.Append("[疾病１９_人工透析] [datetime] NULL,");
        sb.Append("[疾病２０_その他] [datetime] NULL,");
        sb.Append("[疾病８１_洞調整不全] [datetime] NULL,");
        sb.Append("[疾病８２_心疾患その他] [datetime] NULL,");
        sb.Append("[疾病８３_動脈硬化] [datetime] NULL,");
        // The 欠損 and 有無 columns are nullable int with no check constraint, so any integer is
        // accepted.
        sb.Append("[欠損_生年のみ] [int] NULL,");
        sb.Append("[欠損_レセプト種別] [int] NULL,");
        sb.Append("[有無_生活習慣病] [int] NULL,");
        sb.Append("[有無_老人医療受給者番号] [int] NULL,");
        sb.Append("[入院主病名] [nvarchar](100) COLLATE Japanese_CI_AS NULL,");
        // SYS_DUMMY is the only NOT NULL column in this table and has no default, so every insert
        // must give it a value or the insert fails.
        sb.Append("[SYS_DUMMY] [int] NOT NULL");
        // Only one ON [PRIMARY] closes this statement because the table has no constraint index to
        // place.
        sb.Append(") ON [PRIMARY]");
        sb.Append("; ");

        return sb.ToString();

    }

    /// <summary>
    /// 名チェックマスタ
    /// </summary>
    /// <returns></returns>
    private string sqlIns傷病名マスタ()
    {
        // Builds the seed rows for the disease-code master as one string of separate INSERT
        // statements, one per code, each ending in a semicolon so makeTable sends them as a single
        // batch. Each row gives a code, a numeric group and a name. The rows are ordered by group,
        // and the groups used are 1, 3 to 11, 13 to 18 and 20.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // wkInsSql is the shared prefix carrying the column list, so every values tuple must keep
        // the order 傷病名コード, グループ, 傷病名. For the first row the appended text reads insert into
        // [table] ([傷病名コード],[グループ],[傷病名]) values (2500013,1,'糖尿病'); with the real table name in
        // the brackets.
        string wkInsSql = "insert into [" + rz20Table.rz20_mレセ電傷病名コード.ToString() + "] ([傷病名コード],[グループ],[傷病名]) values ";

        // Names are single-quoted literals stored exactly as written, including the spaces inside
        // some of them, so a text match on 傷病名 must use the same spacing. A new name that contains
        // a single quote would need the quote doubled.
        sb.Append(wkInsSql + "(2500013,1,'糖尿病'); ");
        sb.Append(wkInsSql + "(2500015,1,'２型糖尿病'); ");
        sb.Append(wkInsSql + "(8830405,1,'安定型糖尿病'); ");
        sb.Append(wkInsSql + "(2500001,1,'インスリン 抵抗性糖尿病'); ");
        sb.Append(wkInsSql + "(8835244,1,'若年 ２型糖尿病'); ");
        sb.Append(wkInsSql + "(8841698,1,'２型糖尿病 ・糖尿病性合併症 なし'); ");
        sb.Append(wkInsSql + "(8841689,1,'２型糖尿病 ・昏睡合併 あり'); ");
        sb.Append(wkInsSql + "(8830041,1,'２型糖尿病性昏睡'); ");
        sb.Append(wkInsSql + "(8841690,1,'２型糖尿病 ・ケトアシドーシス 合併 あり'); ");
        sb.Append(wkInsSql + "(8830040,1,'２型糖尿病性 ケトアシドーシス'); ");
        sb.Append(wkInsSql + "(8841695,1,'２型糖尿病 ・関節合併症 あり'); ");
        sb.Append(wkInsSql + "(8841696,1,'２型糖尿病 ・糖尿病性合併症 あり'); ");
        sb.Append(wkInsSql + "(8841697,1,'２型糖尿病 ・多発糖尿病性合併症  あり'); ");
        sb.Append(wkInsSql + "(2507028,1,'糖尿病合併症'); ");
        sb.Append(wkInsSql + "(2502004,1,'高浸透圧性非 ケトン 性昏睡'); ");
        sb.Append(wkInsSql + "(2502006,1,'糖尿病性昏睡'); ");
        sb.Append(wkInsSql + "(2501002,1,'糖尿病性 アシドーシス'); ");
        sb.Append(wkInsSql + "(2501003,1,'糖尿病性 アセトン 血症'); ");
        sb.Append(wkInsSql + "(2501005,1,'糖尿病性 ケトアシドーシス'); ");
        sb.Append(wkInsSql + "(2507025,1,'糖尿病性関節症'); ");
        sb.Append(wkInsSql + "(8838068,1,'糖尿病性骨症'); ");
        sb.Append(wkInsSql + "(8838072,1,'糖尿病性精神障害'); ");
        sb.Append(wkInsSql + "(8838073,1,'糖尿病性 そう 痒症'); ");
        sb.Append(wkInsSql + "(2507029,1,'糖尿病性皮膚障害'); ");
        sb.Append(wkInsSql + "(8843439,1,'糖尿病 ・糖尿病性合併症 なし'); ");
        sb.Append(wkInsSql + "(2500024,1,'膵性糖尿病'); ");
        sb.Append(wkInsSql + "(8843377,1,'膵性糖尿病 ・昏睡合併 あり'); ");
        sb.Append(wkInsSql + "(8843376,1,'膵性糖尿病 ・ケトアシドーシス 合併 あり'); ");
        sb.Append(wkInsSql + "(8843381,1,'膵性糖尿病 ・糖尿病性合併症 あり'); ");
        sb.Append(wkInsSql + "(8843380,1,'膵性糖尿病 ・多発糖尿病性合併症  あり'); ");
        sb.Append(wkInsSql + "(8843382,1,'膵性糖尿病 ・糖尿病性合併症 なし'); ");
        sb.Append(wkInsSql + "(8833421,3,'高血圧症'); ");
        sb.Append(wkInsSql + "(8840107,3,'本態性高血圧症'); ");
        sb.Append(wkInsSql + "(8832479,3,'境界型高血圧症'); ");
        sb.Append(wkInsSql + "(8842500,3,'収縮期高血圧症'); ");
        sb.Append(wkInsSql + "(8833422,3,'高血圧性 うっ 血性心不全'); ");
        sb.Append(wkInsSql + "(8833426,3,'高血圧性心不全'); ");
        sb.Append(wkInsSql + "(4029010,3,'高血圧性心疾患'); ");
        sb.Append(wkInsSql + "(2724007,4,'高脂血症'); ");
        sb.Append(wkInsSql + "(2724037,4,'高ＨＤＬ 血症'); ");
        sb.Append(wkInsSql + "(2724036,4,'高ＬＤＬ 血症'); ");
        sb.Append(wkInsSql + "(2720004,4,'高コレステロール 血症'); ");
        sb.Append(wkInsSql + "(2721002,4,'高トリグリセライド血症'); ");
        sb.Append(wkInsSql + "(8833881,4,'混合型高脂質血症'); ");
        sb.Append(wkInsSql + "(2723001,4,'高カイロミクロン血症'); ");
        sb.Append(wkInsSql + "(8833722,4,'高リポ蛋白血症'); ");
        sb.Append(wkInsSql + "(8838067,4,'糖尿病性高コレステロール血症'); ");
        sb.Append(wkInsSql + "(8833435,4,'高コレステロール血症性黄色腫'); ");
        sb.Append(wkInsSql + "(2724023,4,'食事性高脂血症'); ");
        sb.Append(wkInsSql + "(2724012,4,'本態性高脂血症'); ");
        sb.Append(wkInsSql + "(2729002,4,'脂質代謝異常'); ");
        sb.Append(wkInsSql + "(7906015,5,'高尿酸血症'); ");
        sb.Append(wkInsSql + "(7906033,5,'無症候性高尿酸血症'); ");
        sb.Append(wkInsSql + "(2749004,5,'痛風'); ");
        sb.Append(wkInsSql + "(2748002,5,'痛風結節'); ");
        sb.Append(wkInsSql + "(2740005,5,'肩関節痛風'); ");
        sb.Append(wkInsSql + "(2749008,5,'原発性痛風'); ");
        sb.Append(wkInsSql + "(7168007,5,'痛風性関節炎'); ");
        sb.Append(wkInsSql + "(8837836,5,'痛風性関節症'); ");
        sb.Append(wkInsSql + "(2749010,5,'定型痛風'); ");
        sb.Append(wkInsSql + "(8837837,5,'痛風発作'); ");
        sb.Append(wkInsSql + "(5718008,6,'脂肪肝'); ");
        sb.Append(wkInsSql + "(8838064,6,'糖尿病性肝障害'); ");
        sb.Append(wkInsSql + "(8830340,6,'アルコール性脂肪肝'); ");
        sb.Append(wkInsSql + "(8835147,6,'ジーベ症候群'); ");
        sb.Append(wkInsSql + "(8830333,6,'アルコール性肝炎'); ");
        sb.Append(wkInsSql + "(5711001,6,'急性アルコール性肝炎'); ");
        sb.Append(wkInsSql + "(8830334,6,'アルコール性肝疾患'); ");
        sb.Append(wkInsSql + "(5712001,6,'アルコール性肝硬変'); ");
        sb.Append(wkInsSql + "(8830335,6,'アルコール性肝不全'); ");
        sb.Append(wkInsSql + "(8830168,6,'亜急性アルコール性肝不全'); ");
        sb.Append(wkInsSql + "(8832275,6,'急性アルコール性肝不全'); ");
        sb.Append(wkInsSql + "(8840298,6,'慢性アルコール性肝不全'); ");
        sb.Append(wkInsSql + "(8843497,6,'非アルコール性脂肪性肝炎'); ");
        sb.Append(wkInsSql + "(8841693,7,'２型糖尿病・神経学的合併症あり'); ");
        sb.Append(wkInsSql + "(8830043,7,'２型糖尿病性ニューロパチー'); ");
        sb.Append(wkInsSql + "(8830044,7,'２型糖尿病性ミオパチー'); ");
        sb.Append(wkInsSql + "(2505021,7,'糖尿病性筋萎縮症'); ");
        sb.Append(wkInsSql + "(8838069,7,'糖尿病性神経因性膀胱'); ");
        sb.Append(wkInsSql + "(2505011,7,'糖尿病性神経痛'); ");
        sb.Append(wkInsSql + "(8838070,7,'糖尿病性自律神経ニューロパチー'); ");
        sb.Append(wkInsSql + "(8838074,7,'糖尿病性多発ニューロパチー'); ");
        sb.Append(wkInsSql + "(8838075,7,'糖尿病性単ニューロパチー'); ");
        sb.Append(wkInsSql + "(8838078,7,'糖尿病性ニューロパチー'); ");
        sb.Append(wkInsSql + "(2505018,7,'糖尿病性末梢神経障害'); ");
        sb.Append(wkInsSql + "(8843378,7,'膵性糖尿病・神経学的合併症あり'); ");
        sb.Append(wkInsSql + "(8838065,7,'糖尿病性眼筋麻痺'); ");
        sb.Append(wkInsSql + "(8841692,8,'２型糖尿病・眼合併症あり'); ");
        sb.Append(wkInsSql + "(8830045,8,'２型糖尿病性網膜症'); ");
        sb.Append(wkInsSql + "(8836564,8,'前糖尿病性網膜症'); ");
        sb.Append(wkInsSql + "(2504010,8,'増殖性糖尿病性網膜症'); ");
        sb.Append(wkInsSql + "(2504012,8,'糖尿病黄斑症'); ");
        sb.Append(wkInsSql + "(2504004,8,'糖尿病性虹彩炎'); ");
        sb.Append(wkInsSql + "(2504005,8,'糖尿病性中心性網膜症'); ");
        sb.Append(wkInsSql + "(2504006,8,'糖尿病性白内障'); ");
        sb.Append(wkInsSql + "(2504013,8,'糖尿病網膜症'); ");
        sb.Append(wkInsSql + "(8843375,8,'膵性糖尿病・眼合併症あり'); ");
        sb.Append(wkInsSql + "(8841691,9,'２型糖尿病・腎合併症あり'); ");
        sb.Append(wkInsSql + "(8830042,9,'２型糖尿病性腎症'); ");
        sb.Append(wkInsSql + "(8838071,9,'糖尿病性腎硬化症'); ");
        sb.Append(wkInsSql + "(2503005,9,'糖尿病性腎症'); ");
        sb.Append(wkInsSql + "(2503007,9,'糖尿病性腎不全'); ");
        sb.Append(wkInsSql + "(8832747,9,'キンメルスチール・ウイルソン症候群'); ");
        sb.Append(wkInsSql + "(8843379,9,'膵性糖尿病・腎合併症あり'); ");
        sb.Append(wkInsSql + "(2741001,10,'痛風腎'); ");
        sb.Append(wkInsSql + "(8833427,11,'高血圧性腎不全'); ");
        sb.Append(wkInsSql + "(4039001,11,'悪性腎硬化症'); ");
        sb.Append(wkInsSql + "(5879003,11,'良性腎硬化症'); ");
        sb.Append(wkInsSql + "(4039033,11,'高血圧性腎硬化症'); ");
        sb.Append(wkInsSql + "(4039005,11,'高血圧性腎疾患'); ");
        sb.Append(wkInsSql + "(4039006,11,'高血圧性腎症'); ");
        sb.Append(wkInsSql + "(8833425,11,'高血圧性心腎症'); ");
        sb.Append(wkInsSql + "(4039036,11,'細動脈硬化性萎縮腎'); ");
        sb.Append(wkInsSql + "(4039026,11,'動脈硬化性萎縮腎'); ");
        sb.Append(wkInsSql + "(4039025,11,'動脈硬化腎'); ");
        sb.Append(wkInsSql + "(4039028,11,'動脈硬化性腎硬化症'); ");
        sb.Append(wkInsSql + "(4039015,11,'腎硬化症'); ");
        // No row uses group 12, so the list moves straight from group 11 to group 13 here.
        sb.Append(wkInsSql + "(4319020,13,'脳出血'); ");
        sb.Append(wkInsSql + "(4310038,13,'視床出血'); ");
        sb.Append(wkInsSql + "(4319027,13,'脳皮質下出血'); ");
        sb.Append(wkInsSql + "(8839257,13,'皮質脳内出血'); ");
        sb.Append(wkInsSql + "(8841358,13,'橋出血'); ");
        sb.Append(wkInsSql + "(4319013,13,'脳幹部出血'); ");
        sb.Append(wkInsSql + "(4319006,13,'小脳出血'); ");
        sb.Append(wkInsSql + "(4319032,13,'血腫脳室内穿破'); ");
        sb.Append(wkInsSql + "(4319018,13,'脳室内出血'); ");
        sb.Append(wkInsSql + "(8836998,13,'多発限局性脳内出血'); ");
        sb.Append(wkInsSql + "(4319003,13,'高血圧性脳内出血'); ");
        sb.Append(wkInsSql + "(4319009,13,'特発性脳内出血'); ");
        sb.Append(wkInsSql + "(4389017,13,'脳出血後遺症'); ");
        sb.Append(wkInsSql + "(8838708,14,'脳梗塞'); ");
        sb.Append(wkInsSql + "(8838705,14,'脳血栓症'); ");
        sb.Append(wkInsSql + "(4359007,14,'一過性脳虚血発作'); ");
        sb.Append(wkInsSql + "(8838690,14,'脳外主幹動脈血栓症脳梗塞'); ");
        sb.Append(wkInsSql + "(8838692,14,'脳外主幹動脈閉塞脳梗塞'); ");
        sb.Append(wkInsSql + "(8842255,14,'アテローム血栓性脳梗塞'); ");
        sb.Append(wkInsSql + "(4341052,14,'穿通枝梗塞'); ");
        sb.Append(wkInsSql + "(8838703,14,'脳血管閉塞性脳梗塞'); ");
        sb.Append(wkInsSql + "(8835486,14,'静脈血栓性脳梗塞'); ");
        sb.Append(wkInsSql + "(3259015,14,'静脈性脳梗塞'); ");
        sb.Append(wkInsSql + "(4341049,14,'ラクナ梗塞'); ");
        sb.Append(wkInsSql + "(4341002,14,'延髄梗塞'); ");
        sb.Append(wkInsSql + "(4341005,14,'橋梗塞'); ");
        sb.Append(wkInsSql + "(4341044,14,'出血性脳梗塞'); ");
        sb.Append(wkInsSql + "(4341010,14,'小脳梗塞'); ");
        sb.Append(wkInsSql + "(4341018,14,'多発性脳梗塞'); ");
        sb.Append(wkInsSql + "(4341027,14,'脳幹梗塞'); ");
        sb.Append(wkInsSql + "(4341056,14,'分水界梗塞'); ");
        sb.Append(wkInsSql + "(4341045,14,'無症候性脳梗塞'); ");
        sb.Append(wkInsSql + "(4349005,14,'再発性脳梗塞'); ");
        sb.Append(wkInsSql + "(8838753,14,'脳軟化症'); ");
        sb.Append(wkInsSql + "(8838704,14,'脳血管発作'); ");
        sb.Append(wkInsSql + "(8838742,14,'脳底動脈血栓症'); ");
        sb.Append(wkInsSql + "(8838746,14,'脳底動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8838744,14,'脳底動脈先端塞栓症'); ");
        sb.Append(wkInsSql + "(8838300,14,'内頚動脈血栓症'); ");
        sb.Append(wkInsSql + "(8838304,14,'内頚動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8837827,14,'椎骨動脈血栓症'); ");
        sb.Append(wkInsSql + "(8837830,14,'椎骨動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8837620,14,'中大脳動脈血栓症'); ");
        sb.Append(wkInsSql + "(8837623,14,'中大脳動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8837621,14,'中大脳動脈症候群'); ");
        sb.Append(wkInsSql + "(8836543,14,'前大脳動脈血栓症'); ");
        sb.Append(wkInsSql + "(8836546,14,'前大脳動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8836544,14,'前大脳動脈症候群'); ");
        sb.Append(wkInsSql + "(8833555,14,'後大脳動脈血栓症'); ");
        sb.Append(wkInsSql + "(8833558,14,'後大脳動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8833556,14,'後大脳動脈症候群'); ");
        sb.Append(wkInsSql + "(8834812,14,'小脳動脈血栓症'); ");
        sb.Append(wkInsSql + "(8834814,14,'小脳動脈閉塞'); ");
        sb.Append(wkInsSql + "(8834809,14,'小脳卒中症候群'); ");
        sb.Append(wkInsSql + "(8838750,14,'脳動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8838694,14,'脳虚血症'); ");
        sb.Append(wkInsSql + "(4371003,14,'虚血性脳血管障害'); ");
        sb.Append(wkInsSql + "(4379014,14,'虚血性白質脳症'); ");
        sb.Append(wkInsSql + "(4341026,14,'陳旧性脳梗塞'); ");
        sb.Append(wkInsSql + "(4330012,14,'脳底動脈先端症候群'); ");
        sb.Append(wkInsSql + "(3489059,14,'外側延髄症候群'); ");
        sb.Append(wkInsSql + "(3488005,14,'視床痛'); ");
        sb.Append(wkInsSql + "(3489035,14,'閉じこめ症候群'); ");
        sb.Append(wkInsSql + "(3526001,14,'クロード症候群'); ");
        sb.Append(wkInsSql + "(4341051,14,'小窩性卒中'); ");
        sb.Append(wkInsSql + "(4370003,14,'動脈硬化性脳症'); ");
        sb.Append(wkInsSql + "(8834968,14,'進行性血管性白質脳症'); ");
        sb.Append(wkInsSql + "(8838688,14,'脳幹卒中症候群'); ");
        sb.Append(wkInsSql + "(8834808,14,'小脳梗塞後遺症'); ");
        sb.Append(wkInsSql + "(4389014,14,'脳梗塞後遺症'); ");
        sb.Append(wkInsSql + "(8838709,14,'脳梗塞後の片麻痺'); ");
        sb.Append(wkInsSql + "(4332006,14,'椎骨動脈血行不全'); ");
        sb.Append(wkInsSql + "(8837831,14,'椎骨脳底動脈灌流不全症'); ");
        sb.Append(wkInsSql + "(4333004,14,'椎骨脳底動脈循環不全'); ");
        sb.Append(wkInsSql + "(4359041,14,'脳底動脈循環不全'); ");
        sb.Append(wkInsSql + "(4369009,15,'脳卒中'); ");
        sb.Append(wkInsSql + "(4369016,15,'虚血性脳卒中'); ");
        sb.Append(wkInsSql + "(4369014,15,'進行性脳卒中'); ");
        sb.Append(wkInsSql + "(4369015,15,'切迫脳卒中'); ");
        sb.Append(wkInsSql + "(4389024,15,'脳卒中後遺症'); ");
        sb.Append(wkInsSql + "(3458023,15,'脳卒中後てんかん'); ");
        sb.Append(wkInsSql + "(4389027,15,'脳卒中後片麻痺'); ");
        sb.Append(wkInsSql + "(4139007,16,'狭心症'); ");
        sb.Append(wkInsSql + "(8832508,16,'狭心症症候群'); ");
        sb.Append(wkInsSql + "(4149007,16,'虚血性心疾患'); ");
        sb.Append(wkInsSql + "(8834919,16,'心筋梗塞'); ");
        sb.Append(wkInsSql + "(8834877,16,'初発労作型狭心症'); ");
        sb.Append(wkInsSql + "(4119019,16,'切迫心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833544,16,'梗塞前症候群'); ");
        sb.Append(wkInsSql + "(8836815,16,'増悪型狭心症'); ");
        sb.Append(wkInsSql + "(8836816,16,'増悪労作型狭心症'); ");
        sb.Append(wkInsSql + "(4139026,16,'不安定狭心症'); ");
        sb.Append(wkInsSql + "(8841211,16,'労作時兼安静時狭心症'); ");
        sb.Append(wkInsSql + "(8841212,16,'労作性狭心症'); ");
        sb.Append(wkInsSql + "(8832400,16,'急性前側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832401,16,'急性前壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832402,16,'急性前壁心尖心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832403,16,'急性前壁中隔心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832297,16,'急性下後壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832298,16,'急性下側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832310,16,'急性下壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8843284,16,'急性右室梗塞'); ");
        sb.Append(wkInsSql + "(8832326,16,'急性基部側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832338,16,'急性高位側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832356,16,'急性後基部心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832357,16,'急性後側部心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832347,16,'急性後壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832348,16,'急性後壁中隔心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832387,16,'急性心尖側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832404,16,'急性側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832409,16,'急性中隔心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832316,16,'急性貫壁性心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832389,16,'急性心内膜下梗塞'); ");
        sb.Append(wkInsSql + "(8842459,16,'右室梗塞'); ");
        sb.Append(wkInsSql + "(8831448,16,'下壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8831575,16,'冠状動脈血栓症'); ");
        sb.Append(wkInsSql + "(8831576,16,'冠状動脈血栓塞栓症'); ");
        sb.Append(wkInsSql + "(8832376,16,'急性心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833682,16,'後壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833965,16,'再発性前壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833970,16,'再発性中隔心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833961,16,'再発性下壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833962,16,'再発性後壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833966,16,'再発性側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8833963,16,'再発性心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832383,16,'急性心筋梗塞後心膜血腫'); ");
        sb.Append(wkInsSql + "(8832381,16,'急性心筋梗塞後心房中隔穿孔'); ");
        sb.Append(wkInsSql + "(8832378,16,'急性心筋梗塞後心室中隔穿孔'); ");
        sb.Append(wkInsSql + "(8832380,16,'急性心筋梗塞後心破裂'); ");
        sb.Append(wkInsSql + "(8832377,16,'急性心筋梗塞後腱索断裂'); ");
        sb.Append(wkInsSql + "(8832384,16,'急性心筋梗塞後乳頭筋断裂'); ");
        sb.Append(wkInsSql + "(8832385,16,'急性心筋梗塞後乳頭筋不全症'); ");
        sb.Append(wkInsSql + "(8832379,16,'急性心筋梗塞後心室内血栓症'); ");
        sb.Append(wkInsSql + "(8832382,16,'急性心筋梗塞後心房内血栓症'); ");
        sb.Append(wkInsSql + "(8831578,16,'冠状動脈塞栓症'); ");
        sb.Append(wkInsSql + "(4119015,16,'心筋梗塞後症候群'); ");
        sb.Append(wkInsSql + "(8838289,16,'ドレッスラー症候群'); ");
        sb.Append(wkInsSql + "(8832330,16,'急性虚血性心疾患'); ");
        sb.Append(wkInsSql + "(4140013,16,'冠動脈硬化性心疾患'); ");
        sb.Append(wkInsSql + "(8837801,16,'陳旧性下壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8837804,16,'陳旧性後壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8837807,16,'陳旧性心筋梗塞'); ");
        sb.Append(wkInsSql + "(8837809,16,'陳旧性前壁中隔心筋梗塞'); ");
        sb.Append(wkInsSql + "(8837810,16,'陳旧性側壁心筋梗塞'); ");
        sb.Append(wkInsSql + "(8832678,16,'虚血性心筋症'); ");
        sb.Append(wkInsSql + "(4148001,16,'心筋虚血'); ");
        sb.Append(wkInsSql + "(8842460,16,'右室自由壁破裂'); ");
        sb.Append(wkInsSql + "(8842490,16,'左室自由壁破裂'); ");
        sb.Append(wkInsSql + "(8842693,16,'冠状動脈口閉鎖'); ");
        sb.Append(wkInsSql + "(4109038,16,'心臓破裂'); ");
        sb.Append(wkInsSql + "(4109056,16,'心室中隔破裂'); ");
        sb.Append(wkInsSql + "(8842760,16,'心室中隔瘤'); ");
        sb.Append(wkInsSql + "(4141004,16,'心室瘤'); ");
        sb.Append(wkInsSql + "(8842762,16,'心房瘤'); ");
        sb.Append(wkInsSql + "(4100008,16,'冠状動脈解離'); ");
        sb.Append(wkInsSql + "(8831579,16,'冠状動脈不全'); ");
        sb.Append(wkInsSql + "(4140020,16,'動脈硬化性冠不全'); ");
        sb.Append(wkInsSql + "(4140014,16,'冠動脈疾患'); ");
        sb.Append(wkInsSql + "(8831572,16,'冠状動脈アテローム性硬化症'); ");
        sb.Append(wkInsSql + "(8831574,16,'冠状動脈狭窄症'); ");
        sb.Append(wkInsSql + "(4140008,16,'冠状動脈硬化症'); ");
        sb.Append(wkInsSql + "(8831577,16,'冠状動脈性心疾患'); ");
        sb.Append(wkInsSql + "(8841694,17,'２型糖尿病・末梢循環合併症あり'); ");
        sb.Append(wkInsSql + "(8843106,17,'２型糖尿病性壊疽'); ");
        sb.Append(wkInsSql + "(2506006,17,'糖尿病性壊疽'); ");
        sb.Append(wkInsSql + "(8838063,17,'糖尿病性潰瘍'); ");
        sb.Append(wkInsSql + "(8838066,17,'糖尿病性血管障害'); ");
        sb.Append(wkInsSql + "(2506011,17,'糖尿病性動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8838079,17,'糖尿病性末梢血管症'); ");
        sb.Append(wkInsSql + "(8838080,17,'糖尿病性末梢血管障害'); ");
        sb.Append(wkInsSql + "(8838264,17,'動脈硬化性壊疽'); ");
        sb.Append(wkInsSql + "(8839948,17,'閉塞性動脈硬化症'); ");
        sb.Append(wkInsSql + "(4439011,17,'動脈硬化性間欠性跛行'); ");
        sb.Append(wkInsSql + "(8843383,17,'膵性糖尿病・末梢循環合併症あり'); ");
        sb.Append(wkInsSql + "(7855012,17,'四肢末梢循環障害'); ");
        sb.Append(wkInsSql + "(4439001,17,'下肢血行障害'); ");
        sb.Append(wkInsSql + "(4439002,17,'下肢末梢循環障害'); ");
        sb.Append(wkInsSql + "(8837337,17,'大腿動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8840309,17,'慢性下肢動脈閉塞症'); ");
        sb.Append(wkInsSql + "(8831072,18,'解離性胸部大動脈瘤'); ");
        sb.Append(wkInsSql + "(4410003,18,'解離性大動脈瘤'); ");
        sb.Append(wkInsSql + "(8831077,18,'解離性大動脈瘤ＤｅＢａｋｅｙＩ'); ");
        sb.Append(wkInsSql + "(8831078,18,'解離性大動脈瘤ＤｅＢａｋｅｙＩＩ'); ");
        sb.Append(wkInsSql + "(8831079,18,'解離性大動脈瘤ＤｅＢａｋｅｙＩＩＩａ'); ");
        sb.Append(wkInsSql + "(8831080,18,'解離性大動脈瘤ＤｅＢａｋｅｙＩＩＩｂ'); ");
        sb.Append(wkInsSql + "(8842465,18,'解離性大動脈瘤ＳｔａｎｆｏｒｄＡ'); ");
        sb.Append(wkInsSql + "(8842466,18,'解離性大動脈瘤ＳｔａｎｆｏｒｄＢ'); ");
        sb.Append(wkInsSql + "(4429002,18,'解離性動脈瘤'); ");
        sb.Append(wkInsSql + "(4411007,18,'急性大動脈解離'); ");
        sb.Append(wkInsSql + "(8842477,18,'急性大動脈解離ＤｅＢａｋｅｙＩ'); ");
        sb.Append(wkInsSql + "(8842478,18,'急性大動脈解離ＤｅＢａｋｅｙＩＩ'); ");
        sb.Append(wkInsSql + "(8842479,18,'急性大動脈解離ＤｅＢａｋｅｙＩＩＩａ'); ");
        sb.Append(wkInsSql + "(8842480,18,'急性大動脈解離ＤｅＢａｋｅｙＩＩＩｂ'); ");
        sb.Append(wkInsSql + "(8842481,18,'急性大動脈解離ＳｔａｎｆｏｒｄＡ'); ");
        sb.Append(wkInsSql + "(8842482,18,'急性大動脈解離ＳｔａｎｆｏｒｄＢ'); ");
        sb.Append(wkInsSql + "(8842515,18,'早期血栓閉鎖型大動脈解離'); ");
        sb.Append(wkInsSql + "(4412005,18,'胸部大動脈瘤切迫破裂'); ");
        sb.Append(wkInsSql + "(4411002,18,'胸部大動脈瘤破裂'); ");
        sb.Append(wkInsSql + "(8842685,18,'下行胸部大動脈瘤'); ");
        sb.Append(wkInsSql + "(8842700,18,'弓部大動脈瘤'); ");
        sb.Append(wkInsSql + "(4412001,18,'胸部大動脈瘤'); ");
        sb.Append(wkInsSql + "(8835407,18,'上行胸部大動脈瘤'); ");
        sb.Append(wkInsSql + "(8832571,18,'胸腹部大動脈瘤破裂'); ");
        sb.Append(wkInsSql + "(8832570,18,'胸腹部大動脈瘤'); ");
        sb.Append(wkInsSql + "(8837397,18,'大動脈破裂'); ");
        sb.Append(wkInsSql + "(8837386,18,'大動脈拡張'); ");
        sb.Append(wkInsSql + "(4416003,18,'大動脈瘤'); ");
        sb.Append(wkInsSql + "(8833119,18,'結節状石灰化大動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8836036,18,'石灰沈着性大動脈狭窄症'); ");
        sb.Append(wkInsSql + "(4400011,18,'大動脈アテローム硬化症'); ");
        sb.Append(wkInsSql + "(8837393,18,'大動脈硬化症'); ");
        sb.Append(wkInsSql + "(4400004,18,'大動脈石灰化症'); ");
        // No row uses group 19. Group 20 is the last group seeded.
        sb.Append(wkInsSql + "(8838263,20,'動脈硬化症'); ");
        sb.Append(wkInsSql + "(8830265,20,'アテローム動脈硬化症'); ");
        sb.Append(wkInsSql + "(8833959,20,'細動脈硬化症'); ");
        sb.Append(wkInsSql + "(8837826,20,'椎骨動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8838741,20,'脳底動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8838298,20,'内頚動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8837832,20,'椎骨脳底動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8842735,20,'鎖骨下動脈狭窄症'); ");
        sb.Append(wkInsSql + "(4338004,20,'中大脳動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8836542,20,'前大脳動脈狭窄'); ");
        sb.Append(wkInsSql + "(8833554,20,'後大脳動脈狭窄'); ");
        sb.Append(wkInsSql + "(8834811,20,'小脳動脈狭窄'); ");
        sb.Append(wkInsSql + "(8838748,20,'脳動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8832970,20,'頚動脈硬化症'); ");
        sb.Append(wkInsSql + "(8838749,20,'脳動脈硬化症'); ");
        sb.Append(wkInsSql + "(8843038,20,'外腸骨動脈狭窄'); ");
        sb.Append(wkInsSql + "(8843082,20,'総腸骨動脈狭窄'); ");
        sb.Append(wkInsSql + "(8843084,20,'大腿動脈狭窄症'); ");
        sb.Append(wkInsSql + "(8838260,20,'動脈狭窄'); ");
        sb.Append(wkInsSql + "(8835626,20,'腎動脈アテローム硬化症'); ");
        sb.Append(wkInsSql + "(8835628,20,'腎動脈狭窄症'); ");
        sb.Append(wkInsSql + "(3621036,20,'動脈硬化性網膜症'); ");
        sb.Append(wkInsSql + "(8838077,20,'糖尿病性動脈硬化症'); ");
        sb.Append(wkInsSql + "(8838265,20,'動脈硬化性眼底'); ");
        sb.Append(wkInsSql + "(3621042,20,'動脈硬化性眼底所見'); ");
        sb.Append(wkInsSql + "(8837696,20,'腸間膜動脈硬化症'); ");
        sb.Append(wkInsSql + "(8833909,20,'ゴールドブラット腎'); ");


        // The whole string is one batch. A duplicate 傷病名コード anywhere in it raises an error,
        // because the key was created with IGNORE_DUP_KEY = OFF.
        return sb.ToString();

    }




    /// <summary>
    /// 年月日関数
    /// </summary>
    /// <returns></returns>
    private string sqlCreFunc年月日()
    {
        // Builds the CREATE FUNCTION text for mmレセプト年月日. It reads an int as one leading digit
        // followed by two digits each for year, month and day, and returns a datetime, or null
        // when no valid date results.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("create function [mmレセプト年月日](@rzdate int) returns datetime as ");
        sb.Append("begin ");
        sb.Append("declare @g int;  ");
        sb.Append("declare @y int;  ");
        sb.Append("declare @m int;  ");
        sb.Append("declare @d int;  ");
        sb.Append("declare @dt datetime;  ");
        // These three steps split the number by decimal position. For 3631225, d = 3631225 % 100 =
        // 25, m = 36312 % 100 = 12, and y = 363 % 100 = 63.
        sb.Append("set @d = @rzdate % 100;  ");
        sb.Append("set @m = (@rzdate / 100) % 100;  ");
        sb.Append("set @y = (@rzdate / 10000) % 100;  ");
        // The branches are checked from the largest down, so only the leading digit picks the
        // offset, and any value above 5000000 (including a leading 6 or higher) takes the first
        // offset. For 4300115 that gives y = 30 + 1988 = 2018, and for 5010501 y = 1 + 2018 = 2019.
        sb.Append("set @y = case   ");
        sb.Append("when @rzdate > 5000000 then @y + 2018   ");
        // The comparisons are strict, so a value exactly equal to a threshold falls to the next
        // lower branch. For example, 4000000 gives y = 0 + 1925 = 1925 with month and day both 0,
        // which isdate then rejects.
        sb.Append("when @rzdate > 4000000 then @y + 1988   ");
        // Continuing with 3631225: it is above 3000000 but not above 4000000, so y = 63 + 1925 =
        // 1988, and the result is 1988/12/25.
        sb.Append("when @rzdate > 3000000 then @y + 1925   ");
        sb.Append("when @rzdate > 2000000 then @y + 1911   ");
        // The case has no else branch. Any value of 1000000 or less, including zero and negatives,
        // leaves @y null. The concatenated date string is then null, isdate returns 0 for it, and
        // the function returns null.
        sb.Append("when @rzdate > 1000000 then @y + 1867   ");
        sb.Append("end    ");

        // isdate screens out impossible values such as month 13, or day 31 in a 30-day month,
        // before the cast, so bad input gives null instead of a conversion error. The string is
        // year/month/day without zero padding: 4300105 becomes 2018/1/5.
        sb.Append("if isdate(cast(@y as varchar) + '/' + cast(@m as varchar) + '/' + cast(@d as varchar)) = 1 ");
        sb.Append("set @dt = ");
        sb.Append("cast(  ");
        sb.Append("cast(@y as varchar)   ");
        sb.Append("+ '/' ");
        sb.Append("+ cast(@m as varchar)   ");
        sb.Append("+ '/' ");
        sb.Append("+ cast(@d as varchar) as datetime) ");
        sb.Append("else ");
        sb.Append("set @dt = null ");
        sb.Append("return @dt ");
        sb.Append("end ");
        sb.Append(" ; ");

        return sb.ToString();

    }
    /// <summary>
    /// 日付変換関数（年月） 
    /// </summary>
    /// <returns></returns>
    private string sqlCreFunc年月()
    {
        // Builds mmレセプト年月, the year-month variant. It takes a five-digit value made of the leading
        // digit, two year digits and two month digits, appends day 01, and delegates to mmレセプト年月日,
        // so it returns the first day of that month or null.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("create function [mmレセプト年月](@rzdate int) returns datetime as  ");
        sb.Append("begin ");
        // Multiplying by 100 and adding 1 sets the day to 01: 43001 becomes 4300101, which
        // mmレセプト年月日 turns into 2018/1/1. An invalid month still comes back null through the same
        // isdate check. Any input above 21474836 makes the multiplication overflow int.
        sb.Append("return dbo.mmレセプト年月日(@rzdate * 100 + 1) ");
        sb.Append("end ");
        sb.Append(" ; ");

        return sb.ToString();

    }
    #endregion

}
}
