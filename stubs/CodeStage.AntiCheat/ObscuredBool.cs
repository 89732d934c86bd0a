// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredBool: a bool kept as 0 or 1 in an ObscuredInt (xor-encrypted
// with a per-instance key), converting implicitly to and from bool (so !, && and SetActive(x) go through bool).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        private readonly ObscuredInt bit;

        private ObscuredBool(bool value)
        {
            bit = value ? 1 : 0;
        }

        private bool Decrypted => bit != 0;

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => value.Decrypted;

        public bool Equals(ObscuredBool other) => Decrypted == other.Decrypted;
        public override bool Equals(object obj) => obj is ObscuredBool other && Equals(other);
        public override int GetHashCode() => Decrypted.GetHashCode();
        public override string ToString() => Decrypted.ToString();
    }
}
