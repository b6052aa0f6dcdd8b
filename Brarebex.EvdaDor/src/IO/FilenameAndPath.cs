using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Brarebex.EvdaDor.IO
{
	/// <summary>
	/// Utility class for naming files and path.
	/// </summary>
	public static class FilenameAndPath
	{
		/// <summary>
		/// 	Gets a file name that does not exist in the <paramref name="selectedPath" />. If the file does not exist <paramref name="originalFilename" /> is included in the return value.
		///     If the file already exists in that folder, a new name is built from <paramref name="originalFilename"/> so that no existing file would be overwritten.
		///  </summary>
		/// <param name="selectedPath">The selected path.</param>
		/// <param name="originalFilename">Name of the original file.</param>
		/// <returns>
		/// 	A file name with the full path. Containing the <paramref name="originalFilename"/> as a part.
		/// </returns>
		public static string GetUniqueFilename(string selectedPath, string originalFilename)
		{
			// The uniqueness check includes the extension, but the counter is added before it,
			// e.g. "report.txt" becomes "report(1).txt".
			var name = GetUniqueName(Path.GetFileNameWithoutExtension(originalFilename),
				y => !File.Exists(Path.Combine(selectedPath, BuildFilename(y, originalFilename))));

			return Path.Combine(selectedPath, BuildFilename(name, originalFilename));
		}

		private static string BuildFilename(string filenameWithoutExtension, string filenameForExtension)
		{
			return String.Format(CultureInfo.InvariantCulture, "{0}{1}", filenameWithoutExtension, Path.GetExtension(filenameForExtension));
		}

		/// <summary>
		/// Gets a unique name by appending a counter enclosed in brackets.
		/// </summary>
		/// <remarks>
		/// If <paramref name="validateName"/> returns true for <paramref name="desiredName"/>, <paramref name="desiredName"/> is returned
		/// unchanged. Otherwise, "({i})" is appended where i is some number beginning at 1.
		/// </remarks>
		/// <param name="desiredName">The desired (starting) name.</param>
		/// <param name="validateName">A function which determines whether a name is valid (unique, not taken etc.).</param>
		/// <returns>A unique name.</returns>
		public static string GetUniqueName(string desiredName, Func<string, bool> validateName)
		{
			// Counting starts at 1 and the suffix is applied to the original name each time,
			// giving "x(1)", "x(2)" rather than "x(1)(2)". The loop only ends when validateName
			// accepts a name.
			var counter = 1;
			var nameToValidate = desiredName;

			while (validateName(nameToValidate) == false)
			{
				nameToValidate = String.Format(CultureInfo.InvariantCulture, "{0}({1})", desiredName, counter);
				counter++;
			}

			return nameToValidate;
		}

		/// <summary>
		/// Checks if an absolute path is valid.
		/// </summary>
		/// <param name="path">The absolute path that should be validated.</param>
		/// <returns>True if the absolute path is valid, otherwise false.</returns>
		public static bool IsAbsolutePathValid(string path)
		{
			// A trailing separator is forced so the split below always yields at least two
			// fragments for a drive root like "C:".
			path = EnsureDirectorySeparatorCharOnPathEnd(path);

			// Wildcards are rejected in addition to the platform's invalid path characters.
			var invalidPathCharsWithAddedWildcardChars = new System.Collections.Generic.List<char>(Path.GetInvalidPathChars())
			{
				'*',
				'?'
			};

			// Prüft das der Pfad keine ungültigen Zeichen enthält (ungültige Dateinamenzeichen (siehe
			// Path.GetInvalidFileNameChars) werden dabei nicht berücksichtigt, da diese mit dem
			// Directoryseperator vorkommen)
			if (path.IndexOfAny(invalidPathCharsWithAddedWildcardChars.ToArray()) != -1)
			{
				return false;
			}

			// Prüft ob der Pfad rooted ist (z. B. C:\..., \\...).
			if (Path.IsPathRooted(path) == false)
			{
				return false;
			}

			// After the trailing separator the last fragment is empty, which passes the
			// per-fragment check.
			System.Collections.Generic.IEnumerable<string> directories = path.Split(Path.DirectorySeparatorChar);

			if (directories.Count() < 2)
			{
				return false;
			}

			var firstFragment = directories.First();

			if (firstFragment.IsNullOrEmpty())
			{
				return false;
			}

			// Prüft ob das letzte Zeichen des ersten Fragments ein Doppelpunkt ist.
			if (firstFragment.Substring(firstFragment.Length - 1).Equals(":") == false)
			{
				return false;
			}

			// Prüft ob das erste Fragment ungültige Zeichen enthält.
			if (firstFragment.Substring(0, firstFragment.Length - 1).IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
			{
				return false;
			}

			directories = directories.Skip(1);

			return directories.All(fragment => fragment.IndexOfAny(Path.GetInvalidFileNameChars()) == -1);
		}

		/// <summary>
		/// 	Ensures that the <paramref name="path" /> ends with a directory seperator character.
		/// 	If not it will be appended at the end.
		/// </summary>
		/// <param name="path">
		/// 	The path to ensure a <see cref="Path.DirectorySeparatorChar" /> at the end.
		/// </param>
		/// <returns>
		/// 	a string with <paramref name="path" /> ending with a <see cref="Path.DirectorySeparatorChar" />;
		/// 	otherwise an empty string if <paramref name="path" /> was null or empty too.
		/// </returns>
		public static string EnsureDirectorySeparatorCharOnPathEnd(string path)
		{
			if (!String.IsNullOrEmpty(path))
			{
				// Only a backslash counts as the separator here, independent of
				// Path.DirectorySeparatorChar.
				if (path.LastIndexOf(@"\", StringComparison.Ordinal) != path.Length - 1)
				{
					return String.Format(CultureInfo.InvariantCulture, @"{0}\", path);
				}

				return path;
			}

			return String.Empty;
		}

		/// <summary>
		/// Checks if a fileName is valid.
		/// </summary>
		/// <param name="filename">The fileName that should be validated.</param>
		/// <param name="allowWildcards">
		/// 	A flag indicating whether filename wildcards (like * and ?) are
		/// 	allowed and shall be considered valid or not.
		/// </param>
		/// <returns>True if the fileName is valid, otherwise false.</returns>
		public static bool IsFilenameValid(string filename, bool allowWildcards)
		{
			var result = !String.IsNullOrWhiteSpace(filename);

			if (result)
			{
				result = ValidateTextForInvalidChars(filename, Path.GetInvalidFileNameChars(), allowWildcards
					? new[] { '*', '?' }
					: Enumerable.Empty<char>());
			}

			if (result)
			{
				// Names made only of dots or with an empty base name, such as "..", ".txt" or
				// "...", are rejected.
				result = !string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(filename.Trim('.')));
			}

			return result;
		}

		private static bool ValidateTextForInvalidChars(string textToValidate, System.Collections.Generic.IEnumerable<char> allInvalidChars, System.Collections.Generic.IEnumerable<char> explicitlyAllowedChars)
		{
			// Allowed characters are removed from the invalid set, so wildcards or backslashes can
			// be permitted on request.
			var invalidCharsWithoutAllowedChars = allInvalidChars.Except(explicitlyAllowedChars).ToArray();

			return textToValidate.IndexOfAny(invalidCharsWithoutAllowedChars) == -1;
		}

		/// <summary>
		/// Validate the given directory name for invalid characters.
		/// </summary>
		/// <param name="directory">The directory which name has to be validated</param>
		/// <param name="arePathFragmentsAllowed">
		/// <c>true</c> if <paramref name="directory"/> may contain fragments
		/// of a path, otherwise <c>false</c>.
		/// </param>
		/// <returns>
		/// <c>true</c> if <paramref name="directory"/> is a valid directory name,
		/// otherwise <c>false</c>. 
		/// </returns>
		public static bool IsDirectoryNameValid(string directory, bool arePathFragmentsAllowed)
		{
			// With path fragments allowed, backslashes are accepted so "a\b" passes; a null
			// directory is not checked before use.
			return ValidateTextForInvalidChars(directory, Path.GetInvalidFileNameChars(), arePathFragmentsAllowed
				? new[] { '\\' }
				: Enumerable.Empty<char>());
		}

		/// <summary>
		/// Determines whether the given path is a valid Unc path or not.
		/// </summary>
		/// <param name="storageLocation">The path to check.</param>
		/// <returns>
		/// Returns <c>true</c> whenever the given path is a valid UNC-Path (starts with \\),
		/// otherwise <c>false</c>.
		/// </returns>
		public static bool IsUncPath(string storageLocation)
		{
			if (storageLocation.IsNullOrEmpty())
			{
				return false;
			}

			// Besides the leading "\\", only invalid path characters are checked; the server and
			// share parts are not validated.
			return storageLocation.StartsWith("\\\\", StringComparison.Ordinal)
				   && storageLocation.IndexOfAny(Path.GetInvalidPathChars()) == -1;
		}
	}
}
