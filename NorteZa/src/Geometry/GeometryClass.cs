namespace NorteZa.Geometry
{
    public enum GeometryType
    {
        Point,
        Polyline,
        Polygon
    }

    public interface IGeometry
    {
        GeometryType Type { get; }
    }

    /// <summary>
    /// Type is an explicit interface member, reachable only through IGeometry; subclasses set
    /// _Type in their constructors.
    /// </summary>
    public abstract class GeometryClass : IGeometry
    {
        protected internal GeometryType _Type;

        GeometryType IGeometry.Type { get { return _Type; } }
    }
}
