/*
 * Polyline style that adds an integer line width to the type and color kept by StyleClass.
 */
using System.Drawing;

namespace NorteZa.Style
{
    public interface IPolylineStyle : IStyle
    {
        int LineWidth
        {
            get;
            set;
        }
    }

    public class PolylineStyleClass : StyleClass, IPolylineStyle
    {
        public PolylineStyleClass()
        {
            _Type = StyleType.PolylineStyle;
            _Color = Color.Empty;
            // The width starts at 0, and the setter accepts any int, including negative values,
            // without validation.
            _LineWidth = 0;
        }

        protected internal int _LineWidth;

        int IPolylineStyle.LineWidth
        {
            get
            {
                return _LineWidth;
            }
            set
            {
                _LineWidth = value;
            }
        }
    }
}
