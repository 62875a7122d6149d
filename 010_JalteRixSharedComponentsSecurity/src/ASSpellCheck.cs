/*
 * Encrypts strings with AES and returns Base64, and the Get methods reverse this. The key and IV
 * are derived once, in the static constructor, from this assembly's full name. Both string methods
 * first compare the calling and executing assemblies' public keys. They return null on a mismatch
 * or on any exception. The Stream overloads read all the text and delegate.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace JalteRix.SharedComponents.Security
{
    public class ASSpellCheck
    {
        static Rijndael aes;

        static byte[] getSalt(string input)
        {
            UnicodeEncoding encoding = new UnicodeEncoding();
            return encoding.GetBytes(input);
        }

        /// <summary>
        /// Runs PBKDF2 with the assembly full name as the password and its UTF-16 bytes as the
        /// salt, so the output depends only on that name, the iteration count and the byte count.
        /// </summary>
        static byte[] deriveEK(int byteCount, int iter)
        {
            string key = Assembly.GetExecutingAssembly().FullName;
            Rfc2898DeriveBytes rfc_2898 = new Rfc2898DeriveBytes(key, getSalt(key), iter);
            return rfc_2898.GetBytes(byteCount);
        }

        /// <summary>
        /// Rejects an unsigned assembly (empty public key) and any difference in key length or
        /// content.
        /// </summary>
        static bool signatureOK()
        {
            byte[] pk1 = Assembly.GetCallingAssembly().GetName().GetPublicKey();
            byte[] pk2 = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
            if (0 == pk1.Length) return false;
            if (0 == pk2.Length) return false;
            if (pk1.Length != pk2.Length) return false;
            if (Convert.ToBase64String(pk1) != Convert.ToBase64String(pk2)) return false;
            return true;
        }

        static ASSpellCheck()
        {
            aes = new RijndaelManaged();
            aes.Key = deriveEK(32, 1000);
            aes.IV = deriveEK(16, 1000);
        }

        internal static string SetSpell(string input)
        {
            Assembly asm = Assembly.GetCallingAssembly();
            if (!signatureOK()) return null;
            try
            {
                // Null is encrypted as the empty string, which padding still turns into one
                // 16-byte block, or 24 Base64 characters.
                if (null == input)
                    input = String.Empty;

                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write);

                UnicodeEncoding byteConverter = new UnicodeEncoding();
                byte[] inBytes = byteConverter.GetBytes(input);
                cs.Write(inBytes, 0, inBytes.Length);
                cs.FlushFinalBlock();
                byte[] base64 = ms.ToArray();
                cs.Close(); ms.Close();
                return Convert.ToBase64String(base64);
            }
            catch (Exception)
            { return null;  }
        }

        internal static string GetSpell(string input)
        {
            Assembly asm = Assembly.GetCallingAssembly();
            if (!signatureOK()) return null;
            try
            {
                if (String.IsNullOrWhiteSpace(input))
                    return null;

                byte[] base64 = Convert.FromBase64String(input);
                MemoryStream ms = new MemoryStream(base64);
                CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Read);
                // The buffer is sized by the Base64 character count, not the plaintext size. For
                // "ab", 24 characters decrypt to only 4 bytes, and the Replace below strips the
                // leftover zero bytes as NUL characters.
                byte[] output = new byte[input.Length];
                int byteCount = cs.Read(output, 0, output.Length);
                cs.Close(); ms.Close();
                return System.Text.Encoding.Unicode.GetString(output).Replace("\0", String.Empty);
            }
            catch (Exception)
            { return null;  }
        }

        internal static string SetSpell(Stream stream)
        {
            // Reads to the end using StreamReader's default encoding detection, then encrypts that
            // text.
            StreamReader sr = new StreamReader(stream);
            string data = sr.ReadToEnd();
            return ASSpellCheck.SetSpell(data);
        }

        internal static string GetSpell(Stream stream)
        {
            StreamReader sr = new StreamReader(stream);
            string data = sr.ReadToEnd();
            return ASSpellCheck.GetSpell(data);
        }
    }
}
