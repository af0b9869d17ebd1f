// Stand-in for Translatable.ITranslatable: marks a class whose string properties are translatable texts.
namespace Translatable
{
    public interface ITranslatable
    {
    }
}
