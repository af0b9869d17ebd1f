// Stand-in for Translatable.ContextAttribute: the translation context of a text.
using System;

namespace Translatable
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ContextAttribute : Attribute
    {
        public ContextAttribute(string context)
        {
            Context = context;
        }

        public string Context { get; }
    }
}
