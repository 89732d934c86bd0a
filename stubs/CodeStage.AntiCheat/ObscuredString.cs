// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredString: a class (null like a string) keeping the characters
// xor-encrypted with a per-instance key; implicit string conversions both ways, == and != compare by value.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        private readonly int cryptoKey;
        private readonly char[] hiddenChars;

        private ObscuredString(string value)
        {
            // As in ObscuredLong, the key comes from a hashed counter and is the same on each run,
            // unlike the real toolkit, which uses random keys.
            cryptoKey = ObscuredKey.Next();
            hiddenChars = Crypt(value.ToCharArray(), cryptoKey);
        }

        private static char[] Crypt(char[] chars, int key)
        {
            char[] result = new char[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                result[i] = (char)(chars[i] ^ (char)(key >> (i % 2 * 16)));
            }
            return result;
        }

        private string Decrypted => new string(Crypt(hiddenChars, cryptoKey));

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?.Decrypted;

        public static bool operator ==(ObscuredString a, ObscuredString b) => string.Equals((string)a, (string)b);
        public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);

        public bool Equals(ObscuredString other) => other is not null && Decrypted == other.Decrypted;
        public override bool Equals(object obj) => obj is ObscuredString other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted;
    }
}
