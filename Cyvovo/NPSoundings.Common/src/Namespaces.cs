// Namespaces that the editor names in using lines without calling anything in them; each holds one empty marker type.
namespace Cyvovo.Beldalio.NPSoundings.Common.Datatypes { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundings.Common.Classes.DataTransfer { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundings.GeneralData { internal static class NamespaceMarker { } }
