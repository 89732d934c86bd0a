// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat: a float whose bits are kept in an ObscuredInt
// (xor-encrypted with a per-instance key), converting implicitly to and from float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private readonly ObscuredInt bits;

        private ObscuredFloat(float value)
        {
            bits = BitConverter.SingleToInt32Bits(value);
        }

        private float Decrypted => BitConverter.Int32BitsToSingle(bits);

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.Decrypted;

        public bool Equals(ObscuredFloat other) => Decrypted.Equals(other.Decrypted);
        public override bool Equals(object obj) => obj is ObscuredFloat other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted.ToString();
    }
}
