/*
 * Base for web-service implementations, which run each operation through Execute. After an
 * operation returns, a success audit entry is written if a caller identity is present. Any other
 * exception is turned into a FaultException carrying a WebServiceInvocationFault. Exception types
 * registered through AddExceptionHandler map to specific well-known errors: the constructor
 * registers five, and derived classes can add more. Faults that are already of that type pass
 * through unchanged, and an AggregateException is reduced to its first inner exception before
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;

using InfiniTec;

using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.EvdaDor.ServiceConfiguration;
using Brarebex.ServiceModel.Server;

namespace Brarebex.EvdaDor.WebServices
{
	public abstract class WebserviceController
	{
		/// <summary>
		/// Lazy, so the audit log is created only on the first successful call that has an
		/// identity.
		/// </summary>
		private readonly Lazy<IAuditLog> _AuditLog;
		/// <summary>
		/// Chooses whether HandleException traces exceptions as errors or as verbose entries; it is
		/// false unless set.
		/// </summary>
		public bool LogExceptionsAsError { get; set; }
		protected WebserviceController(Lazy<IAuditLog> auditLog, InfiniTec.Diagnostics.Trace trace)
		{
			_AuditLog = auditLog;
			Trace = trace ?? throw new ArgumentNullException(nameof(trace));

			// Four of these handlers export the certificate carried by the exception as DER bytes,
			// so the client learns which certificate failed; the password fault carries none.
			AddExceptionHandler<CertificatePasswordInvalidException>(_ => new WebServiceInvocationFault(WellknownError.CertificatePasswordIncorrect));
			AddExceptionHandler<PinNotSupportedException>(ex => new WebServiceInvocationFault(WellknownError.PinNotSupported) { AffectedCertificate = ex.Certificate.Export(X509ContentType.Cert) });
			AddExceptionHandler<KeysetNotFoundException>(ex => new WebServiceInvocationFault(WellknownError.PrivateKeyNotFound) { AffectedCertificate = ex.Certificate.Export(X509ContentType.Cert) });
			AddExceptionHandler<InvalidSmartcardPinException>(ex => new WebServiceInvocationFault(WellknownError.SmartcardPinIncorrect) { AffectedCertificate = ex.Certificate.Export(X509ContentType.Cert) });
			AddExceptionHandler<SmartCardMissingException>(ex => new WebServiceInvocationFault(WellknownError.SmartcardMissing) { AffectedCertificate = ex.Certificate.Export(X509ContentType.Cert) });
		}

		/// <summary>
		/// Keyed by exact exception type, so a subclass of a registered exception does not match
		/// and gets the generic fault.
		/// </summary>
		private readonly Dictionary<Type, Func<Exception, WebServiceInvocationFault>> _AdditionalExceptionHandlers = new Dictionary<Type, Func<Exception, WebServiceInvocationFault>>();

		public InfiniTec.Diagnostics.Trace Trace { get; }

		protected void AddExceptionHandler<T>(Func<T, WebServiceInvocationFault> handler) where T : Exception
		{
			// The cast holds because lookups use the exception's exact type; registering the same
			// type again replaces the earlier handler.
			_AdditionalExceptionHandlers[typeof(T)] = ex => handler((T)ex);
		}
		/// <summary>
		/// The caller's member name supplies both the audit action name and, through GetActionType,
		/// the audit action type.
		/// </summary>
		protected T Execute<T>(Func<T> action, [CallerMemberName] string actionName = null)
		{
			try
			{
				var result = action();

				// The success audit entry is written only when a caller identity exists, and only
				// after the action has returned without throwing. The security context is read from
				// the message properties, since Mono's ServiceSecurityContext throws where the
				// binding has no security.
				var identity = OperationContext.Current?.IncomingMessageProperties?.Security?.ServiceSecurityContext?.PrimaryIdentity;
				if (identity != null)
				{
					// The tenant comes from the caller's claims, or 0 if the claim is absent.
					_AuditLog.Value.LogSuccess(OperationContext.Current.GetTenantId(), GetActionType(actionName), actionName, identity);
				}

				return result;
			}
			catch (FaultException<WebServiceInvocationFault>)
			{
				// A fault thrown by the action keeps its own detail instead of being wrapped
				// again.
				throw;
			}
			catch (AggregateException ex)
			{
				// Only the first inner exception is mapped; any others are dropped.
				throw HandleException(ex.InnerExceptions.First());
			}
			catch (Exception ex)
			{
				throw HandleException(ex);
			}
		}

		private static AuditActionType GetActionType(string name)
		{
			// Prefixes are tested in order: Get/Find, Remove/Delete, Create/Add, then Update/Set.
			// Only the first word of each pair ignores case, so "AddUser" gives Create but
			// "addUser" falls through to Read.
			if (name.StartsWith("Get", StringComparison.OrdinalIgnoreCase) ||
				name.StartsWith("Find"))
			{
				return AuditActionType.Read;
			}
			
			if (name.StartsWith("Remove", StringComparison.OrdinalIgnoreCase) ||
				name.StartsWith("Delete"))
			{
				return AuditActionType.Delete;
			}
			
			if (name.StartsWith("Create", StringComparison.OrdinalIgnoreCase) ||
				name.StartsWith("Add"))
			{
				return AuditActionType.Create;
			}
			
			if (name.StartsWith("Update", StringComparison.OrdinalIgnoreCase) ||
				name.StartsWith("Set"))
			{
				return AuditActionType.Update;
			}

			return AuditActionType.Read;
		}
		/// <summary>
		/// Traces the exception and returns the fault instead of throwing it, so callers write
		/// throw HandleException(ex).
		/// </summary>
		protected FaultException<WebServiceInvocationFault> HandleException(Exception ex)
		{
			if (LogExceptionsAsError)
			{
				Trace.ExceptionAsError(5, ex, "An unhandled exception occurred while executing a webservice method: {0}", ex.Message);
			}
			else
			{
				Trace.ExceptionAsVerbose(ex, "An unhandled exception occurred while executing a webservice method: {0}", ex.Message);
			}

			if (_AdditionalExceptionHandlers.TryGetValue(ex.GetType(), out var knownExceptionHandler))
			{
				return new FaultException<WebServiceInvocationFault>(knownExceptionHandler(ex));
			}

			// Unmapped exceptions are traced again with full formatted details and wrapped whole
			// in a generic fault.
			Trace.Verbose("An unhandled exception occurred during webservice call: {0}\r\n{1}", ex.Message, ex.FormatException());
			return new FaultException<WebServiceInvocationFault>(new WebServiceInvocationFault(ex));
		}
		/// <summary>
		/// Same flow as the generic overload, but inside a traced operation scope, and every caught
		/// exception is traced verbosely first, including faults that pass through.
		/// </summary>
		protected void Execute(Action action, [CallerMemberName] string caller = null)
		{
			using (Trace.StartOperation("Executing operation {0}", caller))
			{
				try
				{
					action();

					var identity = OperationContext.Current?.IncomingMessageProperties?.Security?.ServiceSecurityContext?.PrimaryIdentity;
					if (identity != null)
					{
						_AuditLog.Value.LogSuccess(OperationContext.Current.GetTenantId(), GetActionType(caller), caller, identity);
					}
				}
				catch (FaultException<WebServiceInvocationFault> ex)
				{
					Trace.ExceptionAsVerbose(ex, "Unhandled exception: {0}", ex.Message);
					throw;
				}
				catch (AggregateException ex)
				{
					Trace.ExceptionAsVerbose(ex, "Unhandled exception: {0}", ex.Message);
					throw HandleException(ex.InnerExceptions.First());
				}
				catch (Exception ex)
				{
					Trace.ExceptionAsVerbose(ex, "Unhandled exception: {0}", ex.Message);
					throw HandleException(ex);
				}
			}
		}
	}
}
