namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// Pairs a mail header text with the subject tag to use for it; both values are fixed after
    /// construction.
    /// </summary>
    public class HeaderDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderDefinition" /> class.
        /// </summary>
        /// <param name="headerText">The header text.</param>
        /// <param name="defaultSubjectFlag">The default subject flag.</param>
        public HeaderDefinition(string headerText, string defaultSubjectFlag)
        {
            HeaderText = headerText;
            // The value passed as the default subject flag becomes SubjectFlag unchanged, and the
            // setter is private, so nothing outside this class can replace it.
            SubjectFlag = defaultSubjectFlag;
        }

        /// <summary>
        /// Gets the header text.
        /// </summary>
        /// <value>The header text.</value>
        public string HeaderText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the subject flag.
        /// </summary>
        /// <value>The subject flag.</value>
        public string SubjectFlag
        {
            get;
            private set;
        }
    }
}
