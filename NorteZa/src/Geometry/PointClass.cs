/*
 * A single map coordinate that also serves as a geometry in its own right; PointToMapPoint builds
 * one from a screen pixel.
 */
namespace NorteZa.Geometry
{
    public interface IPoint : IGeometry
    {
        double X { get; set; }

        double Y { get; set; }
    }

    public class PointClass : GeometryClass, IPoint
    {
        public PointClass()
        {
            // With this type, IsNear tests the point as one zero-length segment and MapRefresh
            // draws a square marker.
            _Type = GeometryType.Point;
        }

        protected internal double _X;

        double IPoint.X
        {
            get
            {
                return _X;
            }
            set
            {
                _X = value;
            }
        }

        protected internal double _Y;

        double IPoint.Y
        {
            get
            {
                return _Y;
            }
            set
            {
                _Y = value;
            }
        }
    }
}
