using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NorteZa.Geometry;

namespace NorteZa.Carto
{
    public interface IClass
    {
        string DataSource { get; }
    }

    public interface IFeatureClass : IClass
    {
        IFields Fields { get; }

        IFeatureCursor Search(ISpatialFilter Filter);
    }

    /// <summary>
    /// Reads a layer file: its geometry type on line 1, its field names split by ';' on line 2, then
    /// one feature a line, its field values followed by its coordinates "x y x y ...".
    /// </summary>
    public class FeatureClassClass : IFeatureClass
    {
        protected internal GeometryType _ShapeType;

        protected internal List<IFeature> listFeature = new List<IFeature>();

        public FeatureClassClass(string DataSource)
        {
            _DataSource = DataSource;
            string[] lines = File.ReadAllLines(DataSource);
            _ShapeType = (GeometryType)Enum.Parse(typeof(GeometryType), lines[0].Trim());
            foreach (string name in lines[1].Split(';'))
            {
                FieldClass field = new FieldClass();
                field._Name = name.Trim();
                _Fields.listField.Add(field);
            }
            int count = _Fields.listField.Count;
            for (int i = 2; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "") continue;
                string[] parts = lines[i].Split(';');
                FeatureClass feature = new FeatureClass();
                feature._Values = new object[count];
                Array.Copy(parts, feature._Values, count);
                feature._Shape = ReadShape(parts[count]);
                listFeature.Add(feature);
            }
        }

        private IGeometry ReadShape(string Coordinates)
        {
            string[] xy = Coordinates.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            PointCollectionClass shape = _ShapeType == GeometryType.Polygon ? (PointCollectionClass)new PolygonClass() : new PolylineClass();
            for (int i = 0; i + 1 < xy.Length; i += 2)
            {
                PointClass point = new PointClass();
                point._X = double.Parse(xy[i], CultureInfo.InvariantCulture);
                point._Y = double.Parse(xy[i + 1], CultureInfo.InvariantCulture);
                if (_ShapeType == GeometryType.Point) return point;
                shape.listPoint.Add(point);
            }
            return shape;
        }

        protected internal string _DataSource;

        string IClass.DataSource
        {
            get
            {
                return _DataSource;
            }
        }

        protected internal FieldsClass _Fields = new FieldsClass();

        IFields IFeatureClass.Fields
        {
            get
            {
                return _Fields;
            }
        }

        /// <summary>
        /// A null filter matches every feature; otherwise a feature matches when it lies within
        /// Buffer of the filter's point, or, for a polygon, when the point is inside it.
        /// </summary>
        IFeatureCursor IFeatureClass.Search(ISpatialFilter Filter)
        {
            FeatureCursorClass cursor = new FeatureCursorClass();
            foreach (IFeature feature in listFeature)
            {
                if (Filter == null || IsNear(feature.Shape, Filter.Geometry as IPoint, Filter.Buffer))
                {
                    cursor.listFeature.Add(feature);
                }
            }
            return cursor;
        }

        private static bool IsNear(IGeometry Shape, IPoint Point, double Buffer)
        {
            IPoint[] pts = PointCollectionClass.GetPoints(Shape);
            bool closed = Shape.Type == GeometryType.Polygon;
            bool inside = false;
            // A point is one segment of no length; a polygon adds the segment from its last point
            // back to its first.
            int count = Shape.Type == GeometryType.Point ? 1 : closed ? pts.Length : pts.Length - 1;
            for (int i = 0; i < count; i++)
            {
                IPoint a = pts[i];
                IPoint b = pts[(i + 1) % pts.Length];
                if (Distance(Point, a, b) <= Buffer) return true;
                // Ray casting: each edge that crosses the horizontal line to the right of the point
                // flips inside.
                if ((a.Y > Point.Y) != (b.Y > Point.Y) && Point.X < a.X + (b.X - a.X) * (Point.Y - a.Y) / (b.Y - a.Y))
                {
                    inside = !inside;
                }
            }
            return closed && inside;
        }

        /// <summary>
        /// The distance from P to the nearest point of the segment from A to B.
        /// </summary>
        private static double Distance(IPoint P, IPoint A, IPoint B)
        {
            double dx = B.X - A.X;
            double dy = B.Y - A.Y;
            double length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((P.X - A.X) * dx + (P.Y - A.Y) * dy) / length));
            double x = A.X + t * dx - P.X;
            double y = A.Y + t * dy - P.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }
}
