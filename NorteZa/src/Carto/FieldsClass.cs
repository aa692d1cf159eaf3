using System.Collections.Generic;

namespace NorteZa.Carto
{
    public interface IFields
    {
        int FieldCount { get; }

        IField GetField(int Index);

        int FindField(string Name);
    }

    public class FieldsClass : IFields
    {
        protected internal List<IField> listField = new List<IField>();

        int IFields.FieldCount
        {
            get
            {
                return listField.Count;
            }
        }

        IField IFields.GetField(int Index)
        {
            return listField[Index];
        }

        /// <summary>
        /// The index of the field with that exact name, or -1 when there is none.
        /// </summary>
        int IFields.FindField(string Name)
        {
            return listField.FindIndex(delegate(IField field) { return field.Name == Name; });
        }
    }
}
