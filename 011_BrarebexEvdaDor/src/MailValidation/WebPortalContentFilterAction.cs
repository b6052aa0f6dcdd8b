using System;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Content-filter action for files that go to the web portal.
    /// </summary>
    [Serializable]
    public sealed class WebPortalContentFilterAction : ContentFilterAction
    {
        public override string ToString()
        {
            return "Name: " + Name;
        }
    }
}
