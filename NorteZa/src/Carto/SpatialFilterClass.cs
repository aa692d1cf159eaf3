/*
 * A search filter made of a geometry and a distance. FeatureClassClass.Search reads Geometry as a
 * point and keeps the features within Buffer of it, or the polygons that contain it; Buffer is in
 * the same map units as the coordinates.
 */
using NorteZa.Geometry;

namespace NorteZa.Carto
{
    public interface ISpatialFilter
    {
        IGeometry Geometry { get; set; }

        double Buffer { get; set; }
    }

    public class SpatialFilterClass : ISpatialFilter
    {
        protected internal IGeometry _Geometry;

        IGeometry ISpatialFilter.Geometry
        {
            get
            {
                return _Geometry;
            }
            set
            {
                _Geometry = value;
            }
        }

        protected internal double _Buffer;

        double ISpatialFilter.Buffer
        {
            get
            {
                return _Buffer;
            }
            set
            {
                _Buffer = value;
            }
        }
    }
}
