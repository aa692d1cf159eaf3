/*
 * An open line through its points in order, not closed back to the first.
 */
namespace NorteZa.Geometry
{
    public class PolylineClass : PointCollectionClass
    {
        public PolylineClass()
        {
            _Type = GeometryType.Polyline;
        }
    }
}
