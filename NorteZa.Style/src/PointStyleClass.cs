/*
 * Point style whose constructor tags it as PointStyle and starts it with Color.Empty; SystemStyle
 * is a plain integer that is stored and returned unchanged, with no range check.
 */
using System.Drawing;

namespace NorteZa.Style
{
    public interface IPointStyle : IStyle
    {
        int SystemStyle { get; set; }
    }

    public class PointStyleClass : StyleClass, IPointStyle
    {
        public PointStyleClass()
        {
            _Type = StyleType.PointStyle;

            _Color = Color.Empty;
        }

        protected internal int _SystemStyle;

        int IPointStyle.SystemStyle 
        { 
            get
            {
                return _SystemStyle;
            }
            set
            {
                _SystemStyle = value;
            }
        }
    }
}
