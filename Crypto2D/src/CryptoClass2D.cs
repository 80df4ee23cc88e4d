/*
 * Turns text into Base64 DES ciphertext and back, and produces an uppercase hex MD5 digest of
 * text. Encrypte and Decrypte reverse each other only when given the same two strings. In both,
 * the first string becomes the IV and the second the key, each as ASCII bytes. No state is kept
 * between calls.
 */
using System.Linq;
using System.Text;
using System;
using System.Security.Cryptography;
namespace Crypto2D
{
    public class CryptoClass2D
    {
        public CryptoClass2D ()
        {
        }

        public string Decrypte(string code, string cle1, string cle2)
        {
            
            byte[] octets = System.Convert.FromBase64String(code);
            using (System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                // DES takes only an 8-byte IV and key, so cle1 and cle2 must each be 8 ASCII
                // characters or these setters throw.
                des.IV = System.Text.Encoding.ASCII.GetBytes(cle1);
                des.Key = System.Text.Encoding.ASCII.GetBytes(cle2);
                // Provider defaults (CBC mode, PKCS7 padding) are used on both sides, so both
                // directions must keep the same settings.
                using (ICryptoTransform transform = des.CreateDecryptor())
                    return System.Text.Encoding.UTF8.GetString(transform.TransformFinalBlock(octets, 0, octets.Length));
            }
        }

        public string Encrypte(string chaine, string cle1, string cle2)
        {
            // UTF-8 here pairs with the UTF-8 decode in Decrypte, so non-ASCII text round-trips.
            byte[] octets = System.Text.Encoding.UTF8.GetBytes(chaine);
            using (System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                des.IV = System.Text.Encoding.ASCII.GetBytes(cle1);
                des.Key = System.Text.Encoding.ASCII.GetBytes(cle2);
                using (ICryptoTransform transform = des.CreateEncryptor())
                    return System.Convert.ToBase64String(transform.TransformFinalBlock(octets, 0, octets.Length));
            }

        }

        public string Hachage(string Text)
        {
            byte[] octets = System.Text.Encoding.UTF8.GetBytes(Text);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] empreinte = md5.ComputeHash(octets);
            md5.Clear();
            string hexa = "";
            int i = 0;
            while (i < empreinte.Length)
            {
                byte octet = empreinte[i];
                // Bytes below 16 get a leading zero, so 10 gives "0A" rather than "A", and the
                // 16-byte digest always yields 32 characters.
                if (octet < 16)
                {
                    hexa = string.Concat(hexa, "0", octet.ToString("X"));
                }
                else
                {
                    hexa = string.Concat(hexa, octet.ToString("X"));
                }
                i++;
            }
            return hexa;

        }
    }
}
