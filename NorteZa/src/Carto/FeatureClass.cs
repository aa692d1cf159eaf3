using NorteZa.Geometry;

namespace NorteZa.Carto
{
    public interface IFeature
    {
        object GetValue(int Index);

        IGeometry Shape { get; }
    }

    /// <summary>
    /// One feature of a layer file: its field values in field order, and its shape.
    /// </summary>
    public class FeatureClass : IFeature
    {
        protected internal object[] _Values;

        object IFeature.GetValue(int Index)
        {
            return _Values[Index];
        }

        protected internal IGeometry _Shape;

        IGeometry IFeature.Shape
        {
            get
            {
                return _Shape;
            }
        }
    }
}
