// Stands in for the CAD host's runtime namespace (Autodesk.AutoCAD.Runtime): the attributes that mark
// AutoLISP functions and commands, the host's exception and the wrapper factory for native objects.
using System;

namespace Autodesk.AutoCAD.Runtime
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class LispFunctionAttribute : Attribute
	{
		public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
		public string GlobalName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class CommandMethodAttribute : Attribute
	{
		public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
		public string GlobalName { get; private set; }
	}

	public enum ErrorStatus
	{
		OK = 0,
		InvalidInput = 3,
		NotApplicable = 4,
		KeyNotFound = 52,
		DuplicateRecordName = 54,
		WasErased = 77,
		NotOpenForWrite = 80,
		NoActiveTransactions = 126,
		FileNotFound = 186,
		RegappIdNotFound = 254,
		NullObjectId = 1,
		NotInDatabase = 87,
		NotImplementedYet = 2,
		DwgNeedsRecovery = 130,
	}

	public class Exception : System.Exception
	{
		public Exception(ErrorStatus status) : base("e" + status) { ErrorStatus = status; }
		public ErrorStatus ErrorStatus { get; private set; }
	}

	/// <summary>A managed object that owns a native one.</summary>
	public abstract class DisposableWrapper : IDisposable
	{
		/// <summary>Builds a wrapper of type t around the native object at p; autoDelete hands the native memory over.</summary>
		public static DisposableWrapper Create(Type t, IntPtr p, bool autoDelete)
		{
			if (t != typeof(DatabaseServices.ResultBuffer))
				throw new Exception(ErrorStatus.NotApplicable);
			var rb = new DatabaseServices.ResultBuffer(DatabaseServices.NativeResbuf.Read(p));
			if (autoDelete)
				DatabaseServices.NativeResbuf.Free(p);
			return rb;
		}

		public virtual void Dispose() { }
	}
}
