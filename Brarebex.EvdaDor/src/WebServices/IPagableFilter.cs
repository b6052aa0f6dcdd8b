namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// A filter that asks for one page of the result.
    /// </summary>
    public interface IPagableFilter
    {
        /// <summary>
        /// The number of rows to skip.
        /// </summary>
        int RowOffset { get; set; }

        /// <summary>
        /// The number of rows to return.
        /// </summary>
        int RowCount { get; set; }
    }
}
