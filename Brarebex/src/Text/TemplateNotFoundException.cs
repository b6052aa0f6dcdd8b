using System;

namespace Brarebex.Text
{
   /// <summary>
   /// The exception that is thrown when a template file could not be found.
   /// </summary>
   [Serializable]
   public sealed class TemplateNotFoundException : Exception
   {
      /// <summary>
      /// Stays null when the parameterless constructor is used.
      /// </summary>
      private readonly string _Filename;

      /// <summary>
      /// Gets the filename of the template.
      /// </summary>
      /// <value>The name of the file of the template.</value>
      public string Filename
      {
         get { return _Filename; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Brarebex.Text.TemplateNotFoundException"/> class.
      /// </summary>
      public TemplateNotFoundException() {}

      /// <summary>
      /// Initializes a new instance of the <see cref="Brarebex.Text.TemplateNotFoundException"/> class.
      /// </summary>
      public TemplateNotFoundException(string filename, string message):base(message)
      {
         _Filename = filename;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Brarebex.Text.TemplateNotFoundException"/> class.
      /// </summary>
      public TemplateNotFoundException(string filename, string message, Exception innerException) : base(message, innerException)
      {
         _Filename = filename;
      }
   }
}
