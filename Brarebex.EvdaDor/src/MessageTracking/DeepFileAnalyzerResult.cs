/*
 * Holds the outcome of analyzing one file: its name and hash, status, ratings, reason details,
 * error text and chosen action. The factory builds results that carry no analysis data. The two
 * clone methods return a copy with one field replaced through record `with` expressions, leaving
 * the original value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Brarebex.EvdaDor.ServiceConfiguration;

namespace Brarebex.EvdaDor.MessageTracking
{
	/// <summary>
	/// Represents the results of a deep file analysis
	/// </summary>
	public readonly record struct DeepFileAnalyzerResult(
		string Filename,
		string Hash,
		DeepFileAnalyzerStatus Status,
		float? GuardsRating,
		float? DeepFileAnalyzerRating,
		float? TotalRating,
		string Reason,
		string ReasonCategory,
		Dictionary<string, string> ReasonDescription,
		string Error,
		SandboxMaliciousAttachmentAction? Action)
	{
		/// <summary>
		/// Only name, hash, status and the optional error are set; ratings, reasons and Action stay
		/// null, so callers must null-check them.
		/// </summary>
		public static DeepFileAnalyzerResult CreateUnanalyzed(string filename, string hash, DeepFileAnalyzerStatus status, string error = null)
		{
			return new DeepFileAnalyzerResult(Filename: filename,
				Hash: hash,
				Status: status,
				GuardsRating: null,
				DeepFileAnalyzerRating: null,
				TotalRating: null,
				Reason: null,
				ReasonCategory: null,
				ReasonDescription: null,
				Error: error,
				Action: null);
		}

		/// <summary>
		/// The copy is shallow: ReasonDescription still refers to the same dictionary as the source
		/// result.
		/// </summary>
		public DeepFileAnalyzerResult CloneWithAction(SandboxMaliciousAttachmentAction action)
		{
			return this with
			{
				Action = action
			};
		}

		public DeepFileAnalyzerResult CloneWithStatus(DeepFileAnalyzerStatus status)
		{
			return this with { Status = status };
		}
	}
}
