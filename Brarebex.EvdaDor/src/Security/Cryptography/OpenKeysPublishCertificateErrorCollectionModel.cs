using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Collection of OpenKeys publish certificate error models.
    /// </summary>
    public class OpenKeysPublishCertificateErrorCollectionModel
        : ReadOnlyCollection<OpenKeysPublishCertificateErrorModel>
    {
        /// <summary>
        /// Initialises a new instance of the OpenKeysPublishCertificateErrorCollectionModel class.
        /// </summary>
        /// <param name="list">The collection of <see cref="OpenKeysPublishCertificateErrorModel"/>.</param>
        public OpenKeysPublishCertificateErrorCollectionModel(IList<OpenKeysPublishCertificateErrorModel> list)
            : base(list)
        {
        }
    }
}
