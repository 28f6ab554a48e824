// Stands in for the ActiveX engine's document class (VdrawPro5.cvdDocument): the ActiveX document interface over a .NET engine document.
namespace VdrawPro5
{
	public class cvdDocument : AxVDrawLib5.VdDocumentObj
	{
		/// <summary>Wraps a .NET engine document (held as given) in an ActiveX document without a control.</summary>
		public cvdDocument(object document) : base(null)
		{
			Document = document;
		}

		/// <summary>The wrapped .NET engine document.</summary>
		public object Document { get; private set; }
	}
}
