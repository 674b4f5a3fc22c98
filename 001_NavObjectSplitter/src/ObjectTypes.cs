/*
 * Maps object type names to ordinals, offering case-insensitive lookup that returns the stored
 * spelling. It also provides the comma-joined form that Configuration saves and later splits again
 * to rebuild the ordinals.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace NavObjectSplitter
{
    public class ObjectTypes : Dictionary<string, int>
    {
        public static string UnknownObjectType { get { return "Unknown"; } }

        /// <summary>
        /// Returns null when no stored type matches.
        /// </summary>
        public string Parse(string objectTypeToParse)
        {
            string output = null;
            TryParse(objectTypeToParse, out output);
            return output;
        }

        /// <summary>
        /// Scans every key and compares lowercased names, so "CODEUNIT" yields "Codeunit". When
        /// nothing matches, it returns false and leaves the output null.
        /// </summary>
        public bool TryParse(string objectTypeToParse, out string returnObjectType)
        {
            returnObjectType = null;
            foreach (KeyValuePair<string, int> objectType in this)
            {
                if (objectType.Key.ToLowerInvariant() == objectTypeToParse.ToLowerInvariant())
                {
                    returnObjectType = objectType.Key;
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            StringBuilder returnString = new StringBuilder();
            foreach (KeyValuePair<string, int> objectType in this)
            {
                returnString.AppendFormat("{0},", objectType.Key);
            }
            // Drops the trailing comma; an empty dictionary has none and gives an empty string.
            if (returnString.Length > 0)
            {
                returnString = returnString.Remove(returnString.Length - 1, 1);
            }
            return returnString.ToString();
        }
    }
}
