namespace Torvoza.Core
{
	using System;
	using System.Configuration;
	using System.Data;
	using System.IO;
	using Mono.Data.Sqlite;

	/// <summary>编辑状态：浏览、修改、新增。</summary>
	public enum EditStatus { None, Edit, New }

	/// <summary>单据工具栏的按钮。</summary>
	public enum ToolbarItems { New, Modify, Delete, Save, Cancel, Export, Print }

	/// <summary>Runs one SQL statement with its values as @p0, @p1, ... .</summary>
	public delegate void SqlStatement(string sql, params object[] values);

	/// <summary>
	/// The program's SQLite database, under the connection string "Torvoza" of its settings.
	/// </summary>
	public static class DataAccess
	{
		public static DataTable Query(string sql, params object[] values)
		{
			using (SqliteConnection connection = Connect())
			{
				DataTable table = new DataTable();
				new SqliteDataAdapter(Command(connection, sql, values)).Fill(table);
				return table;
			}
		}

		/// <summary>Runs the statements that <paramref name="statements"/> gives in one transaction.</summary>
		public static void Execute(Action<SqlStatement> statements)
		{
			using (SqliteConnection connection = Connect())
			{
				connection.Open();
				using (SqliteTransaction transaction = connection.BeginTransaction())
				{
					statements((sql, values) => Command(connection, sql, values).ExecuteNonQuery());
					transaction.Commit();
				}
			}
		}

		private static SqliteConnection Connect() => new SqliteConnection(ConfigurationManager.ConnectionStrings["Torvoza"].ConnectionString);

		private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			}
			return command;
		}
	}

	public static class Generic
	{
		/// <summary>
		/// The next free bill number: the prefix, today's date and a four-digit serial one above the
		/// highest number of today in <paramref name="table"/>.<paramref name="field"/>.
		/// </summary>
		public static string GetNewBillNo(string prefix, string table, string field, string condition)
		{
			string head = prefix + DateTime.Today.ToString("yyyyMMdd");
			DataTable max = DataAccess.Query("SELECT MAX(" + field + ") FROM " + table + " WHERE " + field + " LIKE @p0"
				+ (condition == "" ? "" : " AND " + condition), head + "____");
			string last = Convert.ToString(max.Rows[0][0]);
			int serial = last == "" ? 1 : int.Parse(last.Substring(head.Length)) + 1;
			return head + serial.ToString("0000");
		}
	}

	/// <summary>Texts of the language file Language.ini beside the program.</summary>
	public static class LanguageManager
	{
		public static string GetLanguage(string section, string key)
		{
			string current = null;
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.ini")))
			{
				string text = line.Trim();
				if (text.StartsWith("["))
					current = text.Trim('[', ']');
				else if (current == section && text.StartsWith(key + "="))
					return text.Substring(key.Length + 1);
			}
			return key;
		}
	}

	public static class ConvertService
	{
		public static string ConvertToString(object value) => Convert.ToString(value);
	}
}
