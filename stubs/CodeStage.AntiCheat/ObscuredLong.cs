// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredLong: a long kept xor-encrypted with a per-instance key,
// converting implicitly to and from long.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        private readonly long cryptoKey;
        private readonly long hiddenValue;

        private ObscuredLong(long value)
        {
            // Keys here come from a hashed counter, so they repeat on every run; the real toolkit
            // draws random keys.
            cryptoKey = ObscuredKey.NextLong();
            hiddenValue = value ^ cryptoKey;
        }

        private long Decrypted => hiddenValue ^ cryptoKey;

        public static implicit operator ObscuredLong(long value) => new ObscuredLong(value);
        public static implicit operator long(ObscuredLong value) => value.Decrypted;

        public bool Equals(ObscuredLong other) => Decrypted == other.Decrypted;
        public override bool Equals(object obj) => obj is ObscuredLong other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted.ToString();
    }
}
