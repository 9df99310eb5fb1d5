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

        private static readonly Regex DateDiffDay = new Regex(@"\bdatediff\s*\(\s*(day|dy)\s*,", RegexOptions.IgnoreCase);

        private static readonly Regex Top = new Regex(@"\btop\s*\(?\s*(\d+|@\w+)\s*\)?", RegexOptions.IgnoreCase);

        private static readonly Regex UnicodePrefix = new Regex(@"(?<![\w@#$])[Nn]$");

        private static readonly Regex StatementStart = new Regex(@"\G[ \t]*(select|update|insert|delete)\b", RegexOptions.IgnoreCase);

        private static readonly Regex SelectContinues = new Regex(@"(\b(union|all|except|intersect)|[(,=])\s*$|^\s*insert\b(?!.*\b(select|values)\b)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex ConcatBefore = new Regex(@"\+(\s*)$");

        private static readonly Regex ConcatAfter = new Regex(@"^(\s*)\+");

        /// <summary>
        /// The statements between semicolons, or before a line that opens another statement with select, update, insert
        /// or delete (T-SQL needs no semicolon between them), adapted; those with nothing but blanks and comments are
        /// skipped
        /// </summary>
        public static List<string> Statements(string pSql)
        {
            List<string> statements = new List<string>();
            StringBuilder statement = new StringBuilder();
            StringBuilder code = new StringBuilder();
            foreach (KeyValuePair<string, bool> segment in Segments(pSql + "\n;"))
            {
                if (!segment.Value)
                {
                    statement.Append(segment.Key);
                    code.Append(segment.Key[0] == '\'' ? "''" : " ");
                    continue;
                }
                for (int i = 0; i < segment.Key.Length; i++)
                {
                    char c = segment.Key[i];
                    if (c == ';' || (c == '\n' && StartsStatement(code.ToString(), segment.Key, i + 1)))
                    {
                        if (code.ToString().Trim().Length > 0)
                        {
                            statements.Add(Adapt(statement.ToString()));
                        }
                        statement.Clear();
                        code.Clear();
                    }
                    if (c != ';')
                    {
                        statement.Append(c);
                        code.Append(c);
                    }
                }
            }
            return statements;
        }

        /// <summary>
        /// Whether the line at pAt opens a statement after the code so far: outside parentheses, and for a select not
        /// after union, a comma, an operator or the column list of an insert
        /// </summary>
        private static bool StartsStatement(string pCode, string pText, int pAt)
        {
            Match match = StatementStart.Match(pText, pAt);
            if (!match.Success || pCode.Trim().Length == 0 || pCode.Split('(').Length != pCode.Split(')').Length)
            {
                return false;
            }
            return !match.Groups[1].Value.Equals("select", System.StringComparison.OrdinalIgnoreCase) || !SelectContinues.IsMatch(pCode);
        }

        /// <summary>
        /// The adaptations: database and dbo prefixes dropped (all tables live in one file), isnull( → ifnull(,
        /// datediff(day, → datediff(,
        /// top N → limit N at the end of the statement, N'…' → '…', + next to a text literal → ||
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
                    text = DateDiffDay.Replace(text, "datediff(");
                    text = Top.Replace(text, m =>
                    {
                        limit = m.Groups[1].Value;
                        return " ";
                    });
                    if (i + 1 < segments.Count && segments[i + 1].Key[0] == '\'')
                    {
                        text = ConcatBefore.Replace(UnicodePrefix.Replace(text, string.Empty), "||$1");
                    }
                    if (i > 0 && segments[i - 1].Key[0] == '\'')
                    {
                        text = ConcatAfter.Replace(text, "$1||");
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
