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
            
            string str;
            byte[] array = System.Convert.FromBase64String(code);
            using (System.Security.Cryptography.DESCryptoServiceProvider dESCryptoServiceProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                dESCryptoServiceProvider.IV = System.Text.Encoding.ASCII.GetBytes(cle1);
                dESCryptoServiceProvider.Key = System.Text.Encoding.ASCII.GetBytes(cle2);
                using (ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor())
                    str = System.Text.Encoding.UTF8.GetString(transform.TransformFinalBlock(array, 0, (int)array.Length));
            }

            return str;
        }

        public string Encrypte(string chaine, string cle1, string cle2)
        {
            string str;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(chaine);
            using (System.Security.Cryptography.DESCryptoServiceProvider dESCryptoServiceProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                dESCryptoServiceProvider.IV = System.Text.Encoding.ASCII.GetBytes(cle1);
                dESCryptoServiceProvider.Key = System.Text.Encoding.ASCII.GetBytes(cle2);
                using (ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor())
                    str = System.Convert.ToBase64String(transform.TransformFinalBlock(bytes, 0, (int)bytes.Length));
            }

            return str;

        }

        public string Hachage(string Text)
        {
            string str;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Text);
            try
            {
                MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
                byte[] numArray = mD5CryptoServiceProvider.ComputeHash(bytes);
                mD5CryptoServiceProvider.Clear();
                string str1 = "";
                byte[] numArray1 = numArray;
                int num = 0;
                while (num < (int)numArray1.Length)
                {
                    byte num1 = numArray1[num];
                    if (num1 < 16)
                    {
                        str1 = string.Concat(str1, "0", num1.ToString("X"));
                    }
                    else
                    {
                        str1 = string.Concat(str1, num1.ToString("X"));
                    }
                    num++;
                }
                str = str1;
            }
            catch
            {
                throw;
            }
            return str;

        }
    }
}
