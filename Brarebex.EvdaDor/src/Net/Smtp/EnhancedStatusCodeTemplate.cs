namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// Contains a status for the enhanced status code.
    /// </summary>
    public struct EnhancedStatusCodeTemplate
    {
        /// <summary>
        /// A template carries only the subject and the detail subcode; the severity is supplied
        /// later, when an EnhancedStatusCode is built from the template.
        /// </summary>
        private readonly int _DetailSubCode;
        private readonly SubjectStatusCode _SubjectCode;

        /// <summary>
        /// Creates a new instance of the <see cref="EnhancedStatusCodeTemplate"/> class.
        /// </summary>
        /// <param name="subjectCode">Contains the subject of the status code.</param>
        /// <param name="detailSubCode">Contains any detailed subject of the status code.</param>
        public EnhancedStatusCodeTemplate(SubjectStatusCode subjectCode, int detailSubCode)
        {
            // No validation happens here; an invalid subject or subcode only surfaces when a full
            // status code is built or sent.
            _SubjectCode = subjectCode;
            _DetailSubCode = detailSubCode;
        }

        /// <summary>
        /// Contains the subject of the status code.
        /// </summary>
        public SubjectStatusCode SubjectCode => _SubjectCode;

        /// <summary>
        /// Contains any detailed subject of the status code.
        /// </summary>
        public int DetailSubCode => _DetailSubCode;
    }
}
