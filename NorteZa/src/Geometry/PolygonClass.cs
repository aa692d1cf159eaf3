namespace NorteZa.Geometry
{
    /// <summary>
    /// The outline is closed from the last point back to the first; the first point is not repeated.
    /// </summary>
    public class PolygonClass : PointCollectionClass
    {
        public PolygonClass()
        {
            _Type = GeometryType.Polygon;
        }
    }
}
