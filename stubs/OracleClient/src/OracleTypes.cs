// Stands in for System.Data.OracleClient.OracleNumber and OracleDateTime (Oracle's client): the provider
// types of NUMBER and DATE values, with Null.
using System.Data.SqlTypes;
using System.Globalization;

namespace System.Data.OracleClient
{
	public struct OracleNumber : INullable, IComparable
	{
		public static readonly OracleNumber Null = new OracleNumber();
		/// <summary>
		/// Held as a decimal, so a value keeps at most decimal's 28 to 29 significant digits, fewer
		/// than the 38 an Oracle NUMBER holds.
		/// </summary>
		readonly decimal? value;

		public OracleNumber(decimal value) { this.value = value; }
		public bool IsNull { get { return value == null; } }
		public decimal Value
		{
			get
			{
				if (value == null)
					throw new InvalidOperationException("Data is Null.");
				return value.Value;
			}
		}
		public static explicit operator decimal(OracleNumber x) { return x.Value; }
		public int CompareTo(object obj)
		{
			var o = (OracleNumber)obj;
			return IsNull ? (o.IsNull ? 0 : -1) : o.IsNull ? 1 : value.Value.CompareTo(o.value.Value);
		}
		public override string ToString() { return IsNull ? "Null" : value.Value.ToString(CultureInfo.InvariantCulture); }
	}

	public struct OracleDateTime : INullable, IComparable
	{
		public static readonly OracleDateTime Null = new OracleDateTime();
		readonly DateTime? value;

		public OracleDateTime(DateTime dt) { value = dt; }
		public bool IsNull { get { return value == null; } }
		public DateTime Value
		{
			get
			{
				if (value == null)
					throw new InvalidOperationException("Data is Null.");
				return value.Value;
			}
		}
		public int Year { get { return Value.Year; } }
		public int Month { get { return Value.Month; } }
		public int Day { get { return Value.Day; } }
		public int CompareTo(object obj)
		{
			var o = (OracleDateTime)obj;
			return IsNull ? (o.IsNull ? 0 : -1) : o.IsNull ? 1 : value.Value.CompareTo(o.value.Value);
		}
		public override string ToString() { return IsNull ? "Null" : value.Value.ToString(CultureInfo.CurrentCulture); }
	}
}
