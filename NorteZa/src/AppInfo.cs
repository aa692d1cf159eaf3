using NorteZa.Carto;

namespace NorteZa
{
    public static class AppInfo
    {
        /// <summary>
        /// The feature last highlighted with the select tool's "V"; its "X" sets it back to null.
        /// </summary>
        public static IFeature SelectedFeature;
    }
}
