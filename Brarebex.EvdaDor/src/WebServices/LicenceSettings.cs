/*
 * Serializable holder pairing a licence string with the licensing service status.
 */
using Brarebex.EvdaDor.Licensing;

namespace Brarebex.EvdaDor.WebServices
{
	[System.Serializable]
	public class LicenceSettings
	{
		public string Licence { get; set; }

		public LicenseServiceStatus LicenseServiceStatus { get; set; }
	}
}
