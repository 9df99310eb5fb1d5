// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>
    /// Splits T-SQL into statements and makes the few plain rewrites that SQLite needs; string literals and comments
    /// are left as they are
    /// </summary>
    internal static class SqlText
    {
        private static readonly Regex Prefix = new Regex(@"(?:(?:\[\w+\]|\b\w+)\.)?(?:\[dbo\]|\bdbo)\.", RegexOptions.IgnoreCase);

        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);

        private static readonly Regex Top = new Regex(@"\btop\s*\(?\s*(\d+|@\w+)\s*\)?", RegexOptions.IgnoreCase);

        private static readonly Regex UnicodePrefix = new Regex(@"(?<![\w@#$])[Nn]$");

        /// <summary>
        /// The statements between semicolons, adapted; those with nothing but blanks and comments are skipped
        /// </summary>
        public static List<string> Statements(string pSql)
        {
            List<string> statements = new List<string>();
            StringBuilder statement = new StringBuilder();
            bool empty = true;
            foreach (KeyValuePair<string, bool> segment in Segments(pSql + "\n;"))
            {
                string[] parts = segment.Value ? segment.Key.Split(';') : new[] { segment.Key };
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i > 0)
                    {
                        if (!empty)
                        {
                            statements.Add(Adapt(statement.ToString()));
                        }
                        statement.Clear();
                        empty = true;
                    }
                    statement.Append(parts[i]);
                    empty &= segment.Value ? parts[i].Trim().Length == 0 : segment.Key[0] != '\'';
                }
            }
            return statements;
        }

        /// <summary>
        /// The adaptations: database and dbo prefixes dropped (all tables live in one file), isnull( → ifnull(,
        /// top N → limit N at the end of the statement, N'…' → '…'
        /// </summary>
        private static string Adapt(string pStatement)
        {
            List<KeyValuePair<string, bool>> segments = Segments(pStatement);
            StringBuilder result = new StringBuilder();
            string limit = null;
            for (int i = 0; i < segments.Count; i++)
            {
                string text = segments[i].Key;
                if (segments[i].Value)
                {
                    text = Prefix.Replace(text, string.Empty);
                    text = IsNull.Replace(text, "ifnull(");
                    text = Top.Replace(text, m =>
                    {
                        limit = m.Groups[1].Value;
                        return " ";
                    });
                    if (i + 1 < segments.Count && segments[i + 1].Key[0] == '\'')
                    {
                        text = UnicodePrefix.Replace(text, string.Empty);
                    }
                }
                result.Append(text);
            }
            return limit == null ? result.ToString() : result.Append("\nlimit ").Append(limit).ToString();
        }

        /// <summary>
        /// The text cut into code (true) and string literals or comments (false)
        /// </summary>
        private static List<KeyValuePair<string, bool>> Segments(string pSql)
        {
            List<KeyValuePair<string, bool>> segments = new List<KeyValuePair<string, bool>>();
            int start = 0;
            int i = 0;
            while (i < pSql.Length)
            {
                string two = i + 1 < pSql.Length ? pSql.Substring(i, 2) : string.Empty;
                int end = -1;
                if (pSql[i] == '\'')
                {
                    end = i + 1;
                    while (end < pSql.Length && (pSql[end] != '\'' || (end + 1 < pSql.Length && pSql[end + 1] == '\'')))
                    {
                        end += pSql[end] == '\'' ? 2 : 1;
                    }
                    end = System.Math.Min(end + 1, pSql.Length);
                }
                else if (two == "--")
                {
                    end = pSql.IndexOf('\n', i);
                    end = end < 0 ? pSql.Length : end;
                }
                else if (two == "/*")
                {
                    end = pSql.IndexOf("*/", i + 2);
                    end = end < 0 ? pSql.Length : end + 2;
                }
                if (end < 0)
                {
                    i++;
                    continue;
                }
                if (i > start)
                {
                    segments.Add(new KeyValuePair<string, bool>(pSql.Substring(start, i - start), true));
                }
                segments.Add(new KeyValuePair<string, bool>(pSql.Substring(i, end - i), false));
                i = start = end;
            }
            if (start < pSql.Length)
            {
                segments.Add(new KeyValuePair<string, bool>(pSql.Substring(start), true));
            }
            return segments;
        }
    }
}
