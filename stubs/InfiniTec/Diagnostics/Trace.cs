// Replacement for the outside InfiniTec helper library: a trace that writes to System.Diagnostics.Trace.
using System;
using System.Diagnostics;
using System.Globalization;

namespace InfiniTec.Diagnostics
{
    public class Trace
    {
        public void Verbose(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(Format(format, args));
        }

        public void Warning(int id, string format, params object[] args)
        {
            System.Diagnostics.Trace.TraceWarning("{0}: {1}", id, Format(format, args));
        }

        public void Error(int id, string format, params object[] args)
        {
            System.Diagnostics.Trace.TraceError("{0}: {1}", id, Format(format, args));
        }

        public void ExceptionAsVerbose(Exception exception, string format, params object[] args)
        {
            Verbose("{0}\r\n{1}", Format(format, args), exception.FormatException());
        }

        public void ExceptionAsError(int id, Exception exception, string format, params object[] args)
        {
            Error(id, "{0}\r\n{1}", Format(format, args), exception.FormatException());
        }

        /// <summary>
        /// Traces the start now and the end with its duration when the result is disposed.
        /// </summary>
        public IDisposable StartOperation(string format, params object[] args)
        {
            var operation = Format(format, args);
            Verbose("Started: {0}", operation);

            return new Operation(this, operation);
        }

        /// <summary>
        /// A text without arguments is taken as it is, so braces in it need no escaping.
        /// </summary>
        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }

        private sealed class Operation : IDisposable
        {
            private readonly Trace _Trace;
            private readonly string _Name;
            private readonly Stopwatch _Stopwatch = Stopwatch.StartNew();

            public Operation(Trace trace, string name)
            {
                _Trace = trace;
                _Name = name;
            }

            public void Dispose()
            {
                _Trace.Verbose("Finished after {0} ms: {1}", _Stopwatch.ElapsedMilliseconds, _Name);
            }
        }
    }
}
