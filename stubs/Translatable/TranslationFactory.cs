// Stand-in for the Translatable factory: with no translation files, a translation is the class's built-in English texts.
namespace Translatable
{
    public class TranslationFactory : ITranslationFactory
    {
        public T CreateTranslation<T>() where T : ITranslatable, new()
        {
            return new T();
        }
    }
}
