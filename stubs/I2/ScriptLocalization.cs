// Stand-in for I2 Localization (I2.Loc): terms are read from Localization.txt beside the program,
// one "term=text" a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        static Dictionary<string, string> _terms;

        /// <summary>The term's text, or null when the term is absent.</summary>
        public static string Get(string term)
        {
            if (_terms == null) {
                _terms = new Dictionary<string, string>();
                foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))) {
                    var split = line.IndexOf('=');
                    if (split > 0) _terms[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            string text;
            return _terms.TryGetValue(term, out text) ? text : null;
        }
    }
}
