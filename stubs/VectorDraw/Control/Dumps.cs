// Stands in for the CAD engine's per-namespace start-up flags (Dump.StartUp in VectorDraw.Actions, .Generics, .Geometry, .Render, .Serialize),
// which a host sets to make sure each engine assembly is loaded.
namespace VectorDraw.Actions { public static partial class Dump { public static bool StartUp { get; set; } } }
namespace VectorDraw.Generics { public static partial class Dump { public static bool StartUp { get; set; } } }
namespace VectorDraw.Geometry { public static partial class Dump { public static bool StartUp { get; set; } } }
namespace VectorDraw.Render { public static partial class Dump { public static bool StartUp { get; set; } } }
namespace VectorDraw.Serialize { public static partial class Dump { public static bool StartUp { get; set; } } }
