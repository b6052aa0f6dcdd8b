namespace Brarebex
{
#pragma warning disable CA1008 // Sollte 0 sein, unmöglich zu ändern in existierenden Komponente
	/// <summary>
	/// An enumeration of the role a EvdaDor server can play. They are independent of the installed products.
	/// </summary>
	public enum EvdaDorRoles
	{
#pragma warning restore CA1008 // Sollte 0 sein, unmöglich zu ändern in existierenden Komponente

		/// <summary>
		/// Indicates no specific EvdaDor role, equals to <c>null</c>
		/// </summary>
		None = 0,

		/// <summary>
		/// The gateway server which sends and receives emails from the Internet.
		/// </summary>
		Gateway = 1,

		/// <summary>
		/// The central configuration server.
		/// </summary>
		Intranet = 2,

		/// <summary>
		/// The privileged Service of the management console.
		/// </summary>
		ManagementService = 3,

		/// <summary>
		/// The web portal which hosts some configuration tools, is used by the installation web services and which hosts the EvdaDor Web App.
		/// </summary>
		WebPortal = 4,

		/// <summary>
		/// The privileged service of the intranet role which got introduced with EvdaDor 15.
		/// </summary>
		PrivilegedService = 5,

		/// <summary>
		/// The file synchronization service of the intranet role which got introduced with EvdaDor 15.2.
		/// </summary>
		FileSynchronizationService = 6,

		/// <summary>
		/// The identity synchronization service of the intranet role which got introduced with EvdaDor 15.2.
		/// </summary>
		IdentityService = 7,

		/// <summary>
		/// The EvdaDor Web App of the management layer which got introduced with EvdaDor 15.2.
		/// </summary>
		WebApp = 8,

		/// <summary>
		/// The message tracking service of the intranet role which got introduced with EvdaDor 15.3.
		/// </summary>
		MessageTrackingService = 9,

		/// <summary>
		/// The EDI@Energy service which got with EvdaDor 16. Actualy it is responsible for sending MSCONS mails to the grid operators.
		/// </summary>
		EdiAtEnergyService = 10,

		/// <summary>
		/// The EvdaDor ExternalProcessManager which got with EvdaDor 16. Actualy it is responsible for surveilling processes which EvdaDor can only start via legacy mechanisms.
		/// </summary>
		ExternalProcessManager = 11,

		/// <summary>
		/// The Message transportation service which got introduced with EvdaDor 16.1, is responsible for the message transportation between the web app server and the intranet server.
		/// </summary>
		MessageTrackingTransportService = 12,

		/// <summary>
		/// The EvdaDor recall service which got introduced with EvdaDor 16.1.1.
		/// </summary>
		RecallService = 13,

		/// <summary>
		/// The EvdaDor exchange connector service which got introduced with EvdaDor 16.2, is responsible for integrating EvdaDor with:
		/// <list type="bullet">
		///	<item><term>exchange online</term></item>
		/// <item><term>exchange on premise</term></item>
		/// <item><term>internal mail flow for compliance related filters</term></item>
		/// </list>
		/// </summary>
		ExchangeConnectorService = 14,
	}
}
