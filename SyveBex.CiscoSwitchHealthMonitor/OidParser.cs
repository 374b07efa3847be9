/*
 * Reads a tab-separated text file of description and OID pairs into a dictionary keyed by OID.
 * Each call to Load reads the whole file as ASCII. Lines that are blank, or that start with '#'
 * after trimming, are skipped.
 */
namespace SyveBex.CiscoSwitchHealthMonitor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public sealed class OidParser
    {
        private const Char CommentChar = '#';

        private readonly String filename;

        public OidParser(String filename)
        {
            this.filename = filename;
        }

        public IEnumerable<KeyValuePair<String, String>> Load()
        {
            var values = new Dictionary<String, String>();

            foreach (var line in File.ReadAllLines(filename, Encoding.ASCII))
            {
                var trimmedLine = line.Trim();

                if (trimmedLine.Length == 0)
                {
                    continue;
                }

                if (trimmedLine[0] == CommentChar)
                {
                    continue;
                }

                String oidString = null, description = null;

                // The first non-empty tab token becomes the description, the second becomes the
                // OID, and any later tokens are ignored. Empty tokens from repeated tabs are
                // skipped, but a token of only spaces passes the length check and trims to an
                // empty string.
                var tokens = trimmedLine.Split('\t');

                foreach (var token in tokens)
                {
                    if (token.Length == 0)
                    {
                        continue;
                    }

                    if (description == null)
                    {
                        description = token.Trim();
                    }
                    else if (oidString == null)
                    {
                        oidString = token.Trim();
                    }
                }

                // Lines with fewer than two tokens are dropped. Dictionary.Add throws
                // ArgumentException if the same OID appears twice.
                if (description != null && oidString != null)
                {
                    values.Add(RemoveQuotes(oidString), RemoveQuotes(description));
                }
            }

            return values;
        }

        /// <summary>
        /// Strips at most one double quote from each end, so a quoted value loses its surrounding
        /// quotes and a lone quote becomes an empty string.
        /// </summary>
        private static String RemoveQuotes(String input)
        {
            var result = input;

            if (result.Length > 0 && result[0] == '\"')
            {
                result = result.Substring(1);
            }

            if (result.Length > 0 && result[result.Length - 1] == '\"')
            {
                result = result.Substring(0, result.Length - 1);
            }

            return result;
        }
    }
}
