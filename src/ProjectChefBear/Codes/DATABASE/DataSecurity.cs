using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 傳給SQL API 的資料加密
/// AES-256-CBC: key = SHA-256(UTF-8 of SharedKey), a random 16-byte IV written before the cipher text,
/// PKCS7 padding, the whole as Base64. The server's /Common/GetDecryptData reverses it.
/// </summary>
public static class DataSecurity
{
	private const string SharedKey = "ChefBear";

	public static string EncryptString(string plainText)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(SharedKey));
			aes.GenerateIV();
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), aes.IV, PaddingMode.PKCS7);
			byte[] data = new byte[aes.IV.Length + cipher.Length];
			Buffer.BlockCopy(aes.IV, 0, data, 0, aes.IV.Length);
			Buffer.BlockCopy(cipher, 0, data, aes.IV.Length, cipher.Length);
			return Convert.ToBase64String(data);
		}
	}
}
