// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredInt: an int kept xor-encrypted with a per-instance key,
// converting implicitly to and from int (arithmetic, ++ and comparisons go through int).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private readonly int cryptoKey;
        private readonly int hiddenValue;

        private ObscuredInt(int value)
        {
            cryptoKey = ObscuredKey.Next();
            hiddenValue = value ^ cryptoKey;
        }

        private int Decrypted => hiddenValue ^ cryptoKey;

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.Decrypted;

        public bool Equals(ObscuredInt other) => Decrypted == other.Decrypted;
        public override bool Equals(object obj) => obj is ObscuredInt other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted.ToString();
        public string ToString(string format) => Decrypted.ToString(format);
    }
}
