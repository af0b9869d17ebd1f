// Stand-in for Translatable.ITranslationFactory: creates translation objects.
namespace Translatable
{
    public interface ITranslationFactory
    {
        T CreateTranslation<T>() where T : ITranslatable, new();
    }
}
