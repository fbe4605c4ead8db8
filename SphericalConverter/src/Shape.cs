using System;
using System.Collections.Generic;
using Spherical.Htm;

namespace Spherical.Shape
{
  /// <summary>
  /// A convex region: the points p with n·p >= 0 for each unit normal n of its halfspaces
  /// </summary>
  public class Region
  {
    public List<Cartesian> Normals = new List<Cartesian>();

    /// <summary>Whether the point lies in every halfspace</summary>
    public bool Contains(Cartesian p) => Normals.TrueForAll(n => n.Dot(p) >= 0);

    /// <summary>Drops each normal that repeats an earlier one</summary>
    public void Simplify()
    {
      for (int i = Normals.Count - 1; i > 0; i--)
        if (Normals.GetRange(0, i).Exists(n => n.Dot(Normals[i]) > 1 - 1e-12))
          Normals.RemoveAt(i);
    }
  }

  /// <summary>
  /// Compiles the text form of a region
  /// </summary>
  public static class Parser
  {
    /// <summary>The convex hull of "CHULL LATLON lat lon lat lon ...", three or more points in degrees</summary>
    public static Region compile(string text)
    {
      string[] words = text.Split(' ');
      if (words.Length < 8 || words.Length % 2 != 0 || words[0] != "CHULL" || words[1] != "LATLON")
        throw new FormatException(text);
      var points = new List<Cartesian>();
      for (int i = 2; i < words.Length; i += 2)
      {
        Cartesian.Radec2Xyz(double.Parse(words[i + 1]), double.Parse(words[i]), out double x, out double y, out double z);
        points.Add(new Cartesian(x, y, z));
      }
      var region = new Region();
      foreach (Cartesian a in points)
        foreach (Cartesian b in points)
        {
          Cartesian n = a.Cross(b);
          if (n.Dot(n) > 1e-24 && points.TrueForAll(p => n.Dot(p) >= -1e-12))
            region.Normals.Add(n.Unit());
        }
      return region;
    }
  }
}
