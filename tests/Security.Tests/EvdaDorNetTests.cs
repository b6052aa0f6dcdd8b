/*
 * Tests network helpers. It covers finding registrable domains with a public suffix list loaded
 * from in-memory rule text, formatting and range checks of enhanced status codes, and parsing and
 * comparing original-recipient addresses and the recipient that carries one.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Net;
using Brarebex.EvdaDor.Net.Smtp;
using Brarebex.Net;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorNetTests
    {
        [Fact]
        public async Task PublicSuffixListFindsTheRegistrableDomain()
        {
            var rules = "com\nuk\nco.uk\na.b.uk\n*.ck\n!www.ck\n// ===END ICANN DOMAINS===\nblogspot.com\n";
            var list = await PublicSuffixList.LoadAsync(new MemoryStream(Encoding.UTF8.GetBytes(rules)), CancellationToken.None);

            Assert.Equal("example.co.uk", list.GetOrganizationalDomainOrNull("www.example.co.uk"));
            // A name that is itself a suffix has no registrable domain.
            Assert.Null(list.GetOrganizationalDomainOrNull("co.uk"));
            // blogspot.com after the marker still counts as a suffix, so foo.blogspot.com is
            // registrable.
            Assert.Equal("foo.blogspot.com", list.GetOrganizationalDomainOrNull("foo.blogspot.com"));
            Assert.Equal("www.ck", list.GetOrganizationalDomainOrNull("www.ck"));
            // *.ck makes b.ck a suffix, so the registrable domain is a.b.ck.
            Assert.Equal("a.b.ck", list.GetOrganizationalDomainOrNull("x.a.b.ck"));
            // The a.b.uk rule does not match x.b.uk, so the uk rule applies and gives b.uk.
            Assert.Equal("b.uk", list.GetOrganizationalDomainOrNull("x.b.uk"));
        }

        [Fact]
        public void EnhancedStatusCodesFollowRfc3463()
        {
            // Permanent failure, mailbox subject and mailbox-full detail print as "5.2.2"; an
            // undefined detail on a transient error prints "4.0.0".
            Assert.Equal("5.2.2", new EnhancedStatusCode(StatusCodeSeverity.PermanentError, EnhancedStatusCode.MailboxStatus.MailboxFull).ToString());
            Assert.Equal("4.0.0", new EnhancedStatusCode(StatusCodeSeverity.TransientError, EnhancedStatusCode.Undefined).ToString());
            // A severity outside the enum is rejected.
            Assert.Throws<InvalidEnumArgumentException>(() => new EnhancedStatusCode((StatusCodeSeverity)3, SubjectStatusCode.Mailbox, 2));
        }

        [Fact]
        public void OriginalRecipientAddressRoundTrips()
        {
            Assert.True(OriginalRecipientAddress.TryParse("rfc822;bob@example.com", out var address));
            Assert.Equal("rfc822;bob@example.com", address.ToString());
            // An rfc822 address equals an EmailAddress whose local part differs only in case.
            Assert.True(address.Equals(EmailAddress.Parse("BOB@example.com")));

            Assert.True(OriginalRecipientAddress.TryParse("x400;bob", out var other));
            // An x400 address never equals an email address.
            Assert.False(other.Equals(EmailAddress.Parse("bob@example.com")));
            Assert.False(OriginalRecipientAddress.TryParse("not an address", out _));

            var recipient = new Recipient(EmailAddress.Parse("alice@example.com"), address);
            // A recipient built with an original address defaults to asking for failure notices
            // only.
            Assert.Equal(DeliveryStatusMessageRequestOptions.Failure, recipient.DeliveryStatusMessageRequestOptions);
            // Rewriting the recipient keeps the original address.
            Assert.Equal(address, recipient.Rewrite(EmailAddress.Parse("carol@example.com")).OriginalAddress);
        }
    }
}
