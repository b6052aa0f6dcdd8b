namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// This class contains constants that define the encryption configuration of EvdaDor.
    /// </summary>
    public static class EncryptionConfiguration
    {
        /// <summary>
        /// Defines the size of a key to use in AES cryption.
        /// This is the length of secret that is stored in the service encryption key VSCs.
        /// </summary>
        /// <remarks>
        /// Value must be synchronized with InfiniTec.Data.EncryptionKeyPolicy.AuthenticatedEncryptionKeySizeInBytes.
        /// </remarks>
        public const int KeySize = 32;

        /// <summary>
        /// Defines the number of iterations used when generating HMACs from secrets.
        /// </summary>
        public const int Rfc2898IterationCount = 1024;

        /// <summary>
        /// Defines the length of an initialization vector in AES cryption mode.
        /// </summary>
        public const int InitializationVectorSize = 16;
    }
}
