/*
 * A field's name, read from a layer file's header line and matched exactly by FindField.
 */
namespace NorteZa.Carto
{
    public interface IField
    {
        string Name { get; }
    }

    public class FieldClass : IField
    {
        protected internal string _Name;

        string IField.Name
        {
            get
            {
                return _Name;
            }
        }
    }
}
