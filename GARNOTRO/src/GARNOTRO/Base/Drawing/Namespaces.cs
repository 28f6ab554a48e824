// Namespaces that the soundings editor names in using lines without calling anything in them; each holds one empty marker type.
namespace GARNOTRO.Base.Drawing.User { internal static class NamespaceMarker { } }
namespace GARNOTRO.Base.Drawing.Database { internal static class NamespaceMarker { } }
