/*
 * On a map tap, searches each layer, in map order, for features within a buffer of 20 around the
 * tapped map point. It shows each match's Name field in its own message box.
 */
using System.Windows.Forms;
using NorteZa.MapControls.Tools;
using NorteZa.Carto;
using NorteZa.Geometry;

namespace NorteZa
{
    public class ToolInfoClass : ToolClass
    {
        protected override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ISpatialFilter filter = new SpatialFilterClass();
            filter.Buffer =20;

            filter.Geometry = Map.PointToMapPoint(e.X, e.Y);
            for (int i = 0; i < Map.Map.LayerCount; i++)
            {
                IFeatureClass fc = Map.Map.GetLayer(i).Class as IFeatureClass;
                IFeatureCursor cur = fc.Search(filter);
                cur.Flush();
                IFeature f = cur.Next();
                while (f != null)
                {
                    MessageBox.Show("Name: " + f.GetValue(fc.Fields.FindField("Name")));
                    f = cur.Next();
                }

            }
        }
        
    }
}
