/*
 * Base for launch conditions that need translated messages: the constructor builds one
 * LaunchConditionTranslation from the factory, and each subclass implements CheckCondition.
 */
using taldario.PDFCreator.Setup.GUI.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public abstract class LaunchConditionBase : ILaunchCondition
    {
        protected LaunchConditionTranslation Translation { get; set; }

        protected LaunchConditionBase(ITranslationFactory translationFactory)
        {
            Translation = translationFactory.CreateTranslation<LaunchConditionTranslation>();
        }

        public abstract ExitReason CheckCondition(bool isInteractive);
    }
}
