using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("eDoc Signer")]
[assembly: AssemblyDescription("Creates, signs and verifies eDoc documents")]
[assembly: AssemblyCompany("DorreTor")]
[assembly: AssemblyProduct("eDoc Signer")]
[assembly: AssemblyCopyright("Copyright © DorreTor 2026")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DorreTor.eDoc.Tests")]
