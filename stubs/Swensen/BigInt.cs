// Stand-in for Swensen's BigInt, which NuGet does not serve: an integer of any size, kept in
// System.Numerics.BigInteger, with the members that the game calls.
using System.Numerics;

namespace Swensen
{
    public class BigInt
    {
        // Public so that a JSON save keeps the exact value.
        public readonly BigInteger Value;

        public BigInt(BigInteger value)
        {
            Value = value;
        }

        public static BigInt Parse(string s)
        {
            return new BigInt(BigInteger.Parse(s));
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public static explicit operator int(BigInt value)
        {
            return (int)value.Value;
        }
    }
}
