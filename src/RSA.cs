/*
 * Extracts the RSA modulus and exponent from a base64 DER public key by parsing it twice with
 * Mono.Security.ASN1, which is reached through reflection.
 */
using System;
using System.Security;
using System.Reflection;

internal class RSA
{
	public RSA ()
	{
	}
	
	public static void SimpleParseASN1 (string publicKey, ref byte[] modulus, ref byte[] exponent)
	{		
		byte[] pubKey = Convert.FromBase64String (publicKey);
		Type asn1Type = Type.GetType ("Mono.Security.ASN1");
		ConstructorInfo cInfo = asn1Type.GetConstructor (new Type[] {typeof(byte[])});
				
		PropertyInfo asn1ValueInfo = asn1Type.GetProperty ("Value");
		PropertyInfo itemInfo = asn1Type.GetProperty ("Item");
		
		Object rootPublicKeyASN1 = cInfo.Invoke (new Object[] {pubKey});
		// Item 1 of the outer SubjectPublicKeyInfo sequence is the BIT STRING that holds the key.
		Object publicKeyASN1 = itemInfo.GetValue (rootPublicKeyASN1, new Object[] {1});
		byte[] publicKeyBits = (byte[])asn1ValueInfo.GetValue (publicKeyASN1, null);
				
		
		// The first BIT STRING byte counts unused bits, so it is dropped before the rest is
		// reparsed as the modulus-exponent sequence.
		byte[] rsaPublicKey = new byte[publicKeyBits.Length - 1];
		System.Array.Copy (publicKeyBits, 1, rsaPublicKey, 0, publicKeyBits.Length - 1);
		rootPublicKeyASN1 = cInfo.Invoke (new Object[] {rsaPublicKey});
		
		Object modulusASN1 = itemInfo.GetValue (rootPublicKeyASN1, new Object[] {0});
		Object exponentASN1 = itemInfo.GetValue (rootPublicKeyASN1, new Object[] {1});
		
		modulus = (byte[])asn1ValueInfo.GetValue (modulusASN1, null);
		exponent = (byte[])asn1ValueInfo.GetValue (exponentASN1, null);
		
	}	
}
