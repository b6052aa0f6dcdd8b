/*
 * Holds an elliptic-curve key as its curve OID plus X and Y coordinates.
 */
namespace Brarebex.EvdaDor.WebServices
{
	public class JwtKeyParameters
	{
		public JwtKeyParameters(string curveOid, byte[] x, byte[] y)
		{
			CurveOid = curveOid;
			X = x;
			Y = y;
		}

		public string CurveOid { get; }

		public byte[] X { get; }

		public byte[] Y { get; }
	}
}
