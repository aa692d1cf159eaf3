/*
 * Holds what every layer shares: a Name fixed when the layer is built, a Caption that can be
 * changed and is what the layer list shows, and the data Class that MapControl and FullEnvelope
 * cast to IFeatureClass.
 */
namespace NorteZa.Carto
{
    public interface ILayer
    {
        string Name { get; }

        string Caption { get; set; }

        IClass Class { get; }
    }

    public abstract class LayerClass : ILayer
    {
        protected internal string _Name;

        string ILayer.Name
        {
            get
            {
                return _Name;
            }
        }

        protected internal string _Caption;

        string ILayer.Caption
        {
            get
            {
                return _Caption;
            }
            set
            {
                _Caption = value;
            }
        }

        protected internal IClass _Class;

        IClass ILayer.Class
        {
            get
            {
                return _Class;
            }
        }
    }
}
