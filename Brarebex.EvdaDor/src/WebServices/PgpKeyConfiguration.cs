using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Configuration for the generation of new PGP keys.
	/// To use the classes you have to instantiate <see cref="RsaPgpKeyConfiguration"/> or <see cref="DsaWithElgamalPgpKeyConfiguration"/> use one 
	/// class per algorithm for signature subkey /encryption subkey.
	/// </summary>
	[KnownType(typeof(RsaPgpKeyConfiguration))]
	[KnownType(typeof(DsaWithElgamalPgpKeyConfiguration))]
	[KnownType(typeof(EccKeyConfiguration))]
	public abstract class PgpKeyConfiguration
	{
	}
}
