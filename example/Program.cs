/*
 * Builds a point, a line and a polygon style and hands the line and polygon styles to a layer
 * style keyed by values of the field Kind. It then prints the render type, field, count and each
 * value with its style three times: in Field mode, right after switching to Simple, and after one
 * more SetStyle in Simple mode.
 */
using System;
using System.Drawing;
using NorteZa.Style;

namespace NorteZa.Example
{
    // The library leaves FeatureLayerStyleClass abstract: its caller hands in its own subclass.
    class KindLayerStyle : FeatureLayerStyleClass
    {
    }

    class Program
    {
        /// <summary>
        /// Walks indexes 0 to StyleCount - 1 and pairs GetFieldValue(i) with GetStyle(i), so both
        /// lists must be indexed alike.
        /// </summary>
        static void Print(string step, IFeatureLayerStyle layerStyle)
        {
            Console.WriteLine(step + ": " + layerStyle.RenderType + " on " + layerStyle.FieldString + ", " + layerStyle.StyleCount + " style(s)");
            for (int i = 0; i < layerStyle.StyleCount; i++)
            {
                IStyle style = layerStyle.GetStyle(i);
                Console.WriteLine("  " + layerStyle.GetFieldValue(i) + " -> " + style.Type + " " + style.Color.Name);
            }
        }

        static void Main(string[] args)
        {
            IPointStyle point = new PointStyleClass();
            point.Color = Color.Red;
            point.SystemStyle = 1;

            IPolylineStyle road = new PolylineStyleClass();
            road.Color = Color.Blue;
            road.LineWidth = 2;

            IPolygonStyle park = new PolygonStyleClass();
            park.Color = Color.Green;
            park.LineStyle = road;

            IFeatureLayerStyle layerStyle = new KindLayerStyle();
            layerStyle.RenderType = RenderType.Field;
            layerStyle.FieldString = "Kind";
            layerStyle.SetStyle("road", road);
            layerStyle.SetStyle("park", park);
            Print("Field", layerStyle);

            // Switching to Simple keeps both entries until the next SetStyle replaces them.
            layerStyle.RenderType = RenderType.Simple;
            Print("Switched to Simple", layerStyle);
            // In Simple mode this call leaves a single entry, "any" with the red point, so the
            // last print shows one style.
            layerStyle.SetStyle("any", point);
            Print("Simple", layerStyle);
        }
    }
}
