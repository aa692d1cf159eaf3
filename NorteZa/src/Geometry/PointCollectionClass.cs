using System.Collections.Generic;

namespace NorteZa.Geometry
{
    public interface IPointCollection
    {
        int PointCount { get; }

        IPoint GetPoint(int Index);

        void AddPoint(IPoint Point);
    }

    /// <summary>
    /// The vertices of a polyline or polygon, in order; GetPoint hands back the objects held, not
    /// copies.
    /// </summary>
    public abstract class PointCollectionClass : GeometryClass, IPointCollection
    {
        protected internal List<IPoint> listPoint = new List<IPoint>();

        int IPointCollection.PointCount
        {
            get
            {
                return listPoint.Count;
            }
        }

        IPoint IPointCollection.GetPoint(int Index)
        {
            return listPoint[Index];
        }

        void IPointCollection.AddPoint(IPoint Point)
        {
            listPoint.Add(Point);
        }

        /// <summary>
        /// The vertices of any geometry in order; a point gives itself alone.
        /// </summary>
        protected internal static IPoint[] GetPoints(IGeometry Geometry)
        {
            PointCollectionClass collection = Geometry as PointCollectionClass;
            return collection == null ? new IPoint[] { Geometry as IPoint } : collection.listPoint.ToArray();
        }
    }
}
