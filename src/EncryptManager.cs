/*
 * Encrypts and decrypts strings with 256-bit Rijndael in CBC mode and returns Base64 text. Both
 * static entry points derive the key and IV from the device's unique identifier, salted with the
 * singleton's _Password. The instance must therefore exist with its password set before either
 * call. Text encrypted on one device decrypts only where the same identifier and password are
 * used.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class EncryptManager : SingletonBase<EncryptManager>
{
	/// <summary>
	/// Salt for key derivation, read as UTF-8 bytes and shared by every Encrypt and Decrypt call.
	/// </summary>
	public string _Password;

	public static string Encrypt(string aStrEncrypt)
	{
		byte[] key, iv;
		GenerateKeyFromPassword(SystemInfo.deviceUniqueIdentifier, 256, out key, 256, out iv);
		return EncryptRJ256(key, iv, aStrEncrypt);
	}

	public static string Decrypt(string aStrDecrypt)
	{
		byte[] key, iv;
		GenerateKeyFromPassword(SystemInfo.deviceUniqueIdentifier, 256, out key, 256, out iv);
		return  DecryptRJ256(key, iv, aStrDecrypt);
	}

	static void GenerateKeyFromPassword (string aPassword, int aKeySize, out byte[] aKey, int aBlockSize, out byte[] aIv)
	{
		byte[] salt = null;
		if(string.IsNullOrEmpty(SingletonBase<EncryptManager>.instance._Password))
		{
			Debug.LogError("please set Password");
		}
		else
		{
			salt = Encoding.UTF8.GetBytes(SingletonBase<EncryptManager>.instance._Password);
		}
		Rfc2898DeriveBytes PassGen = new Rfc2898DeriveBytes(aPassword, salt);
		PassGen.IterationCount = 1000;//让算法重复N次运行（设置的越大结果越难预测）
		// The sizes are in bits, so 256 / 8 gives 32 bytes each, and the two GetBytes calls take
		// consecutive output, so the IV is the 32 bytes that follow the key.
		aKey = PassGen.GetBytes(aKeySize / 8);
		aIv = PassGen.GetBytes(aBlockSize / 8);
	}

	static string EncryptRJ256 (byte[] ar_byteKeyArr,byte[] ar_byteIvArr, string ar_strEncrypt)
	{
		string strSource = ar_strEncrypt;		//需要加密的字符串
		
		RijndaelManaged aes256 = new RijndaelManaged();

		aes256.Padding = PaddingMode.PKCS7;	//填充模式，PKCS7
		aes256.Mode = CipherMode.CBC;			//运算模式，密码块链接模式CBC
		aes256.KeySize = 256;					//加密算法密钥的大小，256位
		// The block size must match the 32-byte IV produced by GenerateKeyFromPassword.
		aes256.BlockSize = 256;					//块大小，也是256位
		byte[] encrypted;
		ICryptoTransform transform = aes256.CreateEncryptor (ar_byteKeyArr, ar_byteIvArr);		//创建Rijndael加密对象
		MemoryStream memory = new MemoryStream();
		CryptoStream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write);

		byte[] plaintBytes = Encoding.UTF8.GetBytes (strSource);		//转换为字符数组
		stream.Write(plaintBytes, 0, plaintBytes.Length);//向内存写入详细
		stream.FlushFinalBlock();//写入最终状态的块。

		encrypted = (byte[])memory.ToArray();
		
		return System.Convert.ToBase64String(encrypted);		//将二进制转换成字符串形式
	}

	static string DecryptRJ256 (byte[] ar_byteKeyArr,byte[] ar_byteIvArr, string ar_strDecrypt)
	{
		string strSource = ar_strDecrypt;		//需要解密的字符串
		
		RijndaelManaged aes256 = new RijndaelManaged();

		aes256.Padding = PaddingMode.PKCS7;	//填充模式，PKCS7
		aes256.Mode = CipherMode.CBC;			//运算模式，密码块链接模式CBC
		aes256.KeySize = 256;					//解密算法密钥的大小，256位
		aes256.BlockSize = 256;					//块大小，也是256位
		
		ICryptoTransform transform = aes256.CreateDecryptor (ar_byteKeyArr, ar_byteIvArr);		//创建Rijndael解密对象
		
		byte[] encrypted = System.Convert.FromBase64String (strSource);		//将字符串转换成二进制数组
		
		// PKCS7 plaintext is never longer than its ciphertext, so this buffer always fits, and
		// total records how many bytes are real.
		byte[] fromEncrypt = new byte[encrypted.Length];			//创建一个储存解密内容的字符数组
		MemoryStream memory = new MemoryStream(encrypted);
		CryptoStream stream = new CryptoStream(memory, transform, CryptoStreamMode.Read);
		
		int total = 0;
		int read;
		// Read may return fewer bytes than requested, so the loop advances the offset until Read
		// returns zero.
		while ((read = stream.Read(fromEncrypt, total, fromEncrypt.Length - total)) > 0)			//从流中读取解密后的字节
		{
			total += read;
		}

		return Encoding.UTF8.GetString(fromEncrypt, 0, total);				//返回解密后的字符串
	}
}
