// Stand-in for the GeoJSON.Net package, which no registry here serves: only what Application uses, read by Newtonsoft.Json.
using System.Collections.Generic;

namespace GeoJSON.Net.Geometry
{
  public interface IGeometryObject { }

  public interface IPosition { }

  public class Position : List<double>, IPosition
  {
    public double Latitude => this[1];
    public double Longitude => this[0];
  }

  public class LineString : List<Position>
  {
    public List<Position> Coordinates => this;
  }

  public class Polygon : List<LineString>
  {
    public List<LineString> Coordinates => this;
  }

  public class MultiPolygon : IGeometryObject
  {
    public List<Polygon> Coordinates { get; set; }
  }

  public class GeometryCollection
  {
    public GeometryCollection(List<MultiPolygon> geometries)
    {
      Geometries = geometries;
    }

    public IEnumerable<IGeometryObject> Geometries { get; }
  }
}
