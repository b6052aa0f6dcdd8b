/*
 * Certificate validator that hands the decision to a callback. The callback returns null to
 * accept, or a reason text that is appended to the SecurityTokenValidationException thrown to
 * reject the certificate.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.ServiceModel.Server
{
  internal class CallbackCertificateValidator : X509CertificateValidator
  {
    private readonly Func<X509Certificate2, string> _ValidationCallback;

    public CallbackCertificateValidator(Func<X509Certificate2, string> validationCallback)
    {
      _ValidationCallback = validationCallback ?? throw new ArgumentNullException(nameof(validationCallback));
    }

    public override void Validate(X509Certificate2 certificate)
    {
      // A null certificate is rejected before the callback runs, so the callback never receives
      // null.
      if (certificate == null)
      {
        throw new SecurityTokenValidationException("The certificate must not be null.");
      }

      var message = _ValidationCallback(certificate);

      if (message != null)
      {
        throw new SecurityTokenValidationException("The certificate was not accepted. " + message);
      }
    }
  }
}
