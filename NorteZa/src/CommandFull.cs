/*
 * On click, zooms the map to its full envelope and redraws it.
 */
using NorteZa.MapControls.Tools;
using NorteZa.Carto;
using NorteZa.Geometry;

namespace NorteZa
{
	public class CommandFull:CommandClass
	{
		protected override void OnClick()
		{
			Map myMap = Map.Map;
			myMap.Envelope = myMap.FullEnvelope;
			Map.MapRefresh();
		}
	}
}
