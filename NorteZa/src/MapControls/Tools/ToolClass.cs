using System;
using System.Windows.Forms;

namespace NorteZa.MapControls.Tools
{
    /// <summary>
    /// A tool that, while it is the map control's CurrentTool, gets the control's mouse downs.
    /// </summary>
    public abstract class ToolClass
    {
        protected MapControl Map;

        protected virtual void OnMouseDown(object sender, MouseEventArgs e)
        { }

        /// <summary>
        /// Runs when another tool replaces this one.
        /// </summary>
        protected virtual void OnToolUpdated(object sender, EventArgs e)
        { }

        internal void Hook(MapControl map)
        {
            Map = map;
            Map.MouseDown += OnMouseDown;
        }

        internal void Release()
        {
            Map.MouseDown -= OnMouseDown;
            OnToolUpdated(Map, EventArgs.Empty);
        }
    }
}
