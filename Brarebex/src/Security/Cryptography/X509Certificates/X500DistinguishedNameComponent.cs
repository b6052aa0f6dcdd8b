using System;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.X509Certificates
{
   /// <summary>
   /// Represents a component of a x.500 distinguished name.
   /// </summary>
   [Serializable]
   public class X500DistinguishedNameComponent
   {
      /// <summary>
      /// Gets the qualifier of the x.500 distinguished name (e.g. CN or OU).
      /// </summary>
      public string Qualifier { get; private set; }
      /// <summary>
      /// Gets the value of the x.500 distinguished name.
      /// </summary>
      public string Value { get; private set; }

      /// <summary>
      /// Initializes a new instance of the <see cref="X500DistinguishedNameComponent"/> class.
      /// </summary>
      /// <param name="qualifier">The qualifier (CN, OU, D).</param>
      /// <param name="value">The value.</param>
      public X500DistinguishedNameComponent(string qualifier, string value)
      {
         // Values are stored as given: quotes have already been stripped by the parser, but
         // escapes are kept.
         Qualifier = qualifier;
         Value = value;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="X500DistinguishedNameComponent" /> class.
      /// </summary>
      public X500DistinguishedNameComponent() { }
   }
}
