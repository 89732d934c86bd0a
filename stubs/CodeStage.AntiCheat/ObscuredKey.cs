// Stand-in for the key source of CodeStage Anti-Cheat Toolkit's obscured types: a deterministic per-instance xor key.
using System.Threading;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class ObscuredKey
    {
        private static int counter;

        internal static int Next()
        {
            uint n = (uint)Interlocked.Increment(ref counter);
            n ^= n >> 16;
            n *= 0x7feb352d;
            n ^= n >> 15;
            n *= 0x846ca68b;
            n ^= n >> 16;
            return (int)n;
        }

        internal static long NextLong()
        {
            return ((long)Next() << 32) | (uint)Next();
        }
    }
}
