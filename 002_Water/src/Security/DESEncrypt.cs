/*
 * Encrypts and decrypts files and strings with DES, using one fixed key and IV held as class
 * constants, so data produced here can be read back only by the matching method of this class. The
 * file methods read the whole input into memory before writing output, which lets the single-path
 * overloads overwrite a file in place. The string methods turn Encoding.Default text into Base64
 * ciphertext and back, and the instance Encrypt method exposes EncryptString through IEncrypt.
 */
namespace Water.Security
{
    using System;
    using System.IO;
    using System.Text;
    using System.Security.Cryptography;
    /// <summary>
    /// C# DES加密解密算法
    /// </summary>
    public class DESEncrypt : IEncrypt
    {
        /// <summary>
        /// Every method takes the first 8 characters of iv and key as ASCII bytes, since DES needs
        /// an 8-byte key and an 8-byte IV. A constant shorter than 8 characters makes Substring
        /// throw, and changing either constant leaves earlier ciphertext unreadable.
        /// </summary>
        private const string iv = "IV-XXXXX";
        private const string key = "KEY-XXXX";

        /// <summary>  
        /// 加密算法   
        /// </summary>   
        /// <param name="filePath">要加密的原文件路径</param>  
        /// <param name="outPath">加密后的生成路径</param>   
        public static void EncryptFile(string filePath, string outPath)
        {
            // A missing source raises FileNotFoundException before any output file is created or
            // truncated.
            bool exists = File.Exists(filePath);
            if (exists)
            {
                DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
                byte[] rgbIV = Encoding.ASCII.GetBytes(iv.Substring(0, 8));
                byte[] rgbKey = Encoding.ASCII.GetBytes(key.Substring(0, 8));
                FileStream fileIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // The whole file is read and the input stream closed before the output is opened
                // with FileMode.Create, so filePath and outPath may name the same file; reversing
                // this order would truncate the source before it was read.
                byte[] inputByteArray = new byte[fileIn.Length];
                fileIn.Read(inputByteArray, 0, inputByteArray.Length);
                fileIn.Close();
                FileStream fileOut = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                ICryptoTransform ct = descsp.CreateEncryptor(rgbKey, rgbIV);
                CryptoStream encodedFile = new CryptoStream(fileOut, ct, CryptoStreamMode.Write);
                try
                {

                    encodedFile.Write(inputByteArray, 0, inputByteArray.Length);
                    // FlushFinalBlock writes the last padded block. DES pads to 8-byte blocks, so
                    // a 13-byte file becomes 16 bytes and a 16-byte file becomes 24.
                    encodedFile.FlushFinalBlock();
                }
                catch (Exception ex)
                {
                    // Any failure while writing is rethrown as ApplicationException carrying only
                    // the original message.
                    throw new ApplicationException(ex.Message);
                }
                finally
                {
                    try
                    {
                        fileOut.Close();
                        encodedFile.Close();
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            else
            {
                throw new FileNotFoundException("没有找到指定的文件");
            }
        }

        public static void EncryptFile(string filePath)
        {
            // Overwrites the source with its own ciphertext, relying on EncryptFile reading it
            // fully before opening the output.
            EncryptFile(filePath, filePath);
        }

        /// <summary>  
        /// 解密算法   
        /// </summary>   
        /// <param name="filePath">要解密的原文件路径</param>   
        /// <param name="outPath">解密后的文件存放路径</param>   
        public static void DecryptFile(string filePath, string outPath)
        {
            bool exists = File.Exists(filePath);
            if (exists)
            {
                DESCryptoServiceProvider crytp = new DESCryptoServiceProvider();
                byte[] rgbIV = Encoding.ASCII.GetBytes(iv.Substring(0, 8));
                byte[] rgbKey = Encoding.ASCII.GetBytes(key.Substring(0, 8));
                FileInfo fi = new FileInfo(filePath);
                // The buffer is sized to the ciphertext length, which is never smaller than the
                // plaintext because padding only adds bytes; length records how many decrypted
                // bytes the read produced.
                byte[] bytebuffer = new byte[fi.Length];
                int length = 0;
                FileStream fileIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                try
                {
                    ICryptoTransform ict = crytp.CreateDecryptor(rgbKey, rgbIV);
                    CryptoStream encryptFile = new CryptoStream(fileIn, ict, CryptoStreamMode.Read);
                    length = encryptFile.Read(bytebuffer, 0, bytebuffer.Length);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message);
                }
                finally
                {
                    try
                    {
                        fileIn.Close();
                    }
                    catch { }
                }
                // The output is opened only after the input is closed, so outPath may equal
                // filePath. Only the first length bytes are written, which drops the unused tail
                // of the buffer.
                FileStream fileOut = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                fileOut.Write(bytebuffer, 0, length);
                fileOut.Close();
            }
            else
            {
                throw new FileNotFoundException("指定的解密文件没有找到");
            }
        }

        public static void DecryptFile(string filePath)
        {
            // Replaces an encrypted file with its plaintext in place.
            DecryptFile(filePath, filePath);
        }

        /// <summary>  
        /// 加密字符串   
        /// </summary>   
        /// <param name="encryptString">要加密的明文</param>   
        /// <returns>Base64格式的密文</returns>   
        public static string EncryptString(string encryptString)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            // Encoding.Default follows the machine's code page, so DecryptString must run with the
            // same default encoding to recover the text.
            byte[] bytIn = System.Text.Encoding.Default.GetBytes(encryptString);            
            descsp.Key = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            descsp.IV = Encoding.ASCII.GetBytes(iv.Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream encStream = new CryptoStream(ms, descsp.CreateEncryptor(), CryptoStreamMode.Write);
            encStream.Write(bytIn, 0, bytIn.Length);
            encStream.FlushFinalBlock();

            // Example: a 5-byte string pads to one 8-byte block, giving 12 Base64 characters. An
            // empty string still yields one full padding block.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>  
        /// 解密算法   
        /// </summary>   
        /// <param name="decryptString">Base64格式的密文</param>   
        /// <returns>字符串</returns>   
        public static string DecryptString(string decryptString)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            // Input must be Base64 produced by EncryptString. Invalid Base64 throws
            // FormatException, and a wrong key or damaged data typically makes FlushFinalBlock
            // throw CryptographicException.
            byte[] bytIn = System.Convert.FromBase64String(decryptString);
            descsp.Key = Encoding.ASCII.GetBytes(key.Substring(0, 8));
            descsp.IV = Encoding.ASCII.GetBytes(iv.Substring(0, 8));
            MemoryStream ms = new MemoryStream();
            CryptoStream encStream = new CryptoStream(ms, descsp.CreateDecryptor(), CryptoStreamMode.Write);
            encStream.Write(bytIn, 0, bytIn.Length);
            encStream.FlushFinalBlock();
            // The bytes are decoded back through Encoding.Default, mirroring EncryptString.
            return Encoding.Default.GetString(ms.ToArray());
        }

        #region IEncrypt 成员

        public string Encrypt(string str)
        {
            // Instance entry point for IEncrypt callers; it delegates to the static EncryptString,
            // so its output can be reversed with DecryptString.
            return EncryptString(str);
        }

        #endregion

        private static Encoding EncodingMode = new UnicodeEncoding();
    }

}
