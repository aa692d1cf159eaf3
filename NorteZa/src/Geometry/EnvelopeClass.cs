/*
 * A map rectangle held as two corner coordinates. Map keeps the view in one, MapToScreen and
 * PointToMapPoint centre on it, and FullEnvelope builds one around all features.
 */
namespace NorteZa.Geometry
{
    public interface IEnvelope
    {
        double XMin { get; set; }

        double YMin { get; set; }

        double XMax { get; set; }

        double YMax { get; set; }
    }

    public class EnvelopeClass : IEnvelope
    {
        /// <summary>
        /// The setters accept any value, but MapScale treats XMax - XMin and YMax - YMin as the
        /// view's width and height, so each Min is expected to lie below its Max.
        /// </summary>
        protected internal double _XMin;

        double IEnvelope.XMin
        {
            get
            {
                return _XMin;
            }
            set
            {
                _XMin = value;
            }
        }

        protected internal double _YMin;

        double IEnvelope.YMin
        {
            get
            {
                return _YMin;
            }
            set
            {
                _YMin = value;
            }
        }

        protected internal double _XMax;

        double IEnvelope.XMax
        {
            get
            {
                return _XMax;
            }
            set
            {
                _XMax = value;
            }
        }

        protected internal double _YMax;

        double IEnvelope.YMax
        {
            get
            {
                return _YMax;
            }
            set
            {
                _YMax = value;
            }
        }
    }
}
