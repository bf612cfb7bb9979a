// Stand-in for the Jet OLE DB provider, which does not exist on Linux (Mono's OleDbConnection
// throws "OleDb is not implemented"). These types take the place of the framework's
// System.Data.OleDb, with only the members that the pages call: Fill runs the command's SQL as
// given on the SQLite file that Data Source names, through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer,
		UnsignedInt
	}

	public class OleDbConnection
	{
		public string ConnectionString { get; set; }
	}

	/// <summary>
	/// SQLite needs no type: the value is bound as it is.
	/// </summary>
	public class OleDbParameter
	{
		public OleDbParameter(string name, OleDbType dataType)
		{
			ParameterName = name;
		}

		public string ParameterName { get; }
		public object Value { get; set; }
	}

	public class OleDbCommand
	{
		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public CommandType CommandType { get; set; }
		public List<OleDbParameter> Parameters { get; } = new List<OleDbParameter>();
	}

	public class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }
		public OleDbCommand InsertCommand { get; set; }
		public OleDbCommand UpdateCommand { get; set; }
		public OleDbCommand DeleteCommand { get; set; }

		/// <summary>
		/// Opens the database, fills the table from SelectCommand and closes it again. Parameters
		/// are bound by name as Jet does: a name added twice is bound once, with its first value.
		/// </summary>
		public int Fill(DataTable dataTable)
		{
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = SelectCommand.Connection.ConnectionString;
			string path = ((string)jet["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + path))
			using (SqliteCommand command = new SqliteCommand(SelectCommand.CommandText, connection))
			{
				foreach (OleDbParameter parameter in SelectCommand.Parameters)
				{
					if (!command.Parameters.Contains(parameter.ParameterName))
						command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
				}
				return new SqliteDataAdapter(command).Fill(dataTable);
			}
		}
	}
}
