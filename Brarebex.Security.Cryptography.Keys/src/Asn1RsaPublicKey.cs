/*
 * Holds an RSA public key as an ASN.1 sequence of two integers, modulus then exponent. It is built
 * by reading from a binary reader or from an RSA object's exported public parameters, then frozen.
 * Values are read back lazily without a leading zero byte and imported by ToRsa.
 */
using System.IO;
using System.Numerics;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys.Abstract;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
 [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int) Asn1Type.Sequence)]
 public sealed class Asn1RsaPublicKey : Asn1PublicKey
 {
  private readonly Lazy<byte[]> _Modulus;
  private readonly Lazy<byte[]> _Exponent;

  public Asn1RsaPublicKey(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Default) : base(reader, mode)
  {
   _Modulus = RegisterBigInteger(i => RemoveLeadingZero(i.GetRawValue()));
   _Exponent = RegisterBigInteger(i => RemoveLeadingZero(i.GetRawValue()));
   Freeze();
  }

  public Asn1RsaPublicKey(RSA rsa)
  {
   var parameters = rsa.ExportParameters(false);
   // The exported arrays are passed straight in, so AddLeadingZeroIfRequired reverses them in
   // place.
   _Modulus = Register(AddLeadingZeroIfRequired(parameters.Modulus), i => RemoveLeadingZero(i.GetRawValue()));
   _Exponent = Register(AddLeadingZeroIfRequired(parameters.Exponent), i => RemoveLeadingZero(i.GetRawValue()));
   Freeze();
  }

  public RSA ToRsa()
  {
   var rsa = RSA.Create();
   try
   {
    rsa.ImportParameters(new RSAParameters { Modulus = GetModulus(), Exponent = GetExponent() });
    return rsa;
   }
   catch
   {
    // A failed import disposes the new RSA object before rethrowing, so the caller owns it only on
    // success.
    rsa.Dispose();
    throw;
   }
  }

  /// <summary>
  /// A null key converts to null.
  /// </summary>
  public static implicit operator RSA(Asn1RsaPublicKey key) => key?.ToRsa();

  public byte[] GetModulus() => _Modulus.Value;
  
  public byte[] GetExponent() => _Exponent.Value;

  private static BigInteger AddLeadingZeroIfRequired(byte[] bytes)
  {
   // Reverses to the little-endian order BigInteger reads. If the top byte's high bit is set, a
   // zero is appended so the value stays positive: 0x80 gives 128, not -128.
   Array.Reverse(bytes);
   if (bytes.Length != 0 && (bytes[bytes.Length - 1] & 0x80) == 0x80)
   {
    var update = new byte[bytes.Length + 1];
    bytes.CopyTo(update, 0);
    return new BigInteger(update);
   }
   return new BigInteger(bytes);
  }

  private static byte[] RemoveLeadingZero(byte[] bytes)
  {
   // Drops at most one leading zero. An empty array, or one not starting with zero, is returned
   // unchanged.
   if (bytes.Length == 0 || bytes[0] != 0)
    return bytes;
   var update = new byte[bytes.Length - 1];
   Array.Copy(bytes,1, update, 0, update.Length);
   return update;
  }
 }
}
