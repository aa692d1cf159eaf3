/*
 * Map tool that gathers the features near a tap from all layers into a floating panel with a combo
 * box, a highlight button and a close button. OnMouseDown fills the combo and the parallel list,
 * places the panel near the tap and shows it. The V button refreshes the map, draws the chosen
 * feature's shape over it and stores the feature in AppInfo.SelectedFeature. The X button clears
 * that selection and hides the panel. The panel is built once in the constructor and added to the
 * host form, and OnToolUpdated takes it off the form again and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls.Tools;

namespace NorteZa
{
    public class ToolSelected : ToolClass
    {
        protected IFeatureLayer _layer;
        /// <summary>
        /// StaX and StaY hold the press position inside the panel when a drag starts. isMouseDown
        /// is true between the panel's MouseDown and MouseUp.
        /// </summary>
        protected int StaX;
        protected int StaY;
        protected bool isMouseDown;
        protected System.Windows.Forms.Panel _pl;
        protected System.Windows.Forms.Button _btHighlight;
        protected System.Windows.Forms.Button _btExit;
        protected System.Windows.Forms.Form _frm;
        protected System.Windows.Forms.ComboBox _cmb;
        /// <summary>
        /// Kept parallel to _cmb.Items: entry i is the feature shown as combo item i, and
        /// BtnHighlightClick looks features up by the combo's selected index.
        /// </summary>
        internal List<IFeature> list;
        /// <summary>
        /// The form receives the panel as a child control, so it should be the form hosting the
        /// map. Controls are created here, once per tool instance.
        /// </summary>
        public ToolSelected(System.Windows.Forms.Form frm, IFeatureLayer layer)
        {
            _frm = frm;
            _layer = layer;
            list = new List<IFeature>();
            CreateControls();
        }
        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IPoint t = Map.PointToMapPoint(e.X, e.Y);
            ISpatialFilter _spatialFilter = new SpatialFilterClass();
            _spatialFilter.Geometry = t;
            _spatialFilter.Buffer =20;
            IFeature _feature = null;
            IFeatureCursor _featureCursor = null;
            IFeatureClass _featureClass = null;
            IFeatureLayer _featurelayer = null;
            // A fresh list and a cleared combo on each tap keep the two in step, because each hit
            // is added to both in the same iteration.
            list = new List<IFeature>();
            this._cmb.Items.Clear();
            for (int i = 0; i < Map.Map.LayerCount; i++)
            {
                _featurelayer = Map.Map.GetLayer(i) as IFeatureLayer;
                _featureClass = Map.Map.GetLayer(i).Class as IFeatureClass;
                _featureCursor = _featureClass.Search(_spatialFilter);
                _featureCursor.Flush();
                _feature = _featureCursor.Next();
                while (_feature != null)
                {
                    list.Add(_feature);
                    // The combo text uses the feature's first field value as the name, prefixed
                    // with its layer's caption.
                    this._cmb.Items.Add("Layer: " + _featurelayer.Caption +" Name: "+_feature.GetValue(0).ToString() );
                    _feature = _featureCursor.Next();
                }
            }

            // Place the panel below the tap when it fits, otherwise just above it. With Map.Height
            // 320 and a panel 27 high, a tap at y=100 gives 132 <= 320, so the top goes to 132. A
            // tap at y=300 gives 332, so the top goes to 268.
            if ((e.Y + _pl.Height + 5) <= Map.Height)
            {
                _pl.Location = new System.Drawing.Point(_pl.Location.X, e.Y+ _pl.Height + 5);
            }
            else
            {
                _pl.Location = new System.Drawing.Point(_pl.Location.X, e.Y - _pl.Height - 5);
            }
            // The first hit is preselected. With no hits, the panel is still shown, with an empty
            // combo.
            if (_cmb.Items.Count > 0) this._cmb.SelectedIndex = 0;
            this._pl.Visible = true;
        }
        /// <summary>
        /// Copies the geometry's vertices, read through its point-collection view, into an array
        /// for the polygon and line draw calls.
        /// </summary>
        private IPoint[] getPts(IGeometry geo)
        {
            IPointCollection ptcol = geo as IPointCollection;
            IPoint[] ptsGeo = new IPoint[ptcol.PointCount];
            for (int i = 0; i < ptcol.PointCount; i++)
            {
                ptsGeo[i] = ptcol.GetPoint(i);
            }
            return ptsGeo;
        }
        protected virtual void BtnHighlightClick(object sender, System.EventArgs e)
        {
            if (this._cmb.SelectedIndex == -1) return;
            IFeature f = list[this._cmb.SelectedIndex];
            AppInfo.SelectedFeature = f;
            IGeometry geo = f.Shape;
            // The refresh comes before drawing so the highlight is painted over the redrawn map
            // rather than under it.
            Map.MapRefresh();
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(128, 255, 255));
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, 255, 255));
            switch (geo.Type)
            {
                case GeometryType.Point:
                    IPoint pt = geo as IPoint;
                    System.Drawing.Point map_Point = Map.MapToScreen(pt.X, pt.Y);
                    // A 7x7 square is placed on the point's screen position: for a point at (100,
                    // 50) the rectangle starts at (96, 46) and covers x 96 to 102 and y 46 to 52.
                    Map.DrawPoint(pen, brush, new System.Drawing.Rectangle(map_Point.X - 4, map_Point.Y - 4, 7, 7));
                    break;
                case GeometryType.Polygon:
                    Map.DrawPolygon(pen, brush, this.getPts(geo));
                    break;
                case GeometryType.Polyline:
                    Map.DrawLine(pen, this.getPts(geo));
                    break;

            }
            // The pen and brush are created on each click, so they are disposed here. The panel
            // then hides, leaving the highlight on the map.
            pen.Dispose();
            brush.Dispose();
            _pl.Visible = false;
        }
        protected virtual void BtnExitClick(object sender, System.EventArgs e)
        {
            // Clearing the shared selected feature and refreshing the map removes the highlight
            // drawn by BtnHighlightClick.
            AppInfo.SelectedFeature = null;
            Map.MapRefresh();
            _pl.Visible = false;
            this._cmb.Items.Clear();
        }
        private void CmbSelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        private void CreateControls()
        {
            _pl = new System.Windows.Forms.Panel();
            _btHighlight = new System.Windows.Forms.Button();
            _btExit = new System.Windows.Forms.Button();
            _cmb = new System.Windows.Forms.ComboBox();
            _pl.Width = 240;
            _pl.Height = 27;

            _pl.BackColor = System.Drawing.Color.FromArgb(192, 192, 192);
            _pl.MouseDown += new System.Windows.Forms.MouseEventHandler(panCtrl_MouseDown);
            _pl.MouseMove += new System.Windows.Forms.MouseEventHandler(panCtrl_MouseMove);
            _pl.MouseUp += new System.Windows.Forms.MouseEventHandler(panCtrl_MouseUp);
            _pl.Visible = false;
            _frm.Controls.Add(_pl);
            // Child index 0 puts the panel at the front of the form's z-order, above the other
            // controls such as the map.
            _frm.Controls.SetChildIndex(_pl, 0);

            _cmb.Location = new System.Drawing.Point(3, 3);
            _cmb.Width = 131;
            _cmb.Height = 22;
            _cmb.SelectedIndexChanged += new System.EventHandler(this.CmbSelectedIndexChanged);
            _pl.Controls.Add(_cmb);

            _btHighlight.Text = "V";
            _btHighlight.Location = new System.Drawing.Point(137, 3);
            _btHighlight.Width = 47;
            _btHighlight.Height = 20;
            _btHighlight.Click += new System.EventHandler(this.BtnHighlightClick);
            _pl.Controls.Add(_btHighlight);

            _btExit.Text = "X";
            _btExit.Location = new System.Drawing.Point(190, 3);
            _btExit.Width = 47;
            _btExit.Height = 20;
            _btExit.Click += new System.EventHandler(BtnExitClick);
            _pl.Controls.Add(_btExit);
        }

        /// <summary>
        /// Dragging moves the panel only vertically, by the cursor's offset from where the press
        /// started, and its X is set to 0.
        /// </summary>
        private void panCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (isMouseDown == true)
            {
                _pl.Location = new System.Drawing.Point(0, _pl.Location.Y + (e.Y - StaY));
            }
        }
        private void panCtrl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            StaX = e.X;
            StaY = e.Y;
            isMouseDown = true;
        }
        private void panCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            isMouseDown = false;
        }

        protected override void OnToolUpdated(object sender, System.EventArgs e)
        {
            // The combo, the buttons and the panel are taken off the form. BtnExitClick then
            // clears the selection, refreshes the map and hides the panel.
            _frm.Controls.Remove(_btHighlight);
            _frm.Controls.Remove(_btExit);
            _frm.Controls.Remove(_cmb);
            _frm.Controls.Remove(_pl);
            BtnExitClick(null, null);
        }
    }
}
