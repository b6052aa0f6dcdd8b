using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides compile-time substitutions for common build properties.
/// </summary>
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.139.59561")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
	/// <summary>
	/// The version assigned to this project by Nerdbank.GitVersioning.
	/// </summary>
	internal const string AssemblyVersion = "3.2.0.0";
	/// <summary>
	/// The informational version assigned to this project by Nerdbank.GitVersioning.
	/// </summary>
	internal const string AssemblyInformationalVersion = "3.2.116+46a2238500";
	/// <summary>
	/// The file version assigned to this project by Nerdbank.GitVersioning.
	/// </summary>
	internal const string AssemblyFileVersion = "3.2.116.18082";
	/// <summary>
	/// A constant whose value is "true" if this project considers itself to be a pre-release.
	/// </summary>
	internal const bool IsPrerelease = false;
	/// <summary>
	/// A constant whose value is "true" if this project is a public release (not pre-release with a hyphen).
	/// </summary>
	internal const bool IsPublicRelease = true;

	/// <summary>
	/// The public key used for strong naming.
	/// </summary>
	internal const string PublicKey = "002400000480000094000000060200000024000052534131000400000100010065b1f787935de079ee7cc126a713c1f4120e96cf0eaa1b5eb42e22b61284bf6546c3b0dd14397c4db52301b6b83f8c7919093bff667631ce22a2bc57f72eaa57a7fa9e76f35693aab06b4b469c8eeef3f5ecf2eda335faeae7f5dcd619ddb1146c56505b03d096ec49350e72fa73cf2ffdaff912406dc90a39981bcd689576de";
	/// <summary>
	/// The public key token, used for strong naming (signing), resource lookup, and more.
	/// </summary>
	internal const string PublicKeyToken = "9060abc2e1cbe9f6";

	/// <summary>
	/// The Git object ID for the HEAD commit of the source tree used to produce this build.
	/// </summary>
	internal const string GitCommitId = "46a2238500a681248c6a5d90196fa47e79b794e4";

	/// <summary>
	/// The Git object ID for the committer date of the source tree used to produce this build.
	/// </summary>
	internal static readonly DateTime GitCommitDate = new DateTime(638847066420000000L, DateTimeKind.Utc);

	/// <summary>
	/// The build configuration (e.g. "Debug" or "Release") for this build.
	/// </summary>
	internal const string AssemblyConfiguration = "Debug";

	/// <summary>
	/// The name assigned to the project by its .csproj/.shproj project file.
	/// </summary>
	internal const string AssemblyName = "Brarebex.Security.Cryptography.Keys";
	/// <summary>
	/// The title assigned to the project by its .csproj/.shproj project file.
	/// </summary>
	internal const string AssemblyTitle = "Brarebex.Security.Cryptography.Keys";
	/// <summary>
	/// The root namespace of the current project as given by the project properties, or as set in the value
	/// given to the PackageVersion constructor.
	/// </summary>
	internal const string RootNamespace = "Brarebex.Security.Cryptography.Keys";
}
