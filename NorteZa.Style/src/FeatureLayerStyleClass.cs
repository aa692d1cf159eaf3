/*
 * Maps field values to styles for a feature layer by keeping two parallel lists, where entry i of
 * listString pairs with entry i of listStyle. Writes through the interface go to virtual hooks:
 * setting FieldString or RenderType stores the value and then calls OnFieldString or OnRenderType,
 * which do nothing here, and SetStyle passes its arguments to OnSetStyle. Subclasses change the
 * behaviour by overriding these hooks.
 */
using System.Collections.Generic;

namespace NorteZa.Style
{
    public interface IFeatureLayerStyle : IStyle
    {
        string FieldString { get; set; }

        int StyleCount { get; }

        string GetFieldValue(int StyleIndex);

        IStyle GetStyle(int StyleIndex);

        RenderType RenderType { get; set; }

        void SetStyle(string FieldValue, IStyle Style);
    }

    public abstract class FeatureLayerStyleClass : StyleClass, IFeatureLayerStyle
    {
        protected internal string _FieldString;

        string IFeatureLayerStyle.FieldString
        {
            get
            {
                return _FieldString;
            }
            set
            {
                _FieldString = value;

                OnFieldString(value);
            }
        }

        /// <summary>
        /// Each entry here belongs with the listStyle entry at the same index, so both lists must
        /// grow or be replaced together.
        /// </summary>
        protected internal List<string> listString = new List<string>();

        protected internal List<IStyle> listStyle = new List<IStyle>();

        public virtual void OnRenderType(RenderType type)
        { }

        public virtual void OnFieldString(string Field)
        { }

        /// <summary>
        /// In Simple mode, which is the default because Simple is the enum's zero value, both lists
        /// are replaced first, so exactly one pair remains after any number of calls. In Field mode
        /// pairs are appended with no check for a repeated FieldValue.
        /// </summary>
        public virtual void OnSetStyle(string FieldValue, IStyle Style)
        {
            if (_RenderType == RenderType.Simple)
            {
                listString = new List<string>();

                listStyle = new List<IStyle>();
            }

            listString.Add(FieldValue);

            listStyle.Add(Style);
        }

        int IFeatureLayerStyle.StyleCount
        {
            get
            {
                return listStyle.Count;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when StyleIndex is negative or not less than
        /// StyleCount.
        /// </summary>
        string IFeatureLayerStyle.GetFieldValue(int StyleIndex)
        {
            return listString[StyleIndex];
        }

        IStyle IFeatureLayerStyle.GetStyle(int StyleIndex)
        {
            return listStyle[StyleIndex];
        }

        protected internal RenderType _RenderType;

        RenderType IFeatureLayerStyle.RenderType
        {
            get
            {
                return _RenderType;
            }
            set
            {
                _RenderType = value;

                OnRenderType(value);
            }
        }

        void IFeatureLayerStyle.SetStyle(string FieldValue, IStyle Style)
        {
            OnSetStyle(FieldValue, Style);
        }


    }
}
