/*
 * Base for the style classes: each subclass sets _Type in its constructor, while Type and Color
 * are explicit IStyle implementations, so callers reach them only through an IStyle reference.
 */
using System;
using System.Drawing;

namespace NorteZa.Style
{
    public enum RenderType
    {
        Simple,
        Field
    }

    public interface IStyle
    {
        StyleType Type { get; }

        Color Color { get; set; }
    }

    public enum StyleType
    {
        /// <summary>
        /// NotType is the zero value, so a subclass that never assigns _Type reports NotType.
        /// </summary>
        NotType,
        FeatureLayerStyle,
        PointStyle,
        PolylineStyle,
        PolygonStyle
    }



    public abstract class StyleClass : IStyle
    {
        protected internal StyleType _Type;

        StyleType IStyle.Type { get { return _Type; } }

        protected internal Color _Color;

        Color IStyle.Color
        {
            get
            {
                return _Color;
            }
            set
            {
                _Color = value;
            }
        }
    }
}
