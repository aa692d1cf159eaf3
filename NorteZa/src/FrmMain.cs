/*
 * Builds the main window around one MapControl, loads each file it is given as a layer, in order,
 * and routes each menu item to a map action: a command run once, a tool that takes over mouse
 * clicks, or a modal layer dialog after which the map is redrawn.
 */
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.MapControls;

namespace NorteZa
{
    /// <summary>
    /// The map window: the map fills it, and its menu runs the commands, tools and layer forms.
    /// </summary>
    public class FrmMain : System.Windows.Forms.Form
    {
        private MapControl mapControl1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuFull;
        private System.Windows.Forms.MenuItem menuInfo;
        private System.Windows.Forms.MenuItem menuSelect;
        private System.Windows.Forms.MenuItem menuLayers;
        private System.Windows.Forms.MenuItem menuProperties;

        /// <summary>
        /// Opens each layer file in turn and shows the map at its full extent.
        /// </summary>
        public FrmMain(string[] files)
        {
            // Must run first, because it creates mapControl1, which the loop below adds layers to.
            InitializeComponent();
            foreach (string file in files)
            {
                // Layers keep the order of the files, so each later file is painted over the
                // earlier ones.
                mapControl1.Map.AddLayer(new FeatureLayerClass(new FeatureClassClass(file)));
            }
            // MapScale and MapToScreen read Envelope, so it is set to the full extent before the
            // first MapRefresh.
            mapControl1.Map.Envelope = mapControl1.Map.FullEnvelope;
            mapControl1.MapRefresh();
        }

        private void menuFull_Click(object sender, System.EventArgs e)
        {
            new CommandFull().Execute(mapControl1);
        }

        private void menuInfo_Click(object sender, System.EventArgs e)
        {
            // Each click makes a new tool, and setting CurrentTool releases the tool it replaces.
            mapControl1.CurrentTool = new ToolInfoClass();
        }

        /// <summary>
        /// A new tool each time: the one it replaces takes its panel off the form. The tool reads no
        /// layer of its own, so none is given.
        /// </summary>
        private void menuSelect_Click(object sender, System.EventArgs e)
        {
            mapControl1.CurrentTool = new ToolSelected(this, null);
        }

        private void menuLayers_Click(object sender, System.EventArgs e)
        {
            FrmLayerList frm = new FrmLayerList();
            frm.InitLayers(mapControl1);
            frm.ShowDialog();
            // Redraws after the dialog closes so that layer changes made in it show.
            mapControl1.MapRefresh();
        }

        private void menuProperties_Click(object sender, System.EventArgs e)
        {
            new FrmLayers(mapControl1).ShowDialog();
            mapControl1.MapRefresh();
        }

        #region Designer
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFull = new System.Windows.Forms.MenuItem();
            this.menuInfo = new System.Windows.Forms.MenuItem();
            this.menuSelect = new System.Windows.Forms.MenuItem();
            this.menuLayers = new System.Windows.Forms.MenuItem();
            this.menuProperties = new System.Windows.Forms.MenuItem();
            this.mapControl1 = new NorteZa.MapControls.MapControl();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuFull);
            this.mainMenu1.MenuItems.Add(this.menuInfo);
            this.mainMenu1.MenuItems.Add(this.menuSelect);
            this.mainMenu1.MenuItems.Add(this.menuLayers);
            this.mainMenu1.MenuItems.Add(this.menuProperties);
            this.menuFull.Text = "Full";
            this.menuFull.Click += new System.EventHandler(this.menuFull_Click);
            this.menuInfo.Text = "Info";
            this.menuInfo.Click += new System.EventHandler(this.menuInfo_Click);
            this.menuSelect.Text = "Select";
            this.menuSelect.Click += new System.EventHandler(this.menuSelect_Click);
            this.menuLayers.Text = "Layers";
            this.menuLayers.Click += new System.EventHandler(this.menuLayers_Click);
            this.menuProperties.Text = "Properties";
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            // 
            // mapControl1
            // 
            this.mapControl1.BackColor = System.Drawing.Color.White;
            this.mapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapControl1.Name = "mapControl1";
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.mapControl1);
            this.Menu = this.mainMenu1;
            this.Text = "NorteZa";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
