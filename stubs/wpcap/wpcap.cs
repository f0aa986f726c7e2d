// Stand-in for the installed WinPcap that functions.GetWinPcapVersion looks for: built as
// systemroot/SYSTEM32/wpcap.DLL, it carries only the file version of WinPcap 4.1.
using System.Reflection;

[assembly: AssemblyFileVersion("4.1.0.2980")]
