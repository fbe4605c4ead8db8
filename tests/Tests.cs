/*
 * Exercises three pieces end to end. The converter entry point turns a GeoJSON file of polygons
 * into id ranges for each polygon. The graph walker groups linked nodes into clusters. The hull
 * parser yields edge normals that Simplify reduces.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Spherical.Htm;
using Spherical.Nodes;
using Spherical.Shape;
using Xunit;

public class Tests
{
  [Fact]
  public void ConverterCoversEachPolygonWithItsOwnRanges()
  {
    // Two disjoint triangles in [longitude, latitude] order; the point at longitude 18, latitude
    // 11 lies inside the first only.
    File.WriteAllText("in.json", "{\"type\":\"GeometryCollection\",\"geometries\":[{\"type\":\"MultiPolygon\",\"coordinates\":"
      + "[[[[10,10],[20,10],[15,20],[10,10]]]]},{\"type\":\"MultiPolygon\",\"coordinates\":[[[[40,-5],[42,-5],[41,-3],[40,-5]]]]}]}");
    Assembly.Load("SphericalConverter").EntryPoint.Invoke(null, new object[] { new[] { "in.json", "T", "7" } });
    JToken pairs = JArray.Parse(File.ReadAllText("region_T.json"))[0]["pairs"];
    // Radec2Xyz takes ra first, so 18 is the longitude and 11 the latitude, matching the GeoJSON
    // order.
    Cartesian.Radec2Xyz(18, 11, out double x, out double y, out double z);
    long id = Trixel.CartesianToHid(x, y, z, 20);
    // Each range object holds its low bound under y and its high bound under x.
    Func<JToken, bool> holds = ranges => ranges.Any(r => (long)r["y"] <= id && id <= (long)r["x"]);
    Assert.True(holds(pairs[0]));
    Assert.False(holds(pairs[1]));
  }

  [Fact]
  public void GraphWalkerReturnsEachCluster()
  {
    var graph = new Graph<int>();
    for (int i = 0; i < 3; i++)
      graph.Add(new Node<int>(i));
    graph[0].Links.Add(graph[1]);
    var clusters = new GraphWalker<int>(graph).GetClusters().Select(c => c.Select(n => n.Value).ToArray());
    // Node 1 is reached only through node 0's link, so it joins 0's cluster while 2 stands alone.
    Assert.Equal(new[] { new[] { 0, 1 }, new[] { 2 } }, clusters.ToList());
    Assert.Equal(2, new GraphWalker<int>(graph).GetClusters().Count());
  }

  [Fact]
  public void ParserHullSimplifiesToItsEdgesAndRejectsTooFewPoints()
  {
    // Point 0 1 lies on the equator edge from 0 0 to 0 2, and 0 0 repeats, so several point pairs
    // give the same edge normal until Simplify drops the repeats.
    Region region = Parser.compile("CHULL LATLON 0 0 0 1 0 2 1 1 0 0");
    region.Simplify();
    Assert.Equal(3, region.Normals.Count);
    // Two points make six words, under the eight the parser needs.
    Assert.Throws<FormatException>(() => Parser.compile("CHULL LATLON 0 0 1 1"));
  }
}
