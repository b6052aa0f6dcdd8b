using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Brarebex.EvdaDor.Licensing
{
    /// <summary>
    /// An installed licence (license.xml) as far as the setup reads it: the day its service contract ends,
    /// held in the ServiceContractExpiresOn element.
    /// </summary>
    public class Licence
    {
        public DateTime ServiceContractExpiresOn { get; }

        /// <summary>
        /// A licence without a readable service contract end is refused.
        /// </summary>
        public Licence(string licenceContent)
        {
            var element = XDocument.Parse(licenceContent).Descendants().FirstOrDefault(e => e.Name.LocalName == nameof(ServiceContractExpiresOn))
                          ?? throw new InvalidDataException("The licence names no end of its service contract.");

            ServiceContractExpiresOn = XmlConvert.ToDateTime(element.Value, XmlDateTimeSerializationMode.Unspecified);
        }
    }
}
