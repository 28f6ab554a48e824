// The editor's assembly attributes: its version is the one its licence asks for (License: major 18, minor 0).
using System.Reflection;

[assembly: AssemblyTitle("Beldalio Soundings Editor")]
[assembly: AssemblyVersion("18.0.0.0")]
[assembly: AssemblyFileVersion("18.0.0.0")]
