using System;
using VectorDraw.Geometry;
using VectorDraw.Tree;
using VectorDraw.Serialize;



namespace ixdeTor
{
	internal static class Constants
	{
		/// <summary>
		/// the Description of the Beta Version if exist.
		/// </summary>
		internal const string BetaDescription = " Release";
		/// <summary>
		/// The build number.
		/// </summary>
		internal const string build = "6019";
		/// <summary>
		/// The revision number.
		/// </summary>
		internal const string revision = "0";
		/// <summary>
		/// The public release Standard Version string.
		/// </summary>
		internal const string Standard = "6.1.6019.0";
		/// <summary>
		/// The public released Converter Version string.
		/// </summary>
		internal const string Converter = "3.0.6019.0";
	}
}
