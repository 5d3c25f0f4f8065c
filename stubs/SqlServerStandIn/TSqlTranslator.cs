// Stand-in for SQL Server (not part of the library): rewrites the T-SQL constructs that the
// library's SQL uses into SQLite's, outside string literals. Nothing else is translated.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSqlTranslator
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // STUFF((SELECT ',' + c FROM ... FOR XML PATH('')), 1, 1, ''): the values of c joined by commas.
        private static readonly Regex StuffForXml = new Regex(
            @"STUFF\s*\(\s*\(\s*SELECT\s+','\s*\+\s*(?<col>[\w.]+)\s+FROM\s+(?<rest>.*?)\s+FOR\s+XML\s+PATH\s*\(\s*''\s*\)\s*\)\s*,\s*1\s*,\s*1\s*,\s*''\s*\)", Options);
        // A string literal, N'...' too; '' is a quote inside it.
        private static readonly Regex Literal = new Regex(@"(?:(?<!\w)N)?('(?:[^']|'')*')", Options);
        private static readonly Regex Placeholder = new Regex("\u0001(\\d+)\u0001");
        private static readonly Regex NoLock = new Regex(@"\bWITH\s*\(\s*NOLOCK\s*\)", Options);
        private static readonly Regex Dbo = new Regex(@"\[dbo\]\.", Options);
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", Options);
        private static readonly Regex DateDiffMinute = new Regex(@"\bDATEDIFF\s*\(\s*\(\s*MINUTE\s*\)\s*,", Options);
        private static readonly Regex ConvertVarchar10 = new Regex(@"\bCONVERT\s*\(\s*VARCHAR\s*\(\s*10\s*\)\s*,", Options);
        private static readonly Regex Style120 = new Regex(@",\s*120\s*$", Options);
        private static readonly Regex ConvertDecimal = new Regex(@"\bCONVERT\s*\(\s*DECIMAL\s*\(\s*12\s*,\s*2\s*\)\s*,", Options);
        // A decimal column (DDL) stores as REAL, so a whole value does not type the column as integer.
        private static readonly Regex DecimalType = new Regex(@"\bdecimal\s*\(\s*\d+\s*,\s*\d+\s*\)", Options);
        // + next to a string literal joins strings.
        private static readonly Regex Concat = new Regex("(?<=\u0001\\d+\u0001\\s*)\\+|\\+(?=\\s*\u0001\\d+\u0001)");
        private static readonly Regex Top = new Regex(@"(?<=\bSELECT\s+(?:DISTINCT\s+)?)TOP\s+(?<n>\d+)\s+", Options);
        private static readonly Regex OrderByName = new Regex(@"\bORDER\s+BY\s+(?<name>[A-Za-z_]\w*)\b(?!\s*[.(])", Options);
        private static readonly Regex SelectList = new Regex(@"\bSELECT\b(?<list>.*?)\bFROM\b", Options);

        public static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            sql = StuffForXml.Replace(sql, "(SELECT group_concat(${col}, ',') FROM ${rest})");

            List<string> literals = new List<string>();
            string code = Literal.Replace(sql, m =>
            {
                literals.Add(m.Groups[1].Value);
                return "\u0001" + (literals.Count - 1) + "\u0001";
            });

            code = NoLock.Replace(code, "");
            code = Dbo.Replace(code, "");
            code = IsNull.Replace(code, "ifnull(");
            code = DateDiffMinute.Replace(code, "datediff_minute(");
            code = ReplaceCall(code, ConvertVarchar10, args => "substr(" + Style120.Replace(args, "") + ", 1, 10)");
            code = ReplaceCall(code, ConvertDecimal, args => "round(" + args + ", 2)");
            code = DecimalType.Replace(code, "real");
            code = Concat.Replace(code, "||");
            code = TopToLimit(code);
            code = QualifyOrderBy(code);

            return Placeholder.Replace(code, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// Replaces each call that starts with the prefix, up to its closing parenthesis, by what
        /// the rewrite makes of the text between the prefix and that parenthesis.
        /// </summary>
        private static string ReplaceCall(string code, Regex prefix, Func<string, string> rewrite)
        {
            Match match;
            while ((match = prefix.Match(code)).Success)
            {
                int depth = 1;
                int end = match.Index + match.Length;
                for (; depth > 0; end++)
                {
                    if (code[end] == '(') depth++;
                    else if (code[end] == ')') depth--;
                }
                string args = code.Substring(match.Index + match.Length, end - 1 - match.Index - match.Length);
                code = code.Substring(0, match.Index) + rewrite(args.Trim()) + code.Substring(end);
            }
            return code;
        }

        /// <summary>
        /// SELECT TOP n ... becomes SELECT ... LIMIT n, at the end of the statement.
        /// </summary>
        private static string TopToLimit(string code)
        {
            Match top = Top.Match(code);
            if (!top.Success)
            {
                return code;
            }
            code = code.Remove(top.Index, top.Length).TrimEnd();
            bool semicolon = code.EndsWith(";");
            if (semicolon)
            {
                code = code.Substring(0, code.Length - 1).TrimEnd();
            }
            return code + " LIMIT " + top.Groups["n"].Value + (semicolon ? ";" : "");
        }

        /// <summary>
        /// ORDER BY a bare name binds, as in SQL Server, to the select-list column of that name
        /// when the list names it with a table prefix.
        /// </summary>
        private static string QualifyOrderBy(string code)
        {
            Match select = SelectList.Match(code);
            if (!select.Success)
            {
                return code;
            }
            string list = select.Groups["list"].Value;
            return OrderByName.Replace(code, m =>
            {
                Match qualified = Regex.Match(list, @"\b(\w+)\." + Regex.Escape(m.Groups["name"].Value) + @"\b", Options);
                return qualified.Success ? m.Value.Substring(0, m.Groups["name"].Index - m.Index) + qualified.Value : m.Value;
            });
        }
    }
}
