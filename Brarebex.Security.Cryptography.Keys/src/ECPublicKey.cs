/*
 * Converts an elliptic-curve public point between ECParameters and the uncompressed byte form: a
 * 0x04 marker, then X, then Y, with X and Y the same length.
 */
using System;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys {

	public static class ECPublicKey {

		private const byte UncompressedECPoint = 0x04;

		public static ECParameters Deserialize(byte[] buffer, OidSlim curveId) {
			if(buffer[0] != UncompressedECPoint) {
				throw new InvalidOperationException("Compressed key is not supported.");
			}
			// After the marker, X and Y take equal halves, so the total must be odd; for example,
			// 65 bytes gives 65 / 2 = 32 bytes each, copied from offsets 1 and 33.
			if((buffer.Length & 0x01) != 0x01) {
				throw new InvalidOperationException("Invalid length.");
			}

			var x = new byte[(buffer.Length / 2)];
			var y = new byte[(buffer.Length / 2)];
			Array.Copy(buffer, 1, x, 0, x.Length);
			Array.Copy(buffer, 1 + x.Length, y, 0, y.Length);

			var parameters = new ECParameters() {
				Curve = ECCurve.CreateFromValue(curveId.ToString()),
				Q = new ECPoint() {
					X = x,
					Y = y
				}
			};
			// Throws if the point does not fit the curve named by the OID.
			parameters.Validate();

			return parameters;
		}

		public static byte[] Serialize(ECParameters parameters) {
			var buffer = new byte[1 + parameters.Q.X.Length + parameters.Q.Y.Length];
			buffer[0] = UncompressedECPoint;
			Array.Copy(parameters.Q.X, 0, buffer, 1, parameters.Q.X.Length);
			Array.Copy(parameters.Q.Y, 0, buffer, 1 + parameters.Q.X.Length, parameters.Q.Y.Length);
			return buffer;
		}
	}
}
