/*
 * Hands out a different "FoolCache=N" string on each call from a static counter; the first call
 * gives N=1, and when the counter reaches ulong.MaxValue it wraps to 0.
 */
namespace GameHelper.Data
{
    /// <summary>
    /// キャッシュ更新強制するやっからしい
    /// </summary>
    public class FoolCache
    {
        static ulong value;

        static FoolCache()
        {
        }

        public static string GetFoolCache()
        {
            value++;
            if (value == ulong.MaxValue)
            {
                value = 0;
            }

            return "FoolCache=" + value;
        }
    }
}
