/*
 * Marks an action reference class as a fallback encryption action and can name another action
 * reference type it depends on. TryGet reads the first such attribute from a reference's runtime
 * type, including inherited ones.
 */
using System;
using System.Linq;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    [AttributeUsage(AttributeTargets.Class)]
    public class FallbackEncryptionAttribute : Attribute
    {
        private Type _DependsOn;

        public Type DependsOn
        {
            get { return _DependsOn; }
            // Null is accepted and means there is no dependency. A non-null type that does not
            // derive from ActionReference, such as typeof(string), throws ArgumentException.
            set
            {
                if (value != null)
                {
                    if (!typeof (ActionReference).IsAssignableFrom(value))
                    {
                        throw new ArgumentException("The type must be an ActionReference.");
                    }
                }

                _DependsOn = value;
            }
        }

        public static bool TryGet(ActionReference reference, out FallbackEncryptionAttribute attribute)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            attribute =
                (FallbackEncryptionAttribute) reference.GetType()
                    .GetCustomAttributes(typeof (FallbackEncryptionAttribute), true)
                    .FirstOrDefault();

            return attribute != null;
        }
    }
}
