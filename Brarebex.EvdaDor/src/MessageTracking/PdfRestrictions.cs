using System;
namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// What a PDF document's owner password forbids.
    /// </summary>
    [Flags]
    public enum PdfRestrictions
    {
        None = 0,
        Print = 1,
        Modify = 2,
        Copy = 4,
    }
}
