using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Model which contains the results of a the SynchronizationPlan for a given tenant.
	/// </summary>
	[Serializable]
	public class AutomaticUserImportReportModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AutomaticUserImportReportModel"/> class.
		/// </summary>
		/// <param name="tenantId">The tenant identifier.</param>
		/// <param name="lastExecutionDate">The date of the last SynchronizationPlan execution.</param>
		/// <param name="synchronizationPlanName">The name of the SynchronizationPlan.</param>
		/// <param name="affectedUser">The affected user.</param>
		/// <param name="licenceExceededCount">The number of users which did not have an valid license.</param>
		/// <param name="requestsPerYearExceededCount">The number of users which did not have an valid RequestsPerYear license restriction.</param>
		/// <param name="userCountNoLicence">The maximum number of users which were not able to get an license.</param>
		/// <param name="userCountNoRequest">The maximum number of users which were not able to get an license due to a RequestsPerYear license restriction.</param>
		/// <param name="managedCertificatesEnabled">Are managed certificates enabled?</param>
		/// <param name="message">A message to inform the tenant admin in case of an exception.</param>
		public AutomaticUserImportReportModel(int tenantId, DateTime lastExecutionDate, string synchronizationPlanName, List<AffectedUser> affectedUser, int licenceExceededCount, int requestsPerYearExceededCount, int userCountNoLicence, int userCountNoRequest, bool managedCertificatesEnabled, string message)
		{
			// The list is stored by reference and not copied; changes the caller makes later show
			// in AffectedUser and in ToString.
			TenantId = tenantId;
			LastExecutionDate = lastExecutionDate;
			SynchronizationPlanName = synchronizationPlanName;
			AffectedUser = affectedUser;
			LicenceExceededCount = licenceExceededCount;
			RequestsPerYearExceededCount = requestsPerYearExceededCount;
			UserCountNoLicence = userCountNoLicence;
			UserCountNoRequest = userCountNoRequest;
			ManagedCertificatesEnabled = managedCertificatesEnabled;
			Message = message;
		}

		/// <summary>
		/// Gets the tenant identifier.
		/// </summary>
		/// <value>
		/// The tenant identifier.
		/// </value>
		public int TenantId { get; }

		/// <summary>
		/// Gets the date of the last SynchronizationPlan execution.
		/// </summary>
		/// <value>
		/// The date of the last execution.
		/// </value>
		public DateTime LastExecutionDate { get; }

		/// <summary>
		/// Gets the name of the synchronization plan.
		/// </summary>
		/// <value>
		/// The name of the synchronization plan.
		/// </value>
		public string SynchronizationPlanName { get; }

		/// <summary>
		/// Gets the affected user of the last synchronization plan ran.
		/// </summary>
		/// <value>
		/// The affected user.
		/// </value>
		public List<AffectedUser> AffectedUser { get; }

		/// <summary>
		/// Gets the number of users which did not have an valid license.
		/// </summary>
		/// <value>
		/// The number of users with an non valid license.
		/// </value>
		public int LicenceExceededCount { get; }

		/// <summary>
		/// The number of users which did not have an valid RequestsPerYear license restriction.
		/// </summary>
		public int RequestsPerYearExceededCount;

		/// <summary>
		/// Gets the maximum number of users which were not able to get an license.
		/// </summary>
		/// <value>
		/// The  maximum number of users without an license.
		/// </value>
		public int UserCountNoLicence { get; }

		/// <summary>
		/// Gets the maximum number of users which were not able to get an license due to a RequestsPerYear license restriction.
		/// </summary>
		/// <value>
		/// The maximum number of users without an license due to a RequestsPerYear restriction.
		/// </value>
		public int UserCountNoRequest { get; }

		/// <summary>
		/// Gets a value indicating whether the managed certificates are enabled.
		/// </summary>
		/// <value>
		///   <c>true</c> if managed certificates enabled; otherwise, <c>false</c>.
		/// </value>
		public bool ManagedCertificatesEnabled { get; }

		/// <summary>
		/// Gets a message which was written to the log file.
		/// </summary>
		public string Message { get; }

		/// <summary>
		/// Message wins over the user list. With Message null and users "a"/Missing and
		/// "b"/Duplicate, the result is "a - Missing\nb - Duplicate". With both null, it is empty.
		/// </summary>
		public override string ToString()
		{
			return Message ??
			       AffectedUser?.Select(r => $"{r.Name} - {r.Issue}")
				       .Join("\n") ??
			       string.Empty;
		}
	}
}
