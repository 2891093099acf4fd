using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class PEncryptDecrypt
{
    // 암호화 키(KEY, IV)
    private static string KEY = "REPLACE_WITH_32_BYTE_KEY_STRING!";
    private static string IV = "REPLACE_WITH_32_BYTE_IV_STRING!!";

    public static string Encrypt(string clearText)
    {
        return EncryptRJ256(KEY, IV, clearText);
    }

    public static string Decrypt(string encryptText)
    {
        return DecryptRJ256(KEY, IV, encryptText);
    }


    public static string EncryptRJ256(string pkey, string piv, string clearText)
    {
        // RijndaelManaged
        RijndaelManaged rjdnull = new RijndaelManaged();

        rjdnull.Padding = PaddingMode.Zeros;
        rjdnull.Mode = CipherMode.CBC;
        rjdnull.KeySize = 256;
        rjdnull.BlockSize = 256;

        //16바이트 이상이어야 함
        byte[] keyArray = Encoding.UTF8.GetBytes(pkey);
        byte[] ivArray = Encoding.UTF8.GetBytes(piv);

        //키, 초기화 벡터 할당
        ICryptoTransform cryptor = rjdnull.CreateEncryptor(keyArray, ivArray);

        MemoryStream msEncrypt = new MemoryStream();

        CryptoStream csEncrypt = new CryptoStream(msEncrypt, cryptor, CryptoStreamMode.Write);

        byte[] plainByte = Encoding.UTF8.GetBytes(clearText);
        csEncrypt.Write(plainByte, 0, plainByte.Length);
        csEncrypt.FlushFinalBlock();

        byte[] encryptBytes = msEncrypt.ToArray();

        return Convert.ToBase64String(encryptBytes);
    }




    /// <summary>
	/// RijndaelManaged 복호화
	/// 256비트 방식으로 복호화
	/// </summary>
	/// <param name="pkey">평문 KEY</param>
	/// <param name="encryptedText">암호문</param>
	/// <returns>평문</returns>
	/// 

    public static string DecryptRJ256(string pkey, string piv, string encryptedText)
    {
        // RijndaelManaged
        RijndaelManaged rjdnull = new RijndaelManaged();
        rjdnull.Padding = PaddingMode.Zeros;
        rjdnull.Mode = CipherMode.CBC;
        rjdnull.KeySize = 256;
        rjdnull.BlockSize = 256;

        //문자열길이가 16바이트 이상이어야 함
        byte[] keyArray = Encoding.UTF8.GetBytes(pkey);
        byte[] ivArray = Encoding.UTF8.GetBytes(piv);

        //초기화 벡터, 암호화 키 할당
        ICryptoTransform cryptor = rjdnull.CreateDecryptor(keyArray, ivArray);

        byte[] plainbyte = Convert.FromBase64String(encryptedText);
        byte[] orgintext = new byte[plainbyte.Length];

        MemoryStream msDecrypt = new MemoryStream(plainbyte);

        CryptoStream csDecrypt = new CryptoStream(msDecrypt, cryptor, CryptoStreamMode.Read);

        csDecrypt.Read(orgintext, 0, orgintext.Length);
        // Zeros padding is not removed by the decryptor, so the zero bytes after the text go here.
        return Encoding.UTF8.GetString(orgintext).TrimEnd('\0');

    }

}
