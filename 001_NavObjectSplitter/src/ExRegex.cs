/*
 * Regex that also keeps its pattern text in Expression, so Configuration.Save can write each
 * compiled pattern back as a string.
 */
using System.Text.RegularExpressions;

namespace NavObjectSplitter
{
    public class ExRegex : Regex
    {
        public string Expression { get; set; }

        public ExRegex(string pattern) : base(pattern)
        {
            Expression = pattern;
        }

        public ExRegex(string pattern, RegexOptions options) : base(pattern, options)
        {
            Expression = pattern;
        }
    }
}
