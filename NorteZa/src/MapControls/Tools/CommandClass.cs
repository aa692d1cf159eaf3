namespace NorteZa.MapControls.Tools
{
    /// <summary>
    /// A one-off action on a map control: Execute hands it the control and runs OnClick.
    /// </summary>
    public abstract class CommandClass
    {
        protected MapControl Map;

        protected virtual void OnClick()
        { }

        public void Execute(MapControl map)
        {
            Map = map;
            OnClick();
        }
    }
}
