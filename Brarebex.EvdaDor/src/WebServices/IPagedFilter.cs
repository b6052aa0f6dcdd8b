namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// A filter that returns one page of rows; a null offset or count takes all rows.
    /// </summary>
    public interface IPagedFilter
    {
        int? RowOffset { get; set; }

        int? RowCount { get; set; }
    }
}
