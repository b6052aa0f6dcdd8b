/*
 * Marks action reference classes as encryption actions. IsDefined checks the reference's runtime
 * type, including inherited attributes, and throws on a null reference.
 */
using System;
using System.Linq;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EncryptionActionAttribute : Attribute
    {
        public static bool IsDefined(ActionReference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            return reference.GetType().GetCustomAttributes(typeof (EncryptionActionAttribute), true).Any();
        }
    }
}
