using System;
using System.CodeDom.Compiler;
using System.Text;
using InfiniTec;

namespace Brarebex.Text
{
  /// <summary>
  /// An exception that is thrown on failure to compile a template.
  /// </summary>
  public class TemplateCompileException : Exception
  {
    /// <summary>
    /// Creates a new template compile exception.
    /// </summary>
    /// <param name="errors">The errors returned by the compiler.</param>
    /// <param name="sourceCode">The generated source source of the binary.</param>
    /// <param name="templateName">The name of the original template.</param>
    public TemplateCompileException(CompilerErrorCollection errors, string sourceCode, string templateName) :
      base(CreateMessage(errors, templateName))
    {
      Errors = errors;
      SourceCode = sourceCode;
    }

    /// <summary>
    /// Builds a message with one line per compiler diagnostic, for example "- Error(12,5) CS1002: ;
    /// expected".
    /// </summary>
    private static string CreateMessage(CompilerErrorCollection errors, string templateName)
    {
      var sb = new StringBuilder();

      sb.AppendLineFormat("Failed to compile the template {0}.", templateName);
      sb.AppendLine();
      sb.AppendLine("Errors:");
      foreach (CompilerError error in errors)
      {
        // Warnings are listed too, marked as such, because the collection holds both kinds.
        sb.AppendLineFormat("- {0}({1},{2}) {3}: {4}",
          error.IsWarning ? "Warning" : "Error",
          error.Line,
          error.Column,
          error.ErrorNumber,
          error.ErrorText);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Gets the compiler errors.
    /// </summary>
    /// <value>
    /// The compiler errors.
    /// </value>
    public CompilerErrorCollection Errors { get; private set; }

    /// <summary>
    /// Gets the source code.
    /// </summary>
    /// <value>
    /// The source code.
    /// </value>
    public string SourceCode { get; private set; }
  }
}
