using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Reads switches of the form /Name and /Name=value; names ignore case, and a later switch of the same name wins.
    /// </summary>
    public class CommandLineParser
    {
        private readonly Dictionary<string, string> _arguments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(string[] args)
        {
            foreach (var arg in args)
            {
                if (!arg.StartsWith("/"))
                    continue;

                var separator = arg.IndexOf('=');
                if (separator < 0)
                    _arguments[arg.Substring(1)] = "";
                else
                    _arguments[arg.Substring(1, separator - 1)] = arg.Substring(separator + 1);
            }
        }

        public bool HasArgument(string name)
        {
            return _arguments.ContainsKey(name);
        }

        /// <summary>
        /// True only when the switch has a non-empty value.
        /// </summary>
        public bool HasArgumentWithValue(string name)
        {
            return !string.IsNullOrEmpty(GetArgument(name));
        }

        /// <summary>
        /// The switch's value; empty when the switch is missing or has none.
        /// </summary>
        public string GetArgument(string name)
        {
            return _arguments.TryGetValue(name, out var value) ? value : "";
        }
    }
}
