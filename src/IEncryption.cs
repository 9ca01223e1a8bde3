/*
 * Password-keyed string encryption contract; decryption signals success by returning a bool.
 */
using System.Security.Cryptography;

public interface IEncryption {
	string Encrypt (string plainText, string password);
	bool TryDecrypt (string cipherText, string password, out string plainText);
}
