/*
 * Holds a regular-expression pattern and a help message for a string field. Both are fixed at
 * construction.
 */
using UnityEngine;

namespace Altevel
{
    /// <summary>A RegularExpression Attributes (for string fields).</summary>
    public class RegexAttribute : PropertyAttribute
    {
        public readonly string Pattern;
        public readonly string HelpMessage;

        public RegexAttribute(string pattern, string helpMessage)
        {
            this.Pattern = pattern;
            this.HelpMessage = helpMessage;
        }
    }
}
