/*
 * Immutable result of one filter run, holding its SCL, a message and whether the run timed out.
 * Success and AsyncSuccess are distinct instances, each with SCL 0 and an empty message. ToString
 * prints the SCL and message but not the timeout flag.
 */
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    public class FilterValidationResult
    {
        public static readonly FilterValidationResult Success = new FilterValidationResult(0, string.Empty);
        public static readonly Task<FilterValidationResult> AsyncSuccess = Task.FromResult(new FilterValidationResult(0, string.Empty));

        public string Message { get; }

        public float Scl { get; }
       
        public bool TimedOut { get; }

        public FilterValidationResult(float scl, string message, bool timedOut = false)
        {
            Scl = scl;
            Message = message;
            TimedOut = timedOut;
        }

        public override string ToString()
        {
            return $"{nameof(Scl)}: {Scl}, {nameof(Message)}: {Message}";
        }
    }
}
