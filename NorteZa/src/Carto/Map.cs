using System;
using System.Collections.Generic;
using System.Drawing;
using NorteZa.Geometry;

namespace NorteZa.Carto
{
    /// <summary>
    /// The layers in drawing order and the view. The map control keeps _Size at its own pixel size,
    /// which MapScale needs.
    /// </summary>
    public class Map
    {
        protected internal List<ILayer> listLayer = new List<ILayer>();

        protected internal Size _Size;

        public int LayerCount
        {
            get
            {
                return listLayer.Count;
            }
        }

        public ILayer GetLayer(int Index)
        {
            return listLayer[Index];
        }

        public void AddLayer(ILayer Layer)
        {
            listLayer.Add(Layer);
        }

        public void RemoveAtLayer(int Index)
        {
            listLayer.RemoveAt(Index);
        }

        protected internal IEnvelope _Envelope;

        /// <summary>
        /// The part of the map in view.
        /// </summary>
        public IEnvelope Envelope
        {
            get
            {
                return _Envelope;
            }
            set
            {
                _Envelope = value;
            }
        }

        /// <summary>
        /// A new envelope around every feature of every layer.
        /// </summary>
        public IEnvelope FullEnvelope
        {
            get
            {
                EnvelopeClass env = new EnvelopeClass();
                env._XMin = env._YMin = double.MaxValue;
                env._XMax = env._YMax = double.MinValue;
                foreach (ILayer layer in listLayer)
                {
                    IFeatureCursor cursor = (layer.Class as IFeatureClass).Search(null);
                    for (IFeature feature = cursor.Next(); feature != null; feature = cursor.Next())
                    {
                        foreach (IPoint pt in PointCollectionClass.GetPoints(feature.Shape))
                        {
                            env._XMin = Math.Min(env._XMin, pt.X);
                            env._YMin = Math.Min(env._YMin, pt.Y);
                            env._XMax = Math.Max(env._XMax, pt.X);
                            env._YMax = Math.Max(env._YMax, pt.Y);
                        }
                    }
                }
                return env;
            }
        }

        /// <summary>
        /// Map units per screen pixel: the larger of the view's width and height ratios, so the
        /// whole Envelope fits.
        /// </summary>
        public double MapScale
        {
            get
            {
                return Math.Max((_Envelope.XMax - _Envelope.XMin) / _Size.Width, (_Envelope.YMax - _Envelope.YMin) / _Size.Height);
            }
        }
    }
}
