using System.Security.Cryptography;
using System.Text;

namespace Org.Utils
{
    public class Encryption
    {
        /// <summary>
        /// Returns the SHA-1 of the UTF-8 bytes as 40 lowercase hex characters; a null password
        /// makes GetBytes throw.
        /// </summary>
        public static string Encode(string password)
        {
            //// This is one implementation of the abstract class SHA1.
            StringBuilder Sb = new StringBuilder();

            using (SHA1 sha1 = SHA1.Create())
            {
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] bytes = encoding.GetBytes(password);
                byte[] result = sha1.ComputeHash(bytes);

                foreach (byte b in result)
                {
                    // "x2" Formats the data as Hexadecimal vs. "d2"=decimal
                    Sb.Append(b.ToString("x2"));
                }
            }
            return Sb.ToString();
        }
    }

}
