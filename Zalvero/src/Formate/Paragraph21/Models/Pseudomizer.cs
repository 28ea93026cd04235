using System;
using System.Security.Cryptography;
using System.Text;

namespace Zalvero.Formate.Paragraph21.Models
{
    /// <summary>
    /// Bildet einen Feldwert auf sein Pseudonym ab. Derselbe Wert ergibt immer dasselbe Pseudonym.
    /// </summary>
    public abstract class PseudomizerBase
    {
        public abstract string Encode(string value);
    }

    /// <summary>
    /// Pseudonym = HMAC-SHA256 des Wertes mit dem Kennwort als Schlüssel, als Hex in Großbuchstaben.
    /// Ein leerer Wert bleibt leer.
    /// </summary>
    public sealed class Pseudomizer : PseudomizerBase
    {
        private readonly HMACSHA256 _hmac;

        public Pseudomizer(string kennwort)
        {
            _hmac = new HMACSHA256(Encoding.UTF8.GetBytes(kennwort));
        }

        public override string Encode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return BitConverter.ToString(_hmac.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", string.Empty);
        }
    }
}
