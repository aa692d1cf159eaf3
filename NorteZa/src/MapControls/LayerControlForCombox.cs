/*
 * A drop-down filled from a MapControl's layers when Map is set; item i is the Caption of layer i,
 * so SelectedIndex is also the layer index that GetLayer uses.
 */
using System;
using System.Windows.Forms;
using NorteZa.Carto;

namespace NorteZa.MapControls
{
    /// <summary>
    /// A drop-down list of the map's layers by caption; LayerSelect fires when one is picked.
    /// </summary>
    public class LayerControlForCombox : ComboBox
    {
        protected internal MapControl _Map;

        public event TreeViewEventHandler LayerSelect;

        public LayerControlForCombox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public MapControl Map
        {
            set
            {
                _Map = value;
                // Items are rebuilt only here, so layers added or removed later appear only once
                // Map is set again.
                Items.Clear();
                for (int i = 0; i < _Map.Map.LayerCount; i++)
                {
                    Items.Add(_Map.Map.GetLayer(i).Caption);
                }
            }
        }

        public ILayer GetLayer()
        {
            return _Map.Map.GetLayer(SelectedIndex);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Skips -1, which the list reports when nothing is picked, such as after Items.Clear.
            if (SelectedIndex >= 0 && LayerSelect != null)
            {
                // The handler receives the caption as the node's Text.
                LayerSelect(this, new TreeViewEventArgs(new TreeNode(Items[SelectedIndex].ToString())));
            }
        }
    }
}
