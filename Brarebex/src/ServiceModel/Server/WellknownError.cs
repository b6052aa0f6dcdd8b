namespace Brarebex.ServiceModel.Server
{
	/// <summary>
	/// The errors that a service reports in a <see cref="WebServiceInvocationFault"/> and that the
	/// client (Channel.GetErrorTextForFaultException) turns into a message for the user.
	/// </summary>
	public enum WellknownError
	{
		Unkown = 0,
		CertificatePasswordIncorrect,
		DnsResolutionFailed,
		GatewayRoleNotAccessible,
		InvalidCertificateForEnrollmentProvider,
		PinNotSupported,
		PrivateKeyNotFound,
		SmartcardMissing,
		SmartcardPinIncorrect
	}
}
