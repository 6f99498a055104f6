// Stand-in for the host library rz20simple: the organisation, the names of its claim tables,
// and the names of the tables the plug-in owns. The host tables are those of stubs/db/host_schema.sql.
namespace rz20simple
{
	public class rz20団体
	{
		public rz20団体Tables Tables { get; } = new rz20団体Tables();
	}

	public class rz20団体Tables
	{
		public string sqlレセプト取込管理 { get { return "rz20_レセプト取込管理"; } }
		public string sqlレセプト取込医科共通 { get { return "rz20_レセプト取込医科共通"; } }
		public string sqlレセプト保険者 { get { return "rz20_レセプト保険者"; } }
		public string sqlレセプト取込医療薬局機関 { get { return "rz20_レセプト取込医療薬局機関"; } }
		public string sqlレセプト傷病名 { get { return "rz20_レセプト傷病名"; } }
		public string sqlレセプト診療行為 { get { return "rz20_レセプト診療行為"; } }
		public string sqlレセプトコメント { get { return "rz20_レセプトコメント"; } }
		public string sqlレセプト医薬品 { get { return "rz20_レセプト医薬品"; } }
		public string sqlレセプト公費 { get { return "rz20_レセプト公費"; } }
		public string sqlレセプト国保連固有情報 { get { return "rz20_レセプト国保連固有情報"; } }
		public string sqlレセプト症状詳記 { get { return "rz20_レセプト症状詳記"; } }
		public string sqlレセプト特定器材 { get { return "rz20_レセプト特定器材"; } }
		public string sqlレセプト日計表 { get { return "rz20_レセプト日計表"; } }
		public string sqlレセプト個別 { get { return "rz20_レセプト個別"; } }
		public string sqlレセプト個別取込対応 { get { return "rz20_レセプト個別取込対応"; } }
	}

	// The plug-in's own tables: each member's name is the table's name.
	public enum rz20Table
	{
		rz20_mレセ電傷病名コード,
		rz20_temp_レセプト取込管理,
		rz20_temp_レセプト取込医科共通,
		rz20_temp_レセプト保険者,
		rz20_temp_レセプト取込医療薬局機関,
		rz20_temp_レセプト傷病名,
		rz20_temp_レセプト診療行為,
		rz20_temp_レセプト個別,
	}
}
