/*
 * Reads a GeoJSON geometry collection from the file named by the first argument and treats each
 * geometry as a multipolygon. Each polygon becomes a convex-hull region text, which is simplified
 * and covered by HTM id ranges. The name, id and per-polygon range arrays go into a one-element
 * JSON array written to region_<name>.json in the working directory.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using GeoJSON.Net.Geometry;
using System.Text;
using Newtonsoft.Json.Linq;
using Spherical.Htm;
using Spherical.Shape;

namespace Spherical.Converter
{
  /// <summary>
  /// This class should be run using the following arguments:
  /// input region-name region-id
  /// Example: complex.js.txt GAIA_DR2 2018
  /// </summary>
  class Application
  {
    private static String CHULL_KEYW = "CHULL";
    private static String LATLON_KEYW = "LATLON";

    static void Main(string[] args)
    {
      string sourceData = args[0];
      string name = args[1];
      string id = args[2];

      GeoJSON.Net.Geometry.GeometryCollection geometryCollection = JsonConvert.DeserializeObject<GeoJSON.Net.Geometry.GeometryCollection>(File.ReadAllText(sourceData));

      dynamic data = new JObject();
      data.name = name;
      data.id = id;

      dynamic jsonPairs = new JArray();
      foreach (IGeometryObject unit in geometryCollection.Geometries)
      {
        // A geometry of any other type makes this cast throw.
        MultiPolygon jsonMultiPolygon = (MultiPolygon)unit;
        foreach (Polygon jsonPolygon in jsonMultiPolygon.Coordinates)
        {
          // Outer and inner rings all feed one point list, so each polygon becomes the convex hull
          // of all its vertices.
          StringBuilder sb = new StringBuilder (CHULL_KEYW + " " + LATLON_KEYW);
          foreach (LineString jsonLineString in jsonPolygon.Coordinates)
          {

            foreach (IPosition jsonPosition in jsonLineString.Coordinates)
            {
              Position position = (Position)jsonPosition;
              // Latitude comes before longitude to match the LATLON keyword.
              sb.Append(" ").Append(position.Latitude).Append(" ").Append(position.Longitude);
            }
          }

          dynamic pairArray = new JArray();
          Spherical.Shape.Region shape = Spherical.Shape.Parser.compile(sb.ToString());
          shape.Simplify();
          Spherical.Htm.Cover.HidRange(shape).ForEach(item => {
            dynamic pair = new JObject();
            // Each range's hi value is stored as x and its lo value as y.
            pair.x = item.hi;
            pair.y = item.lo;
            pairArray.Add(pair);
          });

          jsonPairs.Add(pairArray);
        }
      }
      data.pairs = jsonPairs;

      dynamic convertedCoordinates = new JArray(data);
      File.WriteAllText("region_" + name + ".json", JsonConvert.SerializeObject(convertedCoordinates));
      System.Console.WriteLine("PROCESSED SUCCESSFULLY");
    }

    private static long convertPointToHid(double lat, double lon) {

      // Longitude is passed as right ascension and latitude as declination.
      Cartesian.Radec2Xyz(lon, lat, out double x, out double y, out double z);

      System.Console.WriteLine(x);
      System.Console.WriteLine(y);
      System.Console.WriteLine(z);

      // Depth 20 sets how fine the trixel whose id is returned is.
      return Trixel.CartesianToHid(x, y, z, 20);
    }
  }
}
