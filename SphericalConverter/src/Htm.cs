using System;
using System.Collections.Generic;
using Spherical.Shape;

namespace Spherical.Htm
{
  /// <summary>
  /// A point or direction in 3-space
  /// </summary>
  public struct Cartesian
  {
    public double X, Y, Z;

    public Cartesian(double x, double y, double z) => (X, Y, Z) = (x, y, z);

    public double Dot(Cartesian o) => X * o.X + Y * o.Y + Z * o.Z;

    public Cartesian Cross(Cartesian o) => new Cartesian(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);

    /// <summary>The unit vector along this one plus the given one</summary>
    public Cartesian Unit(Cartesian plus = default)
    {
      double x = X + plus.X, y = Y + plus.Y, z = Z + plus.Z, r = Math.Sqrt(x * x + y * y + z * z);
      return new Cartesian(x / r, y / r, z / r);
    }

    /// <summary>The unit vector of right ascension ra and declination dec, in degrees</summary>
    public static void Radec2Xyz(double ra, double dec, out double x, out double y, out double z)
    {
      double d = Math.PI / 180;
      x = Math.Cos(dec * d) * Math.Cos(ra * d);
      y = Math.Cos(dec * d) * Math.Sin(ra * d);
      z = Math.Sin(dec * d);
    }
  }

  /// <summary>
  /// The hierarchical triangular mesh: trixels as their three corners
  /// </summary>
  public static class Trixel
  {
    static readonly Cartesian v0 = new Cartesian(0, 0, 1), v1 = new Cartesian(1, 0, 0), v2 = new Cartesian(0, 1, 0),
      v3 = new Cartesian(-1, 0, 0), v4 = new Cartesian(0, -1, 0), v5 = new Cartesian(0, 0, -1);

    public static readonly Cartesian[][] Roots = {
      new[] { v1, v5, v2 }, new[] { v2, v5, v3 }, new[] { v3, v5, v4 }, new[] { v4, v5, v1 },
      new[] { v1, v0, v4 }, new[] { v4, v0, v3 }, new[] { v3, v0, v2 }, new[] { v2, v0, v1 } };

    /// <summary>The four children of a trixel</summary>
    public static Cartesian[][] Children(Cartesian[] t)
    {
      Cartesian a = t[0], b = t[1], c = t[2], w0 = b.Unit(c), w1 = a.Unit(c), w2 = a.Unit(b);
      return new[] { new[] { a, w2, w1 }, new[] { b, w0, w2 }, new[] { c, w1, w0 }, new[] { w0, w1, w2 } };
    }

    static bool Contains(Cartesian[] t, Cartesian p) =>
      t[0].Cross(t[1]).Dot(p) >= 0 && t[1].Cross(t[2]).Dot(p) >= 0 && t[2].Cross(t[0]).Dot(p) >= 0;

    /// <summary>The id of the trixel at the given depth that holds the point</summary>
    public static long CartesianToHid(double x, double y, double z, int depth)
    {
      Cartesian p = new Cartesian(x, y, z);
      long id = 8;
      while (!Contains(Roots[id - 8], p))
        id++;
      Cartesian[] t = Roots[id - 8];
      for (int d = 0; d < depth; d++)
      {
        Cartesian[][] children = Children(t);
        int i = 0;
        while (i < 3 && !Contains(children[i], p))
          i++;
        t = children[i];
        id = id * 4 + i;
      }
      return id;
    }
  }

  /// <summary>
  /// Covers a region with ranges of level-20 trixel ids
  /// </summary>
  public static class Cover
  {
    const int Level = 10;

    /// <summary>The sorted ranges of level-20 ids that cover the region</summary>
    public static List<(long lo, long hi)> HidRange(Region region)
    {
      var ranges = new List<(long lo, long hi)>();
      for (int i = 0; i < 8; i++)
        Visit(region, Trixel.Roots[i], 8 + i, 0, ranges);
      return ranges;
    }

    static void Visit(Region region, Cartesian[] t, long id, int level, List<(long lo, long hi)> ranges)
    {
      if (region.Normals.Exists(n => Array.TrueForAll(t, v => n.Dot(v) < 0)))
        return;
      if (level < Level && !Array.TrueForAll(t, region.Contains))
      {
        Cartesian[][] children = Trixel.Children(t);
        for (int i = 0; i < 4; i++)
          Visit(region, children[i], id * 4 + i, level + 1, ranges);
        return;
      }
      int shift = 2 * (20 - level);
      long lo = id << shift, hi = ((id + 1) << shift) - 1;
      if (ranges.Count > 0 && ranges[^1].hi + 1 == lo)
        ranges[^1] = (ranges[^1].lo, hi);
      else
        ranges.Add((lo, hi));
    }
  }
}
