/*
 * Turns an issue's format string and parameters into a sequence of visuals by splitting the string
 * into literal text runs and numbered placeholders. Visualize asks the issue to format itself
 * through a callback that builds the sequence, and GetText resolves each match. It applies an
 * optional format spec when the parameter is IFormattable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Brarebex.EvdaDor.Diagnostics
{
	public static class IssueExtension
	{
		/// <summary>
		/// Visualizes the issue.
		/// </summary>
		/// <param name="issue">The issue to visualize.</param>
		/// <returns>A list of <see cref="Visual"/>s that describes the visualized issue.</returns>
		public static IEnumerable<Visual> Visualize(this IIssue issue)
		{
			IEnumerable<Visual> result = null;

			// The callback must run during Format, or result stays null and the exception below is
			// thrown. The query is lazy, so matching and parameter lookup happen only when the
			// caller enumerates it.
			issue.Format((formatString, parameters) =>
				{
					result = IssueVisualizerRegex.Matches(formatString)
					                             .Cast<Match>()
					                             .Where(match => match.Success)
					                             .Select(match => new
					                                              {
						                                              match, isValue = match.Groups["value"].Success
					                                              })
					                             .Select(a => new
					                                          {
						                                          a, text = GetText(a.match, parameters)
					                                          })
					                             .Select(a => new
					                                          {
						                                          a, type = a.a.isValue ? VisualType.Value : VisualType.Text
					                                          })
					                             .Select(a => new Visual(a.a.text, a.type));
				});

			if (result == null)
			{
				throw new InvalidOperationException($"The issue {issue.Id} could not be visualized because its Format method did noch return any content.");
			}

			return result;
		}

		private static string GetText(Match match, object[] parameters)
		{
			if (!match.Groups["value"].Success)
			{
				return match.Groups["text"].Value;
			}

			// For example, "{0:N2}" with parameters [1234.5] gives index 0 and format N2. With a
			// null provider, ToString uses the current culture.
			var index = int.Parse(match.Groups["value"].Value);

			if (match.Groups["formatstring"].Success)
			{
				object value = parameters[index];

				if (value is IFormattable formattableValue)
				{
					return formattableValue.ToString(match.Groups["formatstring"].Value, default);
				}

				return value?.ToString();
			}

			return parameters[index]?.ToString();
		}

		/// <summary>
		/// Matches a {n} or {n:spec} placeholder, or a run of characters without braces; a lone
		/// brace matches neither and is dropped.
		/// </summary>
		private static readonly Regex IssueVisualizerRegex = new Regex(@"(\{(?<value>\d+)(\:(?<formatstring>[^}]+))?\})|(?<text>[^{}]+)", RegexOptions.Compiled | RegexOptions.ExplicitCapture);
	}
}
