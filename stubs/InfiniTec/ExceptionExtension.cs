// Replacement for the outside InfiniTec helper library: exception text for logs.
using System;
using System.Collections.Concurrent;
using System.Text;

namespace InfiniTec
{
    public static class ExceptionExtension
    {
        private static readonly ConcurrentDictionary<Type, Action<Exception, StringBuilder>> _Formatters = new ConcurrentDictionary<Type, Action<Exception, StringBuilder>>();

        /// <summary>
        /// Adds lines of its own to the text FormatException gives for exceptions of type T (and
        /// types derived from it).
        /// </summary>
        public static void RegisterExceptionFormatter<T>(Action<T, StringBuilder> formatter) where T : Exception
        {
            if (formatter == null) throw new ArgumentNullException(nameof(formatter));

            _Formatters[typeof(T)] = (exception, builder) => formatter((T)exception, builder);
        }

        /// <summary>
        /// Type, message, error code, the registered formatters' lines and stack trace of the
        /// exception and of each inner exception.
        /// </summary>
        public static string FormatException(this Exception exception)
        {
            var builder = new StringBuilder();

            for (var current = exception; current != null; current = current.InnerException)
            {
                builder.AppendLineFormat("{0}: {1}", current.GetType().FullName, current.Message);
                builder.AppendLineFormat("Error code: 0x{0:X8}", current.GetHResult());

                foreach (var formatter in _Formatters)
                {
                    if (formatter.Key.IsInstanceOfType(current)) formatter.Value(current, builder);
                }

                if (current.StackTrace != null) builder.AppendLine(current.StackTrace);
            }

            return builder.ToString();
        }

        public static int GetHResult(this Exception exception)
        {
            if (exception == null) throw new ArgumentNullException(nameof(exception));

            return exception.HResult;
        }
    }
}
