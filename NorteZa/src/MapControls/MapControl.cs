/*
 * Renders the Map into an off-screen bitmap and copies that bitmap on each paint, so repaints are
 * cheap and anything drawn over the map stays until the next full render. MapRefresh walks the
 * layers in order, skips hidden or out-of-scale ones, and draws each feature by its type, with an
 * optional label at its first vertex; each drawing call runs at once on the buffer and then
 * invalidates. MapToScreen and PointToMapPoint convert between map units and pixels around the
 * Envelope's centre, and OnResize keeps the Map's size in step so that MapScale stays right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools;

namespace NorteZa.MapControls
{
    /// <summary>
    /// Shows the Map: MapRefresh draws every layer into a back buffer, and the Draw methods draw over
    /// that buffer until the next MapRefresh. The current tool gets the control's mouse downs.
    /// </summary>
    public class MapControl : Control
    {
        protected internal Map _Map = new Map();

        /// <summary>
        /// MapRefresh disposes and replaces this bitmap each time it runs; OnPaint copies it to the
        /// screen.
        /// </summary>
        protected internal Bitmap _Buffer;

        protected internal ToolClass _CurrentTool;

        public Map Map
        {
            get
            {
                return _Map;
            }
        }

        /// <summary>
        /// The tool that it replaces is told first, through its OnToolUpdated.
        /// </summary>
        public ToolClass CurrentTool
        {
            set
            {
                // Release unhooks the old tool's mouse handler, so the replaced tool no longer
                // receives clicks.
                if (_CurrentTool != null) _CurrentTool.Release();
                _CurrentTool = value;
                // A null value leaves no tool hooked.
                if (_CurrentTool != null) _CurrentTool.Hook(this);
            }
        }

        /// <summary>
        /// A layer and its labels are drawn only within their scale limits; a limit of 0 is none.
        /// </summary>
        private bool InScale(double Min, double Max)
        {
            double scale = _Map.MapScale;
            // For example, Min 2 and Max 0 with MapScale 5 passes, while Min 2 and Max 4 fails.
            return scale >= Min && (Max == 0 || scale <= Max);
        }

        public void MapRefresh()
        {
            if (_Buffer != null) _Buffer.Dispose();
            // The size is at least 1x1 because a Bitmap cannot have a zero width or height, which
            // a collapsed control can have.
            _Buffer = new Bitmap(Math.Max(ClientSize.Width, 1), Math.Max(ClientSize.Height, 1));
            Draw(delegate(Graphics g) { g.Clear(BackColor); });
            using (Pen line = new Pen(Color.Blue, 2))
            using (Brush fill = new SolidBrush(Color.FromArgb(96, 0, 160, 0)))
            {
                for (int i = 0; i < _Map.LayerCount; i++)
                {
                    IFeatureLayer layer = _Map.GetLayer(i) as IFeatureLayer;
                    // Later layers in the list paint over earlier ones.
                    if (!layer.Visible || !InScale(layer.MinVisibleScale, layer.MaxVisibleScale)) continue;
                    bool labels = layer.LabelFieldIndex >= 0 && InScale(layer.MinLabelVisibleScale, layer.MaxLabelVisibleScale);
                    IFeatureCursor cursor = (layer.Class as IFeatureClass).Search(null);
                    for (IFeature feature = cursor.Next(); feature != null; feature = cursor.Next())
                    {
                        IPoint[] pts = PointCollectionClass.GetPoints(feature.Shape);
                        // The first vertex anchors both the point marker and the label.
                        Point first = MapToScreen(pts[0].X, pts[0].Y);
                        switch (feature.Shape.Type)
                        {
                            case GeometryType.Point:
                                // A 7-pixel square centred on the point: 3 pixels on each side
                                // plus the point's own pixel.
                                DrawPoint(Pens.Black, Brushes.Red, new Rectangle(first.X - 3, first.Y - 3, 7, 7));
                                break;
                            case GeometryType.Polyline:
                                DrawLine(line, pts);
                                break;
                            case GeometryType.Polygon:
                                DrawPolygon(Pens.DarkGreen, fill, pts);
                                break;
                        }
                        if (labels)
                        {
                            string text = Convert.ToString(feature.GetValue(layer.LabelFieldIndex));
                            // The label is drawn straight after its feature, so a later feature
                            // can cover an earlier label.
                            Draw(delegate(Graphics g) { g.DrawString(text, Font, Brushes.Black, first); });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The screen pixel of a map point: the Envelope's centre is the control's centre, at MapScale.
        /// </summary>
        public Point MapToScreen(double x, double y)
        {
            IEnvelope env = _Map.Envelope;
            double scale = _Map.MapScale;
            // Y is subtracted because screen rows grow downward. For example, an Envelope of
            // 0..100 by 0..50 in a 200x100 control gives MapScale 0.5, and map point (100, 50)
            // lands at pixel (200, 0).
            return new Point((int)Math.Round(ClientSize.Width / 2.0 + (x - (env.XMin + env.XMax) / 2) / scale),
                (int)Math.Round(ClientSize.Height / 2.0 - (y - (env.YMin + env.YMax) / 2) / scale));
        }

        public IPoint PointToMapPoint(int x, int y)
        {
            IEnvelope env = _Map.Envelope;
            double scale = _Map.MapScale;
            PointClass pt = new PointClass();
            // This is MapToScreen run backwards without rounding: pixel (200, 0) in that example
            // gives back (100, 50).
            pt._X = (env.XMin + env.XMax) / 2 + (x - ClientSize.Width / 2.0) * scale;
            pt._Y = (env.YMin + env.YMax) / 2 - (y - ClientSize.Height / 2.0) * scale;
            return pt;
        }

        private Point[] MapToScreen(IPoint[] pts)
        {
            return Array.ConvertAll(pts, delegate(IPoint pt) { return MapToScreen(pt.X, pt.Y); });
        }

        private void Draw(Action<Graphics> Paint)
        {
            using (Graphics g = Graphics.FromImage(_Buffer))
            {
                Paint(g);
            }
            // Every call invalidates, and Windows Forms merges pending invalidations, so several
            // draws in a row show at the next paint.
            Invalidate();
        }

        /// <summary>
        /// Rect is in screen pixels.
        /// </summary>
        public void DrawPoint(Pen pen, Brush brush, Rectangle rect)
        {
            Draw(delegate(Graphics g) { g.FillRectangle(brush, rect); g.DrawRectangle(pen, rect); });
        }

        public void DrawPolygon(Pen pen, Brush brush, IPoint[] pts)
        {
            Point[] screen = MapToScreen(pts);
            // The fill goes first so the outline stays on top of the translucent fill.
            Draw(delegate(Graphics g) { g.FillPolygon(brush, screen); g.DrawPolygon(pen, screen); });
        }

        public void DrawLine(Pen pen, IPoint[] pts)
        {
            Draw(delegate(Graphics g) { g.DrawLines(pen, MapToScreen(pts)); });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_Buffer != null) e.Graphics.DrawImage(_Buffer, 0, 0);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Set before MapRefresh, because MapScale divides by this size.
            _Map._Size = ClientSize;
            MapRefresh();
            base.OnResize(e);
        }
    }
}
