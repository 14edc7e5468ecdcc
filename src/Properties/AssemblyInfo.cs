using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Snaptop")]
[assembly: AssemblyDescription("Takes screenshots of the desktop or the active window with the Print Screen keys, and saves, e-mails or shows them.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Sydavex")]
[assembly: AssemblyProduct("Snaptop")]
[assembly: AssemblyCopyright("Copyright © Sydavex 2008")]
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("Snaptop.Tests")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
