/*
 * Edits the display properties of one feature layer chosen from a layer combo control: caption,
 * label field, visibility, and the visible and label scale ranges. Choosing a layer fires
 * LayerSelect, which stores the layer in lyr and fills the controls from it. Submit parses the
 * four scale boxes and writes every value back to that same layer. On load the form shows the
 * map's current scale in a read-only box as a reference for the scale entries.
 */
using System;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.MapControls;

namespace NorteZa
{
    public class FrmLayers : System.Windows.Forms.Form
    {
        /// <summary>
        /// Map control passed to the constructor; it feeds the layer combo and supplies the current
        /// scale shown on load.
        /// </summary>
        private MapControl _Map;
        /// <summary>
        /// Layer last chosen in the combo; it stays null until a layer is selected, which Submit
        /// checks before writing anything.
        /// </summary>
        private IFeatureLayer lyr;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private LayerControlForCombox layerControlForCombox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox txtName;
        private ComboBox Cmblabel;
        private ComboBox cmbVisible;
        private TextBox txtLayerMaxScale;
        private TextBox txtLayerMinScale;
        private TextBox txtLabelMaxScale;
        private TextBox txtLabelMinScale;
        private Label label8;
        private TextBox txtCurrentScale;
        private System.ComponentModel.IContainer components = null;

        public FrmLayers(MapControl Map)
        {
            InitializeComponent();
            _Map = Map;
            this.layerControlForCombox1.Map = Map;
        }

        private void layerControlForCombox1_LayerSelect(object sender, TreeViewEventArgs e)
        {
            this.lyr = this.layerControlForCombox1.GetLayer() as IFeatureLayer;
            this.txtName.Text = this.lyr.Caption;
            IFeatureClass fc = lyr.Class as IFeatureClass;
            this.Cmblabel.Items.Clear();
            // "Nothing" occupies index 0, so field i appears at item i+1; a LabelFieldIndex of 2
            // selects item 3, and any negative index selects "Nothing".
            this.Cmblabel.Items.Add("Nothing");
            for (int i = 0; i < fc.Fields.FieldCount; i++)
            {
                this.Cmblabel.Items.Add(fc.Fields.GetField(i).Name);
                
            }
            int index = lyr.LabelFieldIndex;
            if (index >= 0)
            {
                this.Cmblabel.SelectedIndex = index + 1;
            }
            else
            {
                this.Cmblabel.SelectedIndex = 0;

            }
 
            // cmbVisible holds False at index 0 and True at index 1, so converting the bool gives
            // 0 or 1 and picks the matching item. Submit reverses this with Convert.ToBoolean on
            // the selected index.
            this.cmbVisible.SelectedIndex = Convert.ToInt32(lyr.Visible);
            this.txtLayerMaxScale.Text = lyr.MaxVisibleScale.ToString();
            this.txtLayerMinScale.Text = lyr.MinVisibleScale.ToString();
            this.txtLabelMaxScale.Text = lyr.MaxLabelVisibleScale.ToString();
            this.txtLabelMinScale.Text = lyr.MinLabelVisibleScale.ToString();
            
        }

