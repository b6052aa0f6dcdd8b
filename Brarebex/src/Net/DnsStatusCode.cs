namespace Brarebex.Net
{
   /// <summary>
   /// The response code (RCODE) of a DNS answer (RFC 1035).
   /// </summary>
   public enum DnsStatusCode
   {
      NoError = 0,
      FormatError = 1,
      ServerFailure = 2,
      NameError = 3,
      NotImplemented = 4,
      Refused = 5
   }
}
