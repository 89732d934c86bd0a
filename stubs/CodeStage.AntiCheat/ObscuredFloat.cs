// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a float whose bits are kept xor-encrypted with a
// per-instance key, converting implicitly to and from float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private readonly int cryptoKey;
        private readonly int hiddenValue;

        private ObscuredFloat(float value)
        {
            cryptoKey = ObscuredKey.Next();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
        }

        private float Decrypted => BitConverter.Int32BitsToSingle(hiddenValue ^ cryptoKey);

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.Decrypted;

        public bool Equals(ObscuredFloat other) => Decrypted.Equals(other.Decrypted);
        public override bool Equals(object obj) => obj is ObscuredFloat other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted.ToString();
    }
}
