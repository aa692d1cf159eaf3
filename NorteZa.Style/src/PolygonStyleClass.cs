/*
 * Polygon style that pairs its own color with a separate outline style held as an IPolylineStyle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NorteZa.Style
{
    public interface IPolygonStyle : IStyle
    {
        IPolylineStyle LineStyle { get; set; }
    }

    public class PolygonStyleClass : StyleClass, IPolygonStyle
    {
        public PolygonStyleClass()
        {
            _Type = StyleType.PolygonStyle;

            // Each new polygon gets its own PolylineStyleClass outline, so LineStyle is not null
            // unless a caller later sets it to null.
            _LineStyle = new PolylineStyleClass();

            _Color = Color.Empty;
        }

        protected internal IPolylineStyle _LineStyle;

        IPolylineStyle IPolygonStyle.LineStyle
        {
            get
            {
                return _LineStyle;
            }
            set
            {
                _LineStyle = value;
            }
        }
    }
}
