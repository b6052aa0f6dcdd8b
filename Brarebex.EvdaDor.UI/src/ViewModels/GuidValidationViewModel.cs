/*
 * Parses text as a Guid for the validation base class: input Guid.TryParse accepts gives that
 * Guid, anything else gives null and a failure.
 */
using System;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    public sealed class GuidValidationViewModel : ValueValidationViewModel<Guid?>
    {
        public GuidValidationViewModel(string validationError)
            : base(validationError)
        {
        }

        protected override bool TryParseValue(string input, out Guid? output)
        {
            if (Guid.TryParse(input, out var guid))
            {
                output = guid;
                return true;
            }

            output = null;
            return false;
        }
    }
}
