using System;
using System.IO;

namespace Brarebex.Text
{
   /// <summary>
   /// Provides capabilities to write an output to a <see cref="TextWriter"/>.
   /// </summary>
   public class TextResult
   {
      /// <summary>
      /// Writing is deferred: nothing is produced until Write is called, and each call runs the
      /// action again.
      /// </summary>
      private readonly Action<TextWriter> _Action;

      /// <summary>
      /// Initializes a new instance of the <see cref="TextResult"/> class.
      /// </summary>
      /// <param name="action">The action that writes information to the <see cref="TextWriter"/>.</param>
      public TextResult(Action<TextWriter> action)
      {
         _Action = action ?? throw new ArgumentNullException(nameof(action));
      }

      /// <summary>
      /// Writes the content to a <see cref="TextWriter"/> of an unknown encoding.
      /// </summary>
      /// <param name="writer">The <see cref="TextWriter"/> where the content will be written to.</param>
      public void Write(TextWriter writer)
      {
         // The writer's encoding and lifetime stay with the caller.
         if (writer == null) throw new ArgumentNullException(nameof(writer));

         _Action(writer);
      }
   }
}
