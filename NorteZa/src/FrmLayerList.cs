/*
 * Lists the map's layers in a details view, one row per layer showing its name, caption and data
 * source, and lets the user remove the selected one. InitLayers must be called with the map
 * control before Remove is used, because it stores the control that Remove acts on. Rows are added
 * in layer order, so a row's index equals the layer's index in the map, and Remove relies on that
 * to delete the matching layer.
 */
using NorteZa.MapControls;
using NorteZa.Carto;
using System.Windows.Forms;
using System.IO;
namespace NorteZa
{
    public enum PicType
    { 
        Point,Polyline,Polygon
    }
    public class FrmLayerList : System.Windows.Forms.Form
    {
        private MapControl _mapCtrl;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ListView lvLayers;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colCaption;
        private System.Windows.Forms.ColumnHeader colPath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FrmLayerList()
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
        }

        /// <summary>
        /// Removes the first selected row and then the map layer at the same index. With nothing
        /// selected, SelectedIndices[0] throws and the error text is shown instead. Because the row
        /// and the layer go together, the list and the map stay index-aligned for later removals.
        /// </summary>
        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            try
            {
                int index = lvLayers.SelectedIndices[0];
                lvLayers.Items.RemoveAt(index);
                _mapCtrl.Map.RemoveAtLayer(index) ;
            }
            catch(System.Exception ex)
            {
                MessageBox.Show("error: "+ex.Message);
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        public void InitLayers(MapControl mapCtrl)
        {
            _mapCtrl = mapCtrl;
            // Builds one row per layer. The item text is the layer name, followed by sub-items for
            // the caption and the data source of the layer's class, matching the Name, Caption and
            // Path columns in that order.
            for (int i = 0; i < _mapCtrl.Map.LayerCount; i++)
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                item.Text = _mapCtrl.Map.GetLayer(i).Name;

                System.Windows.Forms.ListViewItem.ListViewSubItem subItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                subItem.Text = _mapCtrl.Map.GetLayer(i).Caption;
                item.SubItems.Add(subItem);

                subItem = new System.Windows.Forms.ListViewItem.ListViewSubItem();
                subItem.Text = _mapCtrl.Map.GetLayer(i).Class.DataSource;
                item.SubItems.Add(subItem);


                lvLayers.Items.Add(item);

            }


        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.lvLayers = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colCaption = new System.Windows.Forms.ColumnHeader();
            this.colPath = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Remove";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Cancel";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // lvLayers
            // 
            this.lvLayers.Columns.Add(this.colName);
            this.lvLayers.Columns.Add(this.colCaption);
            this.lvLayers.Columns.Add(this.colPath);
            this.lvLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLayers.FullRowSelect = true;
            this.lvLayers.Location = new System.Drawing.Point(0, 0);
            this.lvLayers.Name = "lvLayers";
            this.lvLayers.Size = new System.Drawing.Size(240, 268);
            this.lvLayers.TabIndex = 3;
            this.lvLayers.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 80;
            // 
            // colCaption
            // 
            this.colCaption.Text = "Caption";
            this.colCaption.Width = 80;
            // 
            // colPath
            // 
            this.colPath.Text = "Path";
            this.colPath.Width = 85;
            // 
            // FrmLayerList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lvLayers);
            this.Menu = this.mainMenu1;
            this.Text = "FrmLayerList";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
