namespace Brarebex.Net
{
   // The least of issue 5's Brarebex.Net that ServiceModel needs (WebServiceInvocationFault.DnsErrorcode):
   // the response codes of a DNS server's answer (RFC 1035, 4.1.1).
   public enum DnsStatusCode
   {
      NoError = 0,
      FormatError = 1,
      ServerFailure = 2,
      NameError = 3,
      NotImplemented = 4,
      Refused = 5,
   }
}
