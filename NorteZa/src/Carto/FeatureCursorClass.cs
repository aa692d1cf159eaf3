using System.Collections.Generic;

namespace NorteZa.Carto
{
    public interface IFeatureCursor
    {
        void Flush();

        IFeature Next();
    }

    /// <summary>
    /// Walks the features that a search matched; Next gives null after the last.
    /// </summary>
    public class FeatureCursorClass : IFeatureCursor
    {
        protected internal List<IFeature> listFeature = new List<IFeature>();

        protected internal int _Index;

        void IFeatureCursor.Flush()
        {
            _Index = 0;
        }

        IFeature IFeatureCursor.Next()
        {
            return _Index < listFeature.Count ? listFeature[_Index++] : null;
        }
    }
}
