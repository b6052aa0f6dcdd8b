using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using InfiniTec;
using InfiniTec.Collection.Generic;
using InfiniTec.Diagnostics;
using Brarebex.EvdaDor.Text;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Contains the extensions for the <see cref="X509Chain"/> class.
	/// </summary>
	public static class X509ChainExtension
	{
		/// <summary>
		/// Trace all errors from the certificate chain validation.
		/// </summary>
		/// <param name="chain">The certificate chain.</param>
		/// <param name="certificate">The certificate which is checked.</param>
		/// <param name="prefix">A perfix which is placed in frontof the trace.</param>
		/// <param name="trace">The target trace.</param>
		/// <param name="traceAsError">
		/// Tracing mode of the output.
		/// <c>True</c> if certifictate chaining problems should be traces as <see cref="TraceLevel.Error"/>,
		/// otherwise <c>false</c> for <see cref="TraceLevel.Verbose"/>.
		/// </param>
		public static void TraceChainErrors(this X509Chain chain, [NotNull] X509Certificate2 certificate, [NotNull] Trace trace, [CanBeNull] string prefix = null, bool traceAsError = false)
		{
			if (chain == null)
				throw new ArgumentNullException(nameof(chain));
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));
			if (trace == null)
				throw new ArgumentNullException(nameof(trace));

			// Returns without tracing anything when there is no status at all or every status is
			// NoError, so a chain that validated produces no output.
			if (!chain.ChainStatus.Any() || chain.ChainStatus.All(c => c.Status == X509ChainStatusFlags.NoError))
				return;

			// The pooled builder is handed back only through ToStringAndFree below; an exception
			// thrown in between leaves this instance unreturned.
			PooledStringBuilder target = PooledStringBuilder.GetInstance();
			StringBuilder builder = target.Builder;

			if (prefix.IsNotNullOrEmpty())
			{
				builder.AppendLine(prefix);
			}

			// Any prefix appears on its own line above the formatted report.
			FormatChainErrors(chain, certificate, builder);

			if (traceAsError)
			{
				// 9354 is the event id attached to the error-level trace.
				trace.Error(9354, target.ToStringAndFree());
			}
			else
			{
				trace.Verbose(target.ToStringAndFree());
			}
		}

		/// <summary>
		/// Formats the certificate chain validation errors in order to make them readable by humans.
		/// </summary>
		/// <param name="chain">The certificate chain.</param>
		/// <param name="certificate">The certificate which should be checked.</param>
		/// <param name="target">The target one is writing the formatted errors to.</param>
		public static void FormatChainErrors(this X509Chain chain, X509Certificate2 certificate, StringBuilder target)
		{
			target.AppendLineFormat("The validation of the certificate issued to {0} (Thumbprint {1}, valid from {2} to {3}) failed. The validation results for each certificate in the chain are displayed below.", certificate.Subject, certificate.Thumbprint, certificate.NotBefore, certificate.NotAfter);
			target.AppendLine();

			// Collects the distinct non-NoError flags from all chain elements. DefaultIfEmpty puts
			// NoError in the list when there are none, which keeps NoError chain-level entries out
			// of the summary below.
			var chainErrors = chain.ChainElements.Cast<X509ChainElement>()
				.SelectMany(e => e.ChainElementStatus, (element, status) => status.Status)
				.Where(e => e != X509ChainStatusFlags.NoError)
				.Distinct().DefaultIfEmpty(X509ChainStatusFlags.NoError)
				.ToList();

			// Only chain-level statuses that no element already reports are listed here, so each
			// error shows up once, either in this summary or under its element.
			foreach (X509ChainStatus chainErrorStatus in chain.ChainStatus.Where(e => !chainErrors.Contains(e.Status)))
			{
				target.AppendLineFormat("\t- {0} ({1})", chainErrorStatus.StatusInformation, chainErrorStatus.Status);
			}
			target.AppendLine();

			foreach (X509ChainElement chainElement in chain.ChainElements)
			{
				X509Certificate2 chainCertificate = chainElement.Certificate;

				target.AppendLineFormat("- {0} (Thumbprint {1}, valid from {2} to {3}): {4}",
										chainCertificate.Subject, chainCertificate.Thumbprint, chainCertificate.NotBefore, chainCertificate.NotAfter,
										chainElement.Information);

				// Execute is used to materialize the filtered statuses, since they are enumerated
				// twice, by Any and by foreach.
				var errors = chainElement.ChainElementStatus
					.Where(e => e.Status != X509ChainStatusFlags.NoError)
					.Execute();

				if (!errors.Any())
				{
					target.AppendLineFormat("\t- Everything is okay with this certificate");
				}
				else
				{
					foreach (X509ChainStatus chainStatus in errors)
					{
						target.AppendLineFormat("\t- {0} ({1})", chainStatus.StatusInformation, chainStatus.Status);
					}
				}

				target.AppendLine();
			}
		}
	}
}
