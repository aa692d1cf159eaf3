/*
 * Drives the map program end to end. Each map test opens the main window on three small layer
 * files written to the temp folder, works its menus and map control by code, and checks the
 * extent, rendered pixels and message-box texts. Helpers turn map coordinates into screen points,
 * fake a left click through the protected OnMouseDown, snapshot the control to a bitmap, and catch
 * message boxes with a timer. Other tests check file reading, the buffered spatial search and the
 * map-to-screen transform. Parallel runs are turned off because tests share the layer files, the
 * static AppInfo selection and the open-forms list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.MapControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorteZa.Tests
{
    public class MapTests
    {
        /// <summary>
        /// CreateDirectory returns the folder even when it already exists, so reruns reuse it and
        /// Layer overwrites the files.
        /// </summary>
        static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "NorteZaTests")).FullName;

        /// <summary>
        /// Layer format as written here: the geometry type, then the field names split by
        /// semicolons, then one feature per line as its values followed by space-separated x y
        /// pairs.
        /// </summary>
        static string Layer(string name, string text)
        {
            string path = Path.Combine(Dir, name + ".txt");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Order matters: tests reach layers by index, parks 0, points 1 and roads 2. Together the
        /// features span x 0 to 200 and y 20 to 200, the extent the full-view test expects.
        /// </summary>
        static readonly string[] Files =
        {
            Layer("parks", "Polygon\nName\nPark;100 120 200 120 200 200 100 200\n"),
            Layer("points", "Point\nName\nWell;20 20\nTower;150 150\n"),
            Layer("roads", "Polyline\nName;Kind\nMain;road;0 100 200 100\n"),
        };

        // The main window as the program starts it; its map is its first control.
        static FrmMain Start(out MapControl map)
        {
            FrmMain frm = new FrmMain(Files);
            frm.Show();
            map = (MapControl)frm.Controls[0];
            return frm;
        }

        /// <summary>
        /// OnMouseDown is protected, so reflection invokes it directly. The map reacts as to a real
        /// left click at that pixel, with no message loop.
        /// </summary>
        static void Tap(MapControl map, double x, double y)
        {
            Point at = map.MapToScreen(x, y);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        // What the map control shows.
        static Bitmap Shot(MapControl map)
        {
            Bitmap shot = new Bitmap(map.Width, map.Height);
            map.DrawToBitmap(shot, new Rectangle(0, 0, map.Width, map.Height));
            return shot;
        }

        /// <summary>
        /// Takes a fresh snapshot on each call, so it reflects the latest redraw; the bitmap is
        /// disposed once the one pixel is read.
        /// </summary>
        static Color Pixel(MapControl map, double x, double y)
        {
            Point at = map.MapToScreen(x, y);
            using (Bitmap shot = Shot(map))
            {
                return shot.GetPixel(at.X, at.Y);
            }
        }

        // Runs the action and closes each message box that it shows, giving back their texts.
        static List<string> Boxes(Action action)
        {
            // The WinForms timer ticks on this thread, so it still fires while the message box
            // runs its modal loop. Closing the box lets action return. Boxes shown after action
            // ends are not caught.
            List<string> texts = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    // ToList copies the matches first, because closing a form changes
                    // Application.OpenForms while it is being walked. The text comes from the
                    // box's private field.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        static IFeatureLayer GetLayer(MapControl map, int index)
        {
            return (IFeatureLayer)map.Map.GetLayer(index);
        }

        /// <summary>
        /// An empty envelope is set first, so the first menu item must rebuild the full extent from
        /// the layers.
        /// </summary>
        [Fact]
        public void FullRestoresTheWholeMap()
        {
            MapControl map;
            using (FrmMain frm = Start(out map))
            {
                EnvelopeClass small = new EnvelopeClass();
                map.Map.Envelope = small;
                frm.Menu.MenuItems[0].PerformClick();

                IEnvelope env = map.Map.Envelope;
                Assert.Equal(new double[] { 0, 20, 200, 200 }, new[] { env.XMin, env.YMin, env.XMax, env.YMax });
                // 150,180 lies inside the park, so a non-white pixel there shows the map was
                // redrawn at the restored extent.
                Assert.NotEqual(Color.White.ToArgb(), Pixel(map, 150, 180).ToArgb());
            }
        }

        /// <summary>
        /// With the second menu item active, a tap at 25,30 is about 11 units from Well. 150,150 is
        /// on Tower and inside Park, which is listed first because parks is layer 0. 20,180 is at
        /// least 80 units from every feature, so no box shows.
        /// </summary>
        [Fact]
        public void InfoShowsTheNameOfEachFeatureNearTheTap()
        {
            MapControl map;
            using (FrmMain frm = Start(out map))
            {
                frm.Menu.MenuItems[1].PerformClick();

                Assert.Equal(new[] { "Name: Well" }, Boxes(() => Tap(map, 25, 30)));
                Assert.Equal(new[] { "Name: Park", "Name: Tower" }, Boxes(() => Tap(map, 150, 150)));
                Assert.Empty(Boxes(() => Tap(map, 20, 180)));
            }
        }

        /// <summary>
        /// A tap in this mode shows one panel: a combo of nearby features, then an apply button and
        /// a clear button.
        /// </summary>
        [Fact]
        public void SelectListsNearbyFeaturesHighlightsAndClears()
        {
            MapControl map;
            using (FrmMain frm = Start(out map))
            {
                frm.Menu.MenuItems[2].PerformClick();
                Tap(map, 150, 150);
                Panel panel = frm.Controls.OfType<Panel>().Single();
                ComboBox cmb = (ComboBox)panel.Controls[0];
                Assert.True(panel.Visible);
                // Each entry names the layer and the feature's Name value, in layer order.
                Assert.Equal(new object[] { "Layer: parks Name: Park", "Layer: points Name: Tower" }, cmb.Items.Cast<object>());

                cmb.SelectedIndex = 1;
                ((Button)panel.Controls[1]).PerformClick();
                // Field 0 is Name, so this checks that the chosen combo entry became the
                // selection.
                Assert.Equal("Tower", AppInfo.SelectedFeature.GetValue(0));
                // 128,255,255 is the highlight drawn over the selected Tower; after clearing, the
                // plain red symbol shows again.
                Assert.Equal(Color.FromArgb(128, 255, 255).ToArgb(), Pixel(map, 150, 150).ToArgb());
                Assert.False(panel.Visible);

                // The second tap fills the list again, so clearing is tested with items present.
                Tap(map, 150, 150);

                ((Button)panel.Controls[2]).PerformClick();
                Assert.Null(AppInfo.SelectedFeature);
                Assert.Equal(Color.Red.ToArgb(), Pixel(map, 150, 150).ToArgb());
                Assert.Empty(cmb.Items);

                // Switching to the info tool removes the panel from the form altogether.
                frm.Menu.MenuItems[1].PerformClick();
                Assert.Empty(frm.Controls.OfType<Panel>());
            }
        }

        [Fact]
        public void LayerListShowsEveryLayerAndRemovesTheChosenOne()
        {
            MapControl map;
            using (FrmMain main = Start(out map))
            using (FrmLayerList frm = new FrmLayerList())
            {
                // Fills the list from the map's layers: the name first, with the file path in the
                // third column.
                frm.InitLayers(map);
                frm.Show();
                ListView list = (ListView)frm.Controls[0];
                Assert.Equal(new[] { "parks", "points", "roads" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(Files[1], list.Items[1].SubItems[2].Text);

                // With nothing selected, remove shows a box starting with "error: " and keeps all
                // three layers.
                Assert.StartsWith("error: ", Boxes(() => frm.Menu.MenuItems[0].PerformClick()).Single());
                Assert.Equal(3, map.Map.LayerCount);

                list.Items[1].Selected = true;
                frm.Menu.MenuItems[0].PerformClick();
                Assert.Equal(new[] { "parks", "roads" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                // After removing layer 1, roads moves down to index 1.
                Assert.Equal("roads", map.Map.GetLayer(1).Name);
                Assert.Equal(2, map.Map.LayerCount);
            }
        }

        /// <summary>
        /// Combo index 2 picks roads. Label combo index 2 gives LabelFieldIndex 1, one entry ahead
        /// of the field list. Visibility index 0 means hidden.
        /// </summary>
        [Fact]
        public void LayerPropertiesSubmitWritesTheLayer()
        {
            MapControl map;
            using (FrmMain main = Start(out map))
            using (FrmLayers frm = new FrmLayers(map))
            {
                frm.Show();
                Assert.Equal(map.Map.MapScale.ToString("G"), frm.Controls["txtCurrentScale"].Text);
                Assert.Equal("Please select a layer", Boxes(() => frm.Menu.MenuItems[0].PerformClick()).Single());
                Assert.Equal("roads", GetLayer(map, 2).Caption);

                ((ComboBox)frm.Controls["layerControlForCombox1"]).SelectedIndex = 2;
                frm.Controls["txtName"].Text = "Streets";
                ((ComboBox)frm.Controls["Cmblabel"]).SelectedIndex = 2;
                ((ComboBox)frm.Controls["cmbVisible"]).SelectedIndex = 0;
                frm.Controls["txtLayerMaxScale"].Text = "500";
                frm.Controls["txtLayerMinScale"].Text = "2";
                frm.Controls["txtLabelMaxScale"].Text = "300";
                frm.Controls["txtLabelMinScale"].Text = "";
                // One empty scale box stops the whole submit, so the caption stays roads.
                Assert.Equal("Please enter a number for each scale", Boxes(() => frm.Menu.MenuItems[0].PerformClick()).Single());
                Assert.Equal("roads", GetLayer(map, 2).Caption);
                frm.Controls["txtLabelMinScale"].Text = "1";
                // A successful submit still shows exactly one box.
                Assert.Single(Boxes(() => frm.Menu.MenuItems[0].PerformClick()));

                IFeatureLayer layer = GetLayer(map, 2);
                Assert.Equal("Streets", layer.Caption);
                Assert.Equal(1, layer.LabelFieldIndex);
                Assert.False(layer.Visible);
                Assert.Equal(new double[] { 500, 2, 300, 1 }, new[] { layer.MaxVisibleScale, layer.MinVisibleScale, layer.MaxLabelVisibleScale, layer.MinLabelVisibleScale });
            }
        }

        /// <summary>
        /// 180,180 lies only in the park, so once layer 0 is hidden and redrawn the pixel shows the
        /// white background.
        /// </summary>
        [Fact]
        public void MapDrawsVisibleLayersOnly()
        {
            MapControl map;
            using (FrmMain frm = Start(out map))
            {
                Assert.NotEqual(Color.White.ToArgb(), Pixel(map, 180, 180).ToArgb());
                GetLayer(map, 0).Visible = false;
                map.MapRefresh();
                Assert.Equal(Color.White.ToArgb(), Pixel(map, 180, 180).ToArgb());
            }
        }

        /// <summary>
        /// Buffer is 20 units. 20,35 is 15 from Well and 20,45 is 25 away. 50,115 is 15 above the
        /// road and 50,125 is 25 above it. 300,100 is 100 past the road's end. 150,160 is inside
        /// the park, 150,105 is 15 below its edge at 120, and 150,95 is 25 below.
        /// </summary>
        [Theory]
        [InlineData(1, 20, 35, 1)]
        [InlineData(1, 20, 45, 0)]
        [InlineData(2, 50, 115, 1)]
        [InlineData(2, 50, 125, 0)]
        [InlineData(2, 300, 100, 0)]
        [InlineData(0, 150, 160, 1)]
        [InlineData(0, 150, 105, 1)]
        [InlineData(0, 150, 95, 0)]
        public void SearchFindsFeaturesWithinTheBuffer(int file, double x, double y, int found)
        {
            IFeatureClass fc = new FeatureClassClass(Files[file]);
            ISpatialFilter filter = new SpatialFilterClass();
            IPoint pt = new PointClass();
            pt.X = x;
            pt.Y = y;
            filter.Geometry = pt;
            filter.Buffer = 20;
            IFeatureCursor cursor = fc.Search(filter);
            // Counts the features the cursor yields until Next returns null.
            int count = 0;
            while (cursor.Next() != null) count++;
            Assert.Equal(found, count);
        }

        /// <summary>
        /// Roads has two fields, Name and Kind. FindField gives -1 for an unknown name. The first
        /// feature is a polyline whose second vertex is at x 200.
        /// </summary>
        [Fact]
        public void ReadsGeometryFieldsAndValuesOfALayerFile()
        {
            IFeatureClass fc = new FeatureClassClass(Files[2]);
            Assert.Equal(2, fc.Fields.FieldCount);
            Assert.Equal("Kind", fc.Fields.GetField(1).Name);
            Assert.Equal(1, fc.Fields.FindField("Kind"));
            Assert.Equal(-1, fc.Fields.FindField("Missing"));

            IFeature road = fc.Search(null).Next();
            IPointCollection line = (IPointCollection)road.Shape;
            Assert.Equal(GeometryType.Polyline, road.Shape.Type);
            Assert.Equal("road", road.GetValue(1));
            Assert.Equal(200, line.GetPoint(1).X);

            IFeatureClass points = new FeatureClassClass(Files[1]);
            // The first feature of points is Well at 20,20.
            IPoint tower = (IPoint)points.Search(null).Next().Shape;
            Assert.Equal(new double[] { 20, 20 }, new[] { tower.X, tower.Y });
        }

        /// <summary>
        /// A 100 by 100 envelope in a 200 by 100 control gives scale 1. The view is centred, so map
        /// 50,50 lands at pixel 100,50. y is flipped, so map 0,100 lands at 50,0. Pixel 150,100
        /// maps back to 100,0.
        /// </summary>
        [Fact]
        public void TransformCentresTheEnvelopeAtMapScale()
        {
            using (MapControl map = new MapControl())
            {
                map.Size = new Size(200, 100);
                EnvelopeClass env = new EnvelopeClass();
                IEnvelope view = env;
                view.XMax = 100;
                view.YMax = 100;
                map.Map.Envelope = env;

                Assert.Equal(1, map.Map.MapScale);
                Assert.Equal(new Point(100, 50), map.MapToScreen(50, 50));
                Assert.Equal(new Point(50, 0), map.MapToScreen(0, 100));
                IPoint pt = map.PointToMapPoint(150, 100);
                Assert.Equal(new double[] { 100, 0 }, new[] { pt.X, pt.Y });
            }
        }

        /// <summary>
        /// These limits are expected to lie on either side of the current scale: a minimum of 1000
        /// and a maximum of 0.001 each hide Well. A label minimum of 1000 hides the Name label once
        /// LabelFieldIndex is 0.
        /// </summary>
        [Fact]
        public void ScaleLimitsHideLayersAndLabels()
        {
            MapControl map;
            using (FrmMain frm = Start(out map))
            {
                IFeatureLayer points = GetLayer(map, 1);
                points.MinVisibleScale = 1000;
                map.MapRefresh();
                Assert.Equal(Color.White.ToArgb(), Pixel(map, 20, 20).ToArgb());
                points.MinVisibleScale = 0;
                points.MaxVisibleScale = 0.001;
                map.MapRefresh();
                Assert.Equal(Color.White.ToArgb(), Pixel(map, 20, 20).ToArgb());

                points.MaxVisibleScale = 0;
                points.LabelFieldIndex = 0;
                points.MinLabelVisibleScale = 1000;
                map.MapRefresh();
                Assert.Equal(0, LabelInk(map));
                points.MinLabelVisibleScale = 0;
                map.MapRefresh();
                Assert.NotEqual(0, LabelInk(map));
            }
        }

        // Counts the non-white pixels right of the point Well, where its label is drawn.
        static int LabelInk(MapControl map)
        {
            Point at = map.MapToScreen(20, 20);
            using (Bitmap shot = Shot(map))
            {
                int ink = 0;
                // Scans 35 by 12 pixels starting 5 right of the point, which skips the point
                // symbol itself.
                for (int x = at.X + 5; x < at.X + 40; x++)
                    for (int y = at.Y; y < at.Y + 12; y++)
                        if (shot.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) ink++;
                return ink;
            }
        }
    }
}
