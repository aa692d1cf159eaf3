/*
 * Checks the feature layer style through a caller's subclass. In Field mode, each SetStyle call
 * appends a value and style pair, even for a value already present. In Simple mode, each SetStyle
 * leaves only its own pair, though the switch alone keeps earlier entries. The subclass's
 * overrides record the protected fields, showing that the hooks run after the new value is stored.
 */
using System.Drawing;
using NorteZa.Style;
using Xunit;

namespace NorteZa.Tests
{
    public class StyleTests
    {
        // The caller's own subclass, as a user of the library hands it in; it records what the hooks see.
        class LayerStyle : FeatureLayerStyleClass
        {
            public string SeenField;
            public RenderType SeenType;

            /// <summary>
            /// Reads the stored field rather than the argument, so SeenField proves the value was
            /// saved before the hook ran.
            /// </summary>
            public override void OnFieldString(string Field) { SeenField = _FieldString; }

            public override void OnRenderType(RenderType type) { SeenType = _RenderType; }
        }

        [Fact]
        public void FieldModePairsEachValueWithItsStyleAndKeepsDuplicates()
        {
            IFeatureLayerStyle layer = new LayerStyle();
            IPolylineStyle road = new PolylineStyleClass();
            IPolygonStyle park = new PolygonStyleClass();
            IPointStyle well = new PointStyleClass();
            road.Color = Color.Blue;
            layer.RenderType = RenderType.Field;
            layer.SetStyle("road", road);
            layer.SetStyle("park", park);
            // Reusing road with a different style adds a third entry rather than replacing the
            // first.
            layer.SetStyle("road", well);

            Assert.Equal(3, layer.StyleCount);
            Assert.Equal(new[] { "road", "park", "road" }, new[] { layer.GetFieldValue(0), layer.GetFieldValue(1), layer.GetFieldValue(2) });
            Assert.Same(park, layer.GetStyle(1));
            Assert.Equal(Color.Blue, layer.GetStyle(0).Color);
            Assert.Equal(StyleType.PointStyle, layer.GetStyle(2).Type);
        }

        [Fact]
        public void SimpleModeKeepsOnlyTheLastStyle()
        {
            IFeatureLayerStyle layer = new LayerStyle();
            IStyle last = new PointStyleClass();
            layer.RenderType = RenderType.Field;
            layer.SetStyle("road", new PolylineStyleClass());
            layer.SetStyle("park", new PolygonStyleClass());
            layer.RenderType = RenderType.Simple;
            Assert.Equal(2, layer.StyleCount);
            // An empty value is accepted, and the later call with x replaces it.
            layer.SetStyle("", new PolygonStyleClass());
            layer.SetStyle("x", last);

            Assert.Equal(1, layer.StyleCount);
            Assert.Same(last, layer.GetStyle(0));
            Assert.Equal("x", layer.GetFieldValue(0));
        }

        [Fact]
        public void HooksSeeTheValueAlreadyStored()
        {
            LayerStyle style = new LayerStyle();
            IFeatureLayerStyle layer = style;
            layer.FieldString = "Kind";
            layer.RenderType = RenderType.Field;

            Assert.Equal("Kind", style.SeenField);
            Assert.Equal(RenderType.Field, style.SeenType);
        }
    }
}
