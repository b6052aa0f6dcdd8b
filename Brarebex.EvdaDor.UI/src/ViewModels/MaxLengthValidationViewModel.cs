/*
 * Text box view model that accepts text up to a maximum length after trimming, with blank input
 * optionally allowed; the parsed value is the trimmed text, or null.
 */
using System;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    /// <summary>
    ///     Viewmodel for a textbox that checks that the text does not exceed a maximum length
    /// </summary>
    public sealed class MaxLengthValidationViewModel : ValueValidationViewModel<string>
    {
        private readonly bool _CanBeEmpty;
        private readonly int _MaxTextLength;

        public MaxLengthValidationViewModel(int maxTextLength, bool canBeEmpty = false) : base(string.Format(
                                                                                                  Resources
                                                                                                      .MaxLengthValidationViewModel_MaxLengthValidationViewModel_TheLengthIsExceeded_ValidationMessage,
                                                                                                  maxTextLength))
        {
            // A limit of zero or below is rejected, so at least one character is always allowed.
            if (maxTextLength <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxTextLength));
            }

            _MaxTextLength = maxTextLength;
            _CanBeEmpty = canBeEmpty;
        }

        protected override bool TryParseValue(string input, out string output)
        {
            // Blank or whitespace-only input gives null and is valid only when the instance was
            // created with canBeEmpty.
            if (string.IsNullOrWhiteSpace(input))
            {
                output = null;
                return _CanBeEmpty;
            }

            var text = input.Trim();
            // The length is checked after trimming: with a limit of 3, "  abc  " passes as "abc",
            // while "abcd" fails.
            if (text.Length > _MaxTextLength)
            {
                output = null;
                return false;
            }

            output = text;

            return true;
        }
    }
}
