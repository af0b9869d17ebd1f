// Stand-in for Translatable.TranslatorCommentAttribute: a hint for translators.
using System;

namespace Translatable
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslatorCommentAttribute : Attribute
    {
        public TranslatorCommentAttribute(string comment)
        {
            Comment = comment;
        }

        public string Comment { get; }
    }
}
