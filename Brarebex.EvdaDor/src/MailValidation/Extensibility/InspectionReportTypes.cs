using System;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    /// <summary>
    /// The inspection reports to create.
    /// </summary>
    [Flags]
    public enum InspectionReportTypes
    {
        None = 0
    }
}
