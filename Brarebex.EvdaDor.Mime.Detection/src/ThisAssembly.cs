using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle(ThisAssembly.AssemblyTitle)]
[assembly: AssemblyVersion(ThisAssembly.AssemblyVersion)]
[assembly: AssemblyFileVersion(ThisAssembly.AssemblyFileVersion)]
[assembly: AssemblyInformationalVersion(ThisAssembly.AssemblyInformationalVersion)]
[assembly: ComVisible(false)]

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    internal const string RootNamespace = "Brarebex.EvdaDor.Mime.Detection";
    internal const string AssemblyName = "Brarebex.EvdaDor.Mime.Detection";
    internal const string AssemblyTitle = "Brarebex.EvdaDor.Mime.Detection";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = true;
    internal const string AssemblyVersion = "2.2.0.0";
    internal const string AssemblyFileVersion = "2.2.15.14969";
    internal const string AssemblyConfiguration = "Release";
    internal const string GitCommitId = "3a79d22c5767cbf58caa5838dfbc0fcbbfdc9796";
    internal static readonly DateTime GitCommitDate = new DateTime(638477333880000000, DateTimeKind.Utc);
    internal const string AssemblyInformationalVersion = "2.2.15+3a79d22c57";
    internal const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010065b1f787935de079ee7cc126a713c1f4120e96cf0eaa1b5eb42e22b61284bf6546c3b0dd14397c4db52301b6b83f8c7919093bff667631ce22a2bc57f72eaa57a7fa9e76f35693aab06b4b469c8eeef3f5ecf2eda335faeae7f5dcd619ddb1146c56505b03d096ec49350e72fa73cf2ffdaff912406dc90a39981bcd689576de";
    internal const string PublicKeyToken = "9060abc2e1cbe9f6";
}
