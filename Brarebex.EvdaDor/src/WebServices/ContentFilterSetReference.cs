using System;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Refers to the content filter set a partner, user or address is processed with.
    /// </summary>
    [Serializable]
    public class ContentFilterSetReference
    {
        public ContentFilterSetType Type { get; set; }
    }
}
