/*
 * Wraps a feature class as a map layer whose drawing settings MapRefresh reads on every redraw:
 * whether it shows, which field labels its features, and the MapScale ranges in which the layer
 * and its labels appear. The settings are stored values only, so nothing changes on screen until
 * MapRefresh runs again.
 */
using System.IO;

namespace NorteZa.Carto
{
    /// <summary>
    /// LabelFieldIndex -1 draws no labels; a scale limit of 0 sets no limit on that side.
    /// </summary>
    public interface IFeatureLayer : ILayer
    {
        /// <summary>
        /// Passed to IFeature.GetValue for each feature, so it indexes the values in the layer
        /// file's field order, the same order FindField reports.
        /// </summary>
        int LabelFieldIndex { get; set; }

        bool Visible { get; set; }

        /// <summary>
        /// Compared with Map.MapScale, in map units per pixel: the layer is drawn only while
        /// MapScale is at most this, so a larger value keeps it in view when zoomed further out.
        /// </summary>
        double MaxVisibleScale { get; set; }

        /// <summary>
        /// The layer is drawn only while MapScale is at least this; for example 2 hides it once the
        /// view zooms in closer than 2 map units per pixel.
        /// </summary>
        double MinVisibleScale { get; set; }

        /// <summary>
        /// The two label limits are tested only after the layer itself has passed its own limits.
        /// </summary>
        double MaxLabelVisibleScale { get; set; }

        double MinLabelVisibleScale { get; set; }
    }

    public class FeatureLayerClass : LayerClass, IFeatureLayer
    {
        /// <summary>
        /// Name and Caption start as the layer file's name without its extension; the layer is
        /// visible, with no labels and no scale limits.
        /// </summary>
        public FeatureLayerClass(IFeatureClass FeatureClass)
        {
            _Class = FeatureClass;
            // A DataSource of "data/roads.txt" gives the name "roads".
            _Name = Path.GetFileNameWithoutExtension(FeatureClass.DataSource);
            _Caption = _Name;
            _Visible = true;
            _LabelFieldIndex = -1;
        }

        protected internal int _LabelFieldIndex;

        int IFeatureLayer.LabelFieldIndex
        {
            get
            {
                return _LabelFieldIndex;
            }
            set
            {
                _LabelFieldIndex = value;
            }
        }

        protected internal bool _Visible;

        bool IFeatureLayer.Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }

        protected internal double _MaxVisibleScale;

        double IFeatureLayer.MaxVisibleScale
        {
            get
            {
                return _MaxVisibleScale;
            }
            set
            {
                _MaxVisibleScale = value;
            }
        }

        protected internal double _MinVisibleScale;

        double IFeatureLayer.MinVisibleScale
        {
            get
            {
                return _MinVisibleScale;
            }
            set
            {
                _MinVisibleScale = value;
            }
        }

        protected internal double _MaxLabelVisibleScale;

        double IFeatureLayer.MaxLabelVisibleScale
        {
            get
            {
                return _MaxLabelVisibleScale;
            }
            set
            {
                _MaxLabelVisibleScale = value;
            }
        }

        protected internal double _MinLabelVisibleScale;

        double IFeatureLayer.MinLabelVisibleScale
        {
            get
            {
                return _MinLabelVisibleScale;
            }
            set
            {
                _MinLabelVisibleScale = value;
            }
        }
    }
}
