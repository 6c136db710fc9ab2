using System.Collections.Generic;
using System.Linq;

public static class TriangleUtil
{
    /// <summary>
    /// Triangle の辺を左右反転させたシーケンスを作る
    /// </summary>
    /// <param name="src">反転する Triangle</param>
    /// <returns>左右反転された Triangle シーケンス</returns>
    public static IEnumerable<int> FlipTriangle(IEnumerable<byte> src)
    {
        return FlipTriangle(src.Select(x => (int)x));
    }

    /// <summary>
    /// Triangle の辺を左右反転させたシーケンスを作る
    /// </summary>
    /// <param name="src">反転する Triangle</param>
    /// <returns>左右反転された Triangle シーケンス</returns>
    public static IEnumerable<int> FlipTriangle(IEnumerable<ushort> src)
    {
        return FlipTriangle(src.Select(x => (int)x));
    }

    /// <summary>
    /// Triangle の辺を左右反転させたシーケンスを作る
    /// </summary>
    /// <param name="src">反転する Triangle</param>
    /// <returns>左右反転された Triangle シーケンス</returns>
    public static IEnumerable<int> FlipTriangle(IEnumerable<uint> src)
    {
        return FlipTriangle(src.Select(x => (int)x));
    }

    /// <summary>
    /// Triangle の辺を左右反転させたシーケンスを作る
    /// </summary>
    /// <param name="src">反転する Triangle</param>
    /// <returns>左右反転された Triangle シーケンス</returns>
    public static IEnumerable<int> FlipTriangle(IEnumerable<int> src)
    {
        // Lazy: the source is read once, only as the result is enumerated.
        using (var it = src.GetEnumerator())
        {
            // Each group of three indices is reversed, e.g. 0,1,2,3,4,5 gives 2,1,0,5,4,3; a
            // trailing one or two indices are dropped.
            while (true)
            {
                if (!it.MoveNext()) { yield break; }
                int i0 = it.Current;
                if (!it.MoveNext()) { yield break; }
                int i1 = it.Current;
                if (!it.MoveNext()) { yield break; }
                int i2 = it.Current;
                // Swapping the first and last index reverses the winding, which flips which side
                // the triangle faces.
                yield return i2;
                yield return i1;
                yield return i0;
            }
        }
    }
}
