// Namespaces that the editor names in using lines without calling anything in them; each holds one empty marker type.
namespace Cyvovo.Beldalio.NPSoundingsEditor.General { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.Service_References { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.Forms { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.UserControls { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.UserControls.SoundingData { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.UserControls.MapControls { internal static class NamespaceMarker { } }
namespace NPT { internal static class NamespaceMarker { } }
namespace Cyvovo.Beldalio.NPSoundingsEditor.Threads { internal static class VadrosDataLoader { } }
namespace AcadCommunication { internal static class NamespaceMarker { } }
namespace VectorDraw.Professional.vdImage { internal static class NamespaceMarker { } }
