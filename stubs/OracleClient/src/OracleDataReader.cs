// Stands in for System.Data.OracleClient.OracleDataReader (Oracle's client): reads MariaDB rows as Oracle
// would hand them: numbers as decimal (OracleNumber as provider type), dates as DateTime (OracleDateTime),
// column names in upper case; with KeyInfo, a table's key columns only where the select holds its whole primary key.
using System.Collections;
using System.Linq;
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleDataReader : DbDataReader
	{
		readonly MySqlDataReader inner;
		readonly Collections.Generic.Dictionary<string, int> keySizes;

		internal OracleDataReader(MySqlDataReader inner, Collections.Generic.Dictionary<string, int> keySizes = null)
		{
			this.inner = inner;
			this.keySizes = keySizes;
		}

		internal static bool IsNumber(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16: case TypeCode.Int32:
				case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		internal static object ToOracle(object v)
		{
			return v != null && v != DBNull.Value && IsNumber(v.GetType()) ? Convert.ToDecimal(v) : v;
		}

		static Type OracleType(Type t) { return IsNumber(t) ? typeof(decimal) : t; }

		/// <summary>
		/// Only numbers and dates get Oracle provider types here; a text column keeps string, where
		/// the real Oracle client reports OracleString.
		/// </summary>
		static Type ProviderType(Type t)
		{
			t = OracleType(t);
			return t == typeof(decimal) ? typeof(OracleNumber) : t == typeof(DateTime) ? typeof(OracleDateTime) : t;
		}

		public override int FieldCount { get { return inner.FieldCount; } }
		public override int Depth { get { return inner.Depth; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override bool Read() { return OracleCommand.Run(() => inner.Read()); }
		public override bool NextResult() { return OracleCommand.Run(() => inner.NextResult()); }
		public override void Close() { inner.Close(); }
		/// <summary>
		/// Each name comes back upper-cased, even an alias the query quoted in lower or mixed case,
		/// which Oracle would keep as written.
		/// </summary>
		public override string GetName(int ordinal) { return inner.GetName(ordinal).ToUpperInvariant(); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		/// <summary>
		/// Gives the MariaDB type name from the underlying reader, not an Oracle one such as NUMBER
		/// or VARCHAR2.
		/// </summary>
		public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
		public override Type GetFieldType(int ordinal) { return OracleType(inner.GetFieldType(ordinal)); }
		public override Type GetProviderSpecificFieldType(int ordinal) { return ProviderType(inner.GetFieldType(ordinal)); }
		public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
		public override object GetValue(int ordinal) { return ToOracle(inner.GetValue(ordinal)); }

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetValue(i);
			return n;
		}

		public override object GetProviderSpecificValue(int ordinal)
		{
			Type t = GetProviderSpecificFieldType(ordinal);
			object v = GetValue(ordinal);
			if (t == typeof(OracleNumber))
				return v == DBNull.Value ? OracleNumber.Null : new OracleNumber((decimal)v);
			if (t == typeof(OracleDateTime))
				return v == DBNull.Value ? OracleDateTime.Null : new OracleDateTime((DateTime)v);
			return v;
		}

		public override int GetProviderSpecificValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++)
				values[i] = GetProviderSpecificValue(i);
			return n;
		}

		public override DataTable GetSchemaTable()
		{
			DataTable t = inner.GetSchemaTable();
			if (t == null)
				return null;
			if (!t.Columns.Contains("ProviderSpecificDataType"))
				t.Columns.Add("ProviderSpecificDataType", typeof(Type));
			foreach (DataRow r in t.Rows)
			{
				Type dt = (Type)r["DataType"];
				r["ColumnName"] = ((string)r["ColumnName"]).ToUpperInvariant();
				r["DataType"] = OracleType(dt);
				r["ProviderSpecificDataType"] = ProviderType(dt);
			}
			// key columns of a table whose primary key the select holds only in part are no key (with KeyInfo)
			if (keySizes != null)
				foreach (var g in t.Rows.Cast<DataRow>().Where(r => r["IsKey"] is bool && (bool)r["IsKey"]).GroupBy(r => r["BaseTableName"].ToString()))
				{
					int n;
					if (keySizes.TryGetValue(g.Key, out n) && g.Select(r => r["BaseColumnName"].ToString().ToUpperInvariant()).Distinct().Count() < n)
						foreach (DataRow r in g)
							r["IsKey"] = false;
				}
			return t;
		}

		/// <summary>
		/// Converts the value to a boolean here, whereas the real Oracle client does not support
		/// GetBoolean and throws.
		/// </summary>
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return inner.GetString(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
	}
}