        private void menuItem1_Click(object sender, System.EventArgs e)
        {
            if (this.lyr == null)
            {
                MessageBox.Show("Please select a layer");
                return;
            }
            double maxScale, minScale, maxLabelScale, minLabelScale;
            // All four scales are parsed before anything is written, so one bad entry leaves the
            // layer untouched. The caption and label field are set only after this check passes.
            if (!double.TryParse(this.txtLayerMaxScale.Text, out maxScale) || !double.TryParse(this.txtLayerMinScale.Text, out minScale)
                || !double.TryParse(this.txtLabelMaxScale.Text, out maxLabelScale) || !double.TryParse(this.txtLabelMinScale.Text, out minLabelScale))
            {
                MessageBox.Show("Please enter a number for each scale");
                return;
            }
            this.lyr.Caption = this.txtName.Text;

            IFeatureClass fc = lyr.Class as IFeatureClass;
            
            // The label field is looked up again by name rather than by combo position, so the
            // stored index comes from FindField on the layer's field list.
            if (this.Cmblabel.SelectedItem.ToString() == "Nothing")
            {
                lyr.LabelFieldIndex = -1;
            }
            else
            {
                lyr.LabelFieldIndex = fc.Fields.FindField(this.Cmblabel.SelectedItem.ToString());
            }
            this.lyr.Visible = Convert.ToBoolean(cmbVisible.SelectedIndex);
            this.lyr.MaxVisibleScale = maxScale;
            this.lyr.MinVisibleScale = minScale;
            this.lyr.MaxLabelVisibleScale = maxLabelScale;
            this.lyr.MinLabelVisibleScale = minLabelScale;
            MessageBox.Show("Layer" + this.lyr.Caption + ": property setup successful!");
        }
        
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void FrmLayers_Load(object sender, System.EventArgs e)
        {
            if (_Map != null)
            {
                try
                {
                    // The "G" format gives the general numeric form. If reading the scale throws,
                    // the box is left empty instead of the load failing.
                    this.txtCurrentScale.Text = _Map.Map.MapScale.ToString("G");

                }
                catch (System.Exception)
                {
                    this.txtCurrentScale.Text = "";
                   
                }
            }
        
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.layerControlForCombox1 = new NorteZa.MapControls.LayerControlForCombox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.Cmblabel = new System.Windows.Forms.ComboBox();
            this.cmbVisible = new System.Windows.Forms.ComboBox();
            this.txtLayerMaxScale = new System.Windows.Forms.TextBox();
            this.txtLayerMinScale = new System.Windows.Forms.TextBox();
            this.txtLabelMaxScale = new System.Windows.Forms.TextBox();
            this.txtLabelMinScale = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCurrentScale = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Submit";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 

            this.menuItem2.Text = "Close";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // layerControlForCombox1
            // 
            this.layerControlForCombox1.Dock=System.Windows.Forms.DockStyle.Top;
            this.layerControlForCombox1.Location = new System.Drawing.Point(0, 0);
            this.layerControlForCombox1.Name = "layerControlForCombox1";
            this.layerControlForCombox1.Size = new System.Drawing.Size(240, 21);
            this.layerControlForCombox1.TabIndex = 1;
            this.layerControlForCombox1.LayerSelect +=new TreeViewEventHandler(layerControlForCombox1_LayerSelect);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 20);
            this.label1.Text = "Label Field:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 178);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 20);
            this.label2.Text = "Maximize Scale for Label";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 208);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(155, 20);
            this.label3.Text = "Minimize Scale for Label";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 20);
            this.label4.Text = "Display Name:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(99, 20);
            this.label5.Text = "Visible:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(128, 20);
            this.label6.Text = "Maximize Scale:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 149);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(128, 20);
            this.label7.Text = "Minimize Scale:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(108, 28);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(129, 21);
            this.txtName.TabIndex = 16;
            // 
            // Cmblabel
            // 
            this.Cmblabel.Location = new System.Drawing.Point(108, 57);
            this.Cmblabel.Name = "Cmblabel";
            this.Cmblabel.Size = new System.Drawing.Size(129, 22);
            this.Cmblabel.TabIndex = 17;
            // 
            // cmbVisible
            // 
            this.cmbVisible.Items.Add("False");
            this.cmbVisible.Items.Add("True");
            this.cmbVisible.Location = new System.Drawing.Point(108, 88);
            this.cmbVisible.Name = "cmbVisible";
            this.cmbVisible.Size = new System.Drawing.Size(129, 22);
            this.cmbVisible.TabIndex = 18;
            // 
            // txtLayerMaxScale
            // 
            this.txtLayerMaxScale.Location = new System.Drawing.Point(108, 118);
            this.txtLayerMaxScale.Name = "txtLayerMaxScale";
            this.txtLayerMaxScale.Size = new System.Drawing.Size(129, 21);
            this.txtLayerMaxScale.TabIndex = 19;
            // 
            // txtLayerMinScale
            // 
            this.txtLayerMinScale.Location = new System.Drawing.Point(108, 148);
            this.txtLayerMinScale.Name = "txtLayerMinScale";
            this.txtLayerMinScale.Size = new System.Drawing.Size(129, 21);
            this.txtLayerMinScale.TabIndex = 20;
            // 
            // txtLabelMaxScale
            // 
            this.txtLabelMaxScale.Location = new System.Drawing.Point(140, 177);
            this.txtLabelMaxScale.Name = "txtLabelMaxScale";
            this.txtLabelMaxScale.Size = new System.Drawing.Size(97, 21);
            this.txtLabelMaxScale.TabIndex = 21;
            // 
            // txtLabelMinScale
            // 
            this.txtLabelMinScale.Location = new System.Drawing.Point(140, 207);
            this.txtLabelMinScale.Name = "txtLabelMinScale";
            this.txtLabelMinScale.Size = new System.Drawing.Size(97, 21);
            this.txtLabelMinScale.TabIndex = 22;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(3, 236);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(99, 20);
            this.label8.Text = "Current Scale:";
            // 
            // txtCurrentScale
            // 
            this.txtCurrentScale.Location = new System.Drawing.Point(108, 236);
            this.txtCurrentScale.Name = "txtCurrentScale";
            this.txtCurrentScale.ReadOnly = true;
            this.txtCurrentScale.Size = new System.Drawing.Size(129, 21);
            this.txtCurrentScale.TabIndex = 32;
            
            // 
            // FrmLayers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtCurrentScale);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtLabelMinScale);
            this.Controls.Add(this.txtLabelMaxScale);
            this.Controls.Add(this.txtLayerMinScale);
            this.Controls.Add(this.txtLayerMaxScale);
            this.Controls.Add(this.cmbVisible);
            this.Controls.Add(this.Cmblabel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.layerControlForCombox1);
            this.Menu = this.mainMenu1;
            this.Name = "FrmLayers";
            this.Text = "Layer Control";
            this.Load += new System.EventHandler(this.FrmLayers_Load);
            this.ResumeLayout(false);

        }
        #endregion

        
    }
}
