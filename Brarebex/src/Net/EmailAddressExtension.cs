namespace Brarebex.Net
{
   /// <summary>
   /// Provides extension methods for <see cref="EmailAddress"/>.
   /// </summary>
   public static class EmailAddressExtension
   {
      /// <summary>
      /// True when the address is neither null nor <see cref="EmailAddress.Empty"/>.
      /// </summary>
      public static bool IsNotNullOrEmpty(this EmailAddress address)
      {
         return address != null && address != EmailAddress.Empty;
      }
   }
}
