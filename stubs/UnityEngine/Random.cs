/* Stand-in for UnityEngine.Random: pseudo-random numbers. */
namespace UnityEngine
{
    public sealed class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// Lies in [0, 1) here, since NextDouble never gives 1; Unity's value can also be 1.
        /// </summary>
        public static float value { get { return (float)_random.NextDouble(); } }

        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
