/*
 * Records an issue with its status and the local time of creation. For actionable issues it checks
 * CanExecute once and keeps a delegate for the action name; for other issues ActionName stays null
 * and IsActionable stays false.
 */
using System;

namespace Brarebex.EvdaDor.Diagnostics
{
	public sealed class IssueEntry
	{
		public IssueEntry(IIssue issue, IssueStatus status)
		{
			Issue = issue;
			Status = status;
			ReportedOn = DateTime.Now;

			if (issue is IActionableIssue actionable)
			{
				IsActionable = actionable.CanExecute();
				// The delegate reads the name again on each call instead of copying it now.
				ActionName = () => actionable.ActionName;
			}
		}

		public DateTime ReportedOn { get; private set; }
		public IssueStatus Status { get; private set; }
		public IIssue Issue { get; }

		public string Id => Issue.Id;

		public Func<string> ActionName { get; private set; }
		public bool IsActionable { get; private set; }
	}
}
