namespace Brarebex.ServiceModel.Client
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps a failed call of a web service through a <see cref="Channel"/>.
    /// </summary>
    [Serializable]
    public class WebServiceCallFailedException : Exception
    {
        public WebServiceCallFailedException()
        {
        }

        public WebServiceCallFailedException(string message) : base(message)
        {
        }

        public WebServiceCallFailedException(string message, Exception inner) : base(message, inner)
        {
        }

        protected WebServiceCallFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
