// Stands in for the assembly attributes of the ActiveX drawing engine's WinForms wrapper AxVDrawLib5 (version 6).
using System.Reflection;

[assembly: AssemblyTitle("AxVDrawLib5")]
[assembly: AssemblyVersion("6.0.0.0")]
[assembly: AssemblyFileVersion("6.0.0.0")]
