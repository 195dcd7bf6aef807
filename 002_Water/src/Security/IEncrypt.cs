/*
 * Lists three algorithm names and declares an interface mapping one string to another.
 */
namespace Water.Security
{
    using System.Runtime.CompilerServices;

    public enum EncryptMethods
    {
        MD5,
        SHA1,
        DES
    }

    public interface IEncrypt
    {
        string Encrypt(string str);
    }
}
