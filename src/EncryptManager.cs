using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES-GCM with a 256-bit key hashed from the password (SHA-256). The text is Base64 of a random
/// 12-byte nonce, the 16-byte tag and the cipher text; the tag makes a wrong password or damaged
/// text fail to decrypt.
/// </summary>
public class EncryptManager : MonoBehaviour, IEncryption {

	const int nonceSize = 12;
	const int tagSize = 16;

	public string Encrypt (string plainText, string password) {
		byte[] plain = Encoding.UTF8.GetBytes (plainText);
		byte[] data = new byte[nonceSize + tagSize + plain.Length];
		RandomNumberGenerator.Fill (data.AsSpan (0, nonceSize));
		using (AesGcm aes = new AesGcm (SHA256.HashData (Encoding.UTF8.GetBytes (password)), tagSize)) {
			aes.Encrypt (data.AsSpan (0, nonceSize), plain, data.AsSpan (nonceSize + tagSize), data.AsSpan (nonceSize, tagSize));
		}
		return Convert.ToBase64String (data);
	}

	public bool TryDecrypt (string cipherText, string password, out string plainText) {
		plainText = string.Empty;
		try {
			byte[] data = Convert.FromBase64String (cipherText);
			byte[] plain = new byte[data.Length - nonceSize - tagSize];
			using (AesGcm aes = new AesGcm (SHA256.HashData (Encoding.UTF8.GetBytes (password)), tagSize)) {
				aes.Decrypt (data.AsSpan (0, nonceSize), data.AsSpan (nonceSize + tagSize), data.AsSpan (nonceSize, tagSize), plain);
			}
			plainText = Encoding.UTF8.GetString (plain);
			return true;
		} catch (Exception) {
			return false;
		}
	}
}
