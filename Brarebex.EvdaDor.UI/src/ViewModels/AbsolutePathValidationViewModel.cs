/*
 * Validates text typed as an absolute path with a drive letter and returns it trimmed when it
 * passes. TryParseValue runs the checks in order, stopping at the first failure: non-blank input,
 * then IsAbsolutePathValid on the whole path, then, only when the constructor asked for a
 * filename, IsFilenameValid on the last path segment. IsFilenameValid uses
 * ValidateTextForInvalidChars to test characters against the platform's invalid filename set.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarebex.EvdaDor.UI.Properties;

namespace Brarebex.EvdaDor.UI.ViewModels
{
    public sealed class AbsolutePathValidationViewModel : ValueValidationViewModel<string>
    {
        private readonly bool _IsFilenameNeeded;
        public AbsolutePathValidationViewModel(bool isFilenameNeeded)
            : base(Resources.PathValidationViewModel_PathValidationViewModel_PleaseEnterAValidPathMessage)
        {
            _IsFilenameNeeded = isFilenameNeeded;
        }

        /// <summary>
        /// The checks run on the untrimmed input and only the returned value is trimmed, so
        /// surrounding spaces must already pass the character and segment checks.
        /// </summary>
        protected override bool TryParseValue(string input, out string output)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                output = null;
                return false;
            }

            if (!IsAbsolutePathValid(input))
            {
                output = null;
                return false;
            }

            if (_IsFilenameNeeded
                && !IsFilenameValid(Path.GetFileName(input), false))
            {
                output = null;
                return false;
            }

            output = input?.Trim();
            return true;
        }

        private static bool IsFilenameValid(string filename, bool allowWildcards)
        {
            bool valid = !string.IsNullOrWhiteSpace(filename);

            if (valid)
            {
                valid = ValidateTextForInvalidChars(filename,
                    Path.GetInvalidFileNameChars(), allowWildcards ? new[] { '*', '?' } : Enumerable.Empty<char>());
            }

            if (valid)
            {
                // Stripping dots first rejects names made only of dots: "..." becomes "" and
                // fails, while ".txt" becomes "txt" and passes.
                valid = !string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(filename.Trim('.')));
            }

            return valid;
        }

        private static bool ValidateTextForInvalidChars(
            string textToValidate,
            IEnumerable<char> allInvalidChars,
            IEnumerable<char> explicitlyAllowedChars)
        {
            // Except removes the allowed characters from the invalid set, so with wildcards
            // allowed '*' and '?' are no longer rejected.
            char[] illegalCharactersInFilename = new List<char>(allInvalidChars.Except(explicitlyAllowedChars)).ToArray();
            return textToValidate.IndexOfAny(illegalCharactersInFilename) == -1;
        }

        private static bool IsAbsolutePathValid(string path)
        {
            // Wildcards are added because GetInvalidPathChars does not include them on every
            // platform.
            List<char> invalidPathCharacters = new List<char>(Path.GetInvalidPathChars()) { '*', '?' };
            if (path.IndexOfAny(invalidPathCharacters.ToArray()) != -1)
            {
                return false;
            }

            if (!Path.IsPathRooted(path))
            {
                return false;
            }

            // Trailing separators are trimmed so "C:\Data\" splits like "C:\Data"; "C:\" becomes
            // just ["C:"] and is accepted as a bare drive.
            IEnumerable<string> fragments = path.TrimEnd(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

            if (!fragments.Any())
            {
                return false;
            }

            string drive = fragments.First();
            if (string.IsNullOrEmpty(drive))
            {
                return false;
            }

            // The first segment must end in a colon, so a UNC path "\\server\share" fails because
            // its first segment is empty.
            if (!drive.Substring(drive.Length - 1).Equals(":"))
            {
                return false;
            }

            if (drive.Substring(0, drive.Length - 1).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                return false;
            }

            fragments = fragments.Skip(1).ToList();
            // An empty segment comes from doubled separators, as in "C:\\Data", which is rejected
            // here.
            if (fragments.Any(string.IsNullOrWhiteSpace))
            {
                return false;
            }

            return fragments.All(fragment => fragment.IndexOfAny(Path.GetInvalidFileNameChars()) == -1);
        }
    }
}
