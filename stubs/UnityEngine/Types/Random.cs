// Stand-in for Unity's Random: System.Random based ranges (float inclusive, int max exclusive).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble never returns 1, so maxInclusive itself never comes back here, though
            // Unity's float Range can return it.
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
            {
                return rng.Next(minInclusive, maxExclusive);
            }
            return maxExclusive < minInclusive ? rng.Next(maxExclusive + 1, minInclusive + 1) : minInclusive;
        }
    }
}
