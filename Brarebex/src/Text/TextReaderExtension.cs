using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Text
{
   /// <summary>
   /// Provides extensions for types inheriting <see cref="T:System.IO.TextReader" />.
   /// </summary>
   public static class TextReaderExtension
   {
      /// <summary>
      /// Reads the lines of the source via an <see cref="T:System.Collections.Generic.IEnumerable`1" />..
      /// </summary>
      /// <param name="reader">The source of characters to be read. The reader is not automatically advanced to the top. Call <see cref="M:System.IO.TextReader.Peek" /> or <see cref="M:System.IO.TextReader.Read" /> before this call, if necessary.</param>
      /// <returns>An <see cref="T:System.Collections.Generic.IEnumerable`1" /> containing lines read from the <paramref name="reader" />.</returns>
      /// <exception cref="T:System.IO.IOException">An I/O error occurred.</exception>
      /// <exception cref="T:System.ObjectDisposedException">The <see cref="M:System.IO.StringReader.Close" /> method was previously called.</exception>
      public static IEnumerable<string> ReadLines(this TextReader reader)
      {
         // The check runs only when enumeration starts, because iterator bodies are deferred.
         if (reader == null) throw new ArgumentNullException(nameof(reader));

         string line;

         // Lines are produced lazily. The reader must stay open until enumeration finishes, and it
         // is never disposed here.
         do
         {
            line = reader.ReadLine();
            if (line != null) yield return line;
         } while (line != null);
      }

      /// <summary>
      /// Reads a string from the current position to the end of source.
      /// </summary>
      /// <param name="reader">The source of characters to be read. The reader is not automatically advanced to the top. Call <see cref="M:System.IO.TextReader.Peek" /> or <see cref="M:System.IO.TextReader.Read" /> before this call, if necessary.</param>
      /// <param name="disposeReader">Disposes the <paramref name="reader"/> when reading is done.</param>
      /// <returns>A <see cref="T:System.String" /> containing the content read from the <paramref name="reader" />.</returns>
      /// <exception cref="T:System.IO.IOException">An I/O error occurred.</exception>
      /// <exception cref="T:System.ObjectDisposedException">The <see cref="M:System.IO.StringReader.Close" /> method was previously called.</exception>
      public static string ReadAll(this TextReader reader, bool disposeReader = true)
      {
         // No null check is made, so a null reader throws NullReferenceException.
         string content = reader.ReadToEnd();
         // By default the reader is disposed even though the caller created it. Pass false to keep
         // it open.
         if (disposeReader) reader.Dispose();
         return content;
      }
   }
}
