/*
 * Declares one e-mail scan and two file scans, one reading a stream and one a path. The e-mail
 * scan also takes the source address, envelope sender and whether the connection was
 * authenticated.
 */
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Scans e-mails and files on a Bitdefender scan server.
/// </summary>
public interface IBitdefenderClient
{
    Task<BitdefenderScanResult> ScanEmailAsync(Stream content, IPAddress sourceIP, string mailFrom, bool connectionIsAuthenticated, BitdefenderOptions options, CancellationToken cancellationToken);

    Task<BitdefenderMalwareVerdict> ScanFileAsync(Stream content, BitdefenderOptions options, CancellationToken cancellationToken);

    Task<BitdefenderMalwareVerdict> ScanFileAsync(string path, BitdefenderOptions options, CancellationToken cancellationToken);
}
