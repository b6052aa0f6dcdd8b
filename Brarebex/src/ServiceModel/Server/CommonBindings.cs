/*
 * Holds the preset WCF bindings that server and clients share, plus two helpers that adjust
 * endpoints and bindings. Every binding raises the received message size and the reader quotas for
 * array length and string content to 50 * Megabyte. The HTTP variants differ by security mode
 * (none, message, or HTTPS transport with message credentials) and by client credential type. The
 * named pipe binding uses transport security. ConfigureSerializationBehavior raises the object
 * graph item limit per operation, and ConfigureBindingForGzip swaps the text encoder for a gzip
 * wrapper.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Brarebex.ServiceModel.Client;

namespace Brarebex.ServiceModel.Server
{
	public static class CommonBindings
	{
		/// <summary>
		/// 2^20 bytes, so 50 * Megabyte is 52,428,800 bytes.
		/// </summary>
		private const int Megabyte = 1048576;

		/// <summary>
		/// Each field is a single instance shared by the process, so a change made through one
		/// reference is seen by every endpoint that uses it. This one applies no security at all.
		/// </summary>
		public static readonly WSHttpBinding AnonymousBinding = new WSHttpBinding(SecurityMode.None)
		                   {
			                   Security =
			                   {
				                   Mode = SecurityMode.None
			                   },
			                   MaxReceivedMessageSize = 50 * Megabyte,
			                   ReaderQuotas =
			                   {
				                   MaxArrayLength = 50 * Megabyte,
				                   MaxStringContentLength = 50 * Megabyte
			                   }
		                   };

		/// <summary>
		/// Message security with a client certificate. With EstablishSecurityContext false no
		/// security session is set up, so each message carries its own security. It is the only
		/// binding with five-minute send and receive timeouts; the others keep the defaults.
		/// </summary>
		public static readonly WSHttpBinding HttpCertificateBinding = new WSHttpBinding(SecurityMode.Message)
		                            {
			                            Security =
			                            {
				                            Message =
				                            {
					                            ClientCredentialType = MessageCredentialType.Certificate,
					                            EstablishSecurityContext = false
				                            },
				                            Transport =
				                            {
					                            ClientCredentialType = HttpClientCredentialType.None
				                            }
			                            },
			                            ReceiveTimeout = TimeSpan.FromMinutes(5),
			                            SendTimeout = TimeSpan.FromMinutes(5),
			                            MaxReceivedMessageSize = 50 * Megabyte,
			                            ReaderQuotas =
			                            {
				                            MaxArrayLength = 50 * Megabyte,
				                            MaxStringContentLength = 50 * Megabyte
			                            }
		                            };

		/// <summary>
		/// Like the certificate binding but with Windows credentials. NegotiateServiceCredential
		/// lets the client obtain the service credential by negotiation instead of having it
		/// configured beforehand.
		/// </summary>
		public static readonly WSHttpBinding HttpWindowsBinding = new WSHttpBinding(SecurityMode.Message)
		                          {
			                          Security =
			                          {
				                          Message =
				                          {
					                          ClientCredentialType = MessageCredentialType.Windows,
					                          EstablishSecurityContext = false,
					                          NegotiateServiceCredential = true
				                          },
				                          Transport =
				                          {
					                          ClientCredentialType = HttpClientCredentialType.None
				                          }
			                          },
			                          MaxReceivedMessageSize = 50 * Megabyte,
			                          ReaderQuotas =
			                          {
				                          MaxArrayLength = 50 * Megabyte,
				                          MaxStringContentLength = 50 * Megabyte
			                          }
		                          };

		/// <summary>
		/// Same as HttpWindowsBinding except that clients authenticate with a user name and
		/// password carried in the message.
		/// </summary>
		public static readonly WSHttpBinding HttpUsernameBinding = new WSHttpBinding(SecurityMode.Message)
		                           {
			                           Security =
			                           {
				                           Message =
				                           {
					                           ClientCredentialType = MessageCredentialType.UserName,
					                           EstablishSecurityContext = false,
					                           NegotiateServiceCredential = true
				                           },
				                           Transport =
				                           {
					                           ClientCredentialType = HttpClientCredentialType.None
				                           }
			                           },
			                           MaxReceivedMessageSize = 50 * Megabyte,
			                           ReaderQuotas =
			                           {
				                           MaxArrayLength = 50 * Megabyte,
				                           MaxStringContentLength = 50 * Megabyte
			                           }
		                           };

		/// <summary>
		/// HTTPS protects the transport while the user name credential travels in the message; the
		/// transport client credential type keeps its default.
		/// </summary>
		public static readonly WSHttpBinding HttpsUsernameBinding = new WSHttpBinding(SecurityMode.TransportWithMessageCredential)
		                            {
			                            Security =
			                            {
				                            Message =
				                            {
					                            ClientCredentialType = MessageCredentialType.UserName,
					                            EstablishSecurityContext = false,
					                            NegotiateServiceCredential = true
				                            }
			                            },
			                            MaxReceivedMessageSize = 50 * Megabyte,
			                            ReaderQuotas =
			                            {
				                            MaxArrayLength = 50 * Megabyte,
				                            MaxStringContentLength = 50 * Megabyte
			                            }
		                            };

		/// <summary>
		/// The Windows counterpart of HttpsUsernameBinding: HTTPS transport with Windows
		/// credentials in the message.
		/// </summary>
		public static readonly WSHttpBinding HttpsWindowsBinding = new WSHttpBinding(SecurityMode.TransportWithMessageCredential)
		                              {
			                              Security =
			                              {
				                              Mode = SecurityMode.TransportWithMessageCredential,
				                              Message =
				                              {
					                              ClientCredentialType = MessageCredentialType.Windows,
					                              EstablishSecurityContext = false,
					                              NegotiateServiceCredential = true
				                              }
			                              },
			                              MaxReceivedMessageSize = 50 * Megabyte,
			                              ReaderQuotas =
			                              {
				                              MaxArrayLength = 50 * Megabyte,
				                              MaxStringContentLength = 50 * Megabyte
			                              }
		                              };

		/// <summary>
		/// HTTPS with a client certificate in the message; unlike the Windows and user name
		/// bindings, no service credential negotiation is set.
		/// </summary>
		public static readonly WSHttpBinding HttpsCertificateBinding = new WSHttpBinding(SecurityMode.TransportWithMessageCredential)
		                               {
			                               Security =
			                               {
				                               Mode = SecurityMode.TransportWithMessageCredential,
				                               Message =
				                               {
					                               ClientCredentialType = MessageCredentialType.Certificate,
					                               EstablishSecurityContext = false
				                               },
				                               Transport =
				                               {
					                               ClientCredentialType = HttpClientCredentialType.None
				                               }
			                               },
			                               MaxReceivedMessageSize = 50 * Megabyte,
			                               ReaderQuotas =
			                               {
				                               MaxArrayLength = 50 * Megabyte,
				                               MaxStringContentLength = 50 * Megabyte
			                               }
		                               };

		/// <summary>
		/// Named pipe transport security with EncryptAndSign protection.
		/// </summary>
		public static readonly NetNamedPipeBinding NamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport)
		                            {
			                            Security =
			                            {
				                            Transport =
				                            {
					                            ProtectionLevel = ProtectionLevel.EncryptAndSign
				                            }
			                            },
			                            MaxReceivedMessageSize = 50 * Megabyte,
			                            ReaderQuotas =
			                            {
				                            MaxArrayLength = 50 * Megabyte,
				                            MaxStringContentLength = 50 * Megabyte
			                            }
		                            };

		/// <summary>
		/// Sets the serialization limits for an endpoint. This has to be done for the server and all
		/// clients alike otherwise only 65536 items can be transferred (important if many attachments are uploaded)
		/// </summary>
		/// <param name="endpoint"></param>
		public static void ConfigureSerializationBehavior(this ServiceEndpoint endpoint)
		{
			// Call this on each server and client endpoint before it is opened, since operation
			// behaviors are applied at that point.
			foreach (var operation in endpoint.Contract.Operations)
			{
				DataContractSerializerOperationBehavior dataContractBehavior =
					operation.Behaviors.Find<DataContractSerializerOperationBehavior>();

				// If an operation lacks the behavior, one is created and added; otherwise the
				// existing one is changed in place.
				if (dataContractBehavior == null)
				{
					dataContractBehavior = new DataContractSerializerOperationBehavior(operation);
					operation.Behaviors.Add(dataContractBehavior);
				}

				// One million items per object graph.
				dataContractBehavior.MaxItemsInObjectGraph = 1000000;
			}
		}

		public static BindingElementCollection ConfigureBindingForGzip(Binding binding)
		{
			// CreateBindingElements returns a new collection, so the binding passed in stays
			// unchanged.
			var bindingElements = binding.CreateBindingElements();
			var textElement = bindingElements.Find<TextMessageEncodingBindingElement>();
			// The index is kept because element order defines the channel stack, so the gzip
			// encoder must sit where the text encoder was. The binding must contain a text
			// encoder, as the WSHttpBinding fields here do.
			var encodingIndex = bindingElements.IndexOf(textElement);

			bindingElements.Remove(textElement);
			bindingElements.Insert(encodingIndex, new GZipMessageEncodingBindingElement(textElement));
			return bindingElements;
		}
	}
}
