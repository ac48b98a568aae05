// Stands in for SQL Server's dialect: rewrites the T-SQL forms that the module's SQL uses into MariaDB statements.
using System;
using System.Collections.Generic;
using System.Text;

namespace Shared
{
    /// <summary>
    /// Rewrites one T-SQL statement or batch into the MariaDB statements that do the same work.
    /// The text is tokenised first, so string literals pass through untouched.
    /// </summary>
    public static class TSql
    {
        enum K { Word, Num, Str, Temp, Ident, Var, Punct }

        class T
        {
            public K k;
            public string s;
            public T(K k, string s) { this.k = k; this.s = s; }
            public bool Is(string w) { return k == K.Word && string.Equals(s, w, StringComparison.OrdinalIgnoreCase); }
            public bool P(string p) { return k == K.Punct && s == p; }
            public override string ToString() { return Text(this); }
        }

        static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "CREATE", "DROP", "ALTER", "BEGIN", "CALL", "SET", "DECLARE", "WITH",
            "TRUNCATE", "SHOW", "REPLACE", "USE", "COMMIT", "ROLLBACK", "START", "DO", "EXPLAIN", "DESCRIBE", "LOCK", "UNLOCK", "GRANT"
        };

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "FULL", "CROSS",
            "CASE", "WHEN", "THEN", "ELSE", "END", "IN", "IS", "LIKE", "BY", "ORDER", "GROUP", "HAVING", "SET", "VALUES", "INTO",
            "UNION", "ALL", "DISTINCT", "EXISTS", "BETWEEN", "ASC", "DESC", "UPDATE", "INSERT", "DELETE", "TOP", "INTO", "LIMIT"
        };

        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "CONCAT", "LPAD", "RPAD", "SUBSTRING", "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "REPLACE", "LEFT", "RIGHT", "CHAR"
        };

        /// <summary>The MariaDB statements that one T-SQL statement or batch becomes, in order.</summary>
        public static List<string> Rewrite(string sSql)
        {
            List<string> oOut = new List<string>();
            foreach (List<T> oPiece in Split(Lex(sSql), ";")) Batch(oPiece, oOut);
            return oOut;
        }

        // ---- tokens ----

        static List<T> Lex(string s)
        {
            List<T> r = new List<T>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'' && (i == 0 || !IsWordChar(s[i - 1]))) { i++; continue; }
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < n) { if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') { j += 2; continue; } break; } j++; }
                    r.Add(new T(K.Str, s.Substring(i, Math.Min(j + 1, n) - i).Replace("\\", "\\\\")));
                    i = j + 1; continue;
                }
                if (c == '[' || c == '"' || c == '`')
                {
                    char cEnd = c == '[' ? ']' : c;
                    int j = s.IndexOf(cEnd, i + 1); if (j < 0) j = n;
                    r.Add(new T(K.Ident, s.Substring(i + 1, j - i - 1)));
                    i = j + 1; continue;
                }
                if (c == '#' && i + 1 < n && (IsWordChar(s[i + 1]) || s[i + 1] == '#'))
                {
                    int j = i; while (j < n && s[j] == '#') j++;
                    int k = j; while (k < n && IsWordChar(s[k])) k++;
                    r.Add(new T(K.Temp, s.Substring(j, k - j)));
                    i = k; continue;
                }
                if (c == '@')
                {
                    int j = i + 1; if (j < n && s[j] == '@') j++;
                    while (j < n && IsWordChar(s[j])) j++;
                    r.Add(new T(K.Var, s.Substring(i, j - i)));
                    i = j; continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1]) && (r.Count == 0 || r[r.Count - 1].k == K.Punct)))
                {
                    int j = i; while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                    r.Add(new T(K.Num, s.Substring(i, j - i)));   // "5AND" ends here: the word becomes a token of its own
                    i = j; continue;
                }
                if (IsWordChar(c))
                {
                    int j = i; while (j < n && IsWordChar(s[j])) j++;
                    r.Add(new T(K.Word, s.Substring(i, j - i)));
                    i = j; continue;
                }
                if (i + 1 < n)
                {
                    string two = s.Substring(i, 2);
                    if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||") { r.Add(new T(K.Punct, two)); i += 2; continue; }
                }
                r.Add(new T(K.Punct, c.ToString()));
                i++;
            }
            return r;
        }

        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '$'; }

        static string Text(T t)
        {
            switch (t.k)
            {
                case K.Temp: return "tmp_" + t.s;
                case K.Ident: return "`" + t.s.Replace("`", "``") + "`";
                default: return t.s;
            }
        }

        static string Render(List<T> t)
        {
            StringBuilder sb = new StringBuilder();
            T prev = null;
            foreach (T x in t)
            {
                if (prev != null && NeedSpace(prev, x)) sb.Append(' ');
                sb.Append(Text(x));
                prev = x;
            }
            return sb.ToString();
        }

        static bool NeedSpace(T a, T b)
        {
            if (b.P(".") || a.P(".") || b.P(")") || b.P(",") || a.P("(")) return false;
            if (b.P("(") && ((a.k == K.Word && !Keywords.Contains(a.s)) || a.k == K.Ident || a.k == K.Temp)) return false;
            return true;
        }

        static int Match(List<T> t, int iOpen)
        {
            int d = 0;
            for (int i = iOpen; i < t.Count; i++)
            {
                if (t[i].P("(")) d++;
                else if (t[i].P(")")) { d--; if (d == 0) return i; }
            }
            return t.Count - 1;
        }

        static List<T> Range(List<T> t, int a, int b) { return a >= b ? new List<T>() : t.GetRange(a, b - a); }

        // Splits at the given punctuation at parenthesis depth 0.
        static List<List<T>> Split(List<T> t, string p)
        {
            List<List<T>> r = new List<List<T>>();
            List<T> cur = new List<T>();
            int d = 0;
            foreach (T x in t)
            {
                if (x.P("(")) d++;
                if (x.P(")")) d--;
                if (d == 0 && x.P(p)) { r.Add(cur); cur = new List<T>(); continue; }
                cur.Add(x);
            }
            r.Add(cur);
            return r;
        }

        static List<T> Join(List<List<T>> parts)
        {
            List<T> r = new List<T>();
            for (int i = 0; i < parts.Count; i++) { if (i > 0) r.Add(new T(K.Punct, ",")); r.AddRange(parts[i]); }
            return r;
        }

        static List<T> Call(string sName, params List<T>[] args)
        {
            List<T> r = new List<T> { new T(K.Word, sName), new T(K.Punct, "(") };
            r.AddRange(Join(new List<List<T>>(args)));
            r.Add(new T(K.Punct, ")"));
            return r;
        }

        static List<T> Toks(string s) { return Lex(s); }

        // ---- batches and IF ----

        static void Batch(List<T> t, List<string> oOut)
        {
            if (t.Count == 0) return;
            if (t[0].Is("IF") && t.Count > 2 && t[1].Is("OBJECT_ID"))
            {
                // IF OBJECT_ID('TEMPDB..#T') IS [NOT] NULL DROP TABLE #T  <rest of the batch>
                int c = Match(t, 2);
                int i = c + 1;
                if (i < t.Count && t[i].Is("IS")) i++;
                if (i < t.Count && t[i].Is("NOT")) i++;
                if (i < t.Count && t[i].Is("NULL")) i++;
                if (i + 2 < t.Count && t[i].Is("DROP") && t[i + 1].Is("TABLE"))
                {
                    T oTab = t[i + 2];
                    // Only the table named after DROP TABLE is taken from the branch. The IS NULL
                    // or IS NOT NULL test before it is passed over, so DROP ... IF EXISTS runs
                    // either way. In SQL Server, the drop runs only when the OBJECT_ID test holds.
                    oOut.Add("DROP " + (oTab.k == K.Temp ? "TEMPORARY " : "") + "TABLE IF EXISTS " + Text(oTab));
                    i += 3;
                }
                Batch(Range(t, i, t.Count), oOut);
                return;
            }
            if (t[0].Is("IF"))
            {
                // IF [NOT] EXISTS(...) A [ELSE B]  ->  a compound statement
                int j = 1;
                while (j < t.Count && !t[j].P("(")) j++;
                int c = Match(t, j);
                int iElse = -1, d = 0, iCase = 0;
                for (int i = c + 1; i < t.Count; i++)
                {
                    if (t[i].P("(")) d++;
                    else if (t[i].P(")")) d--;
                    else if (d == 0 && t[i].Is("CASE")) iCase++;
                    else if (d == 0 && t[i].Is("END") && iCase > 0) iCase--;
                    else if (d == 0 && iCase == 0 && t[i].Is("ELSE")) { iElse = i; break; }
                }
                List<T> oCond = Expr(Range(t, 1, c + 1));
                List<T> oA = Range(t, c + 1, iElse < 0 ? t.Count : iElse);
                StringBuilder sb = new StringBuilder("BEGIN NOT ATOMIC IF " + Render(oCond) + " THEN ");
                foreach (string s in Statement(oA)) sb.Append(s + "; ");
                if (iElse >= 0)
                {
                    sb.Append("ELSE ");
                    foreach (string s in Statement(Range(t, iElse + 1, t.Count))) sb.Append(s + "; ");
                }
                sb.Append("END IF; END");
                oOut.Add(sb.ToString());
                return;
            }
            oOut.AddRange(Statement(t));
        }

        // ---- one statement ----

        static List<string> Statement(List<T> t)
        {
            List<string> r = new List<string>();
            if (t.Count == 0) return r;
            t = Basic(t);
            string sCall = Procedure(t);
            if (sCall != null) { r.Add(sCall); return r; }
            t = Expr(t);
            t = Top(t);
            t = AliasEquals(t);
            t = SelectInto(t);
            t = Ddl(t);
            r.AddRange(Reopen(t));
            r.Add(Render(t));
            return r;
        }

        // Expression rewrites: functions, then + between strings.
        static List<T> Expr(List<T> t) { return Concat(Functions(t)); }

        // dbo. prefixes, WITH (NOLOCK), @@IDENTITY, national types.
        static List<T> Basic(List<T> t)
        {
            List<T> r = new List<T>();
            for (int i = 0; i < t.Count; i++)
            {
                T x = t[i];
                if (x.Is("dbo") && i + 1 < t.Count && t[i + 1].P(".")) { i++; continue; }
                if (x.Is("WITH") && i + 3 < t.Count && t[i + 1].P("(") && t[i + 2].Is("NOLOCK") && t[i + 3].P(")")) { i += 3; continue; }
                if (x.k == K.Word && i + 1 < t.Count && t[i + 1].P("(") && Match(t, i + 1) == i + 3 && t[i + 2].Is("NOLOCK")) { r.Add(x); i += 3; continue; }
                // In MariaDB, LAST_INSERT_ID() gives the first id generated by a multi-row insert.
                // SQL Server's @@IDENTITY gives the last identity value generated in the session,
                // including one generated by a trigger.
                if (x.k == K.Var && string.Equals(x.s, "@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { r.AddRange(Toks("LAST_INSERT_ID()")); continue; }
                if (x.Is("NVARCHAR")) { r.Add(new T(K.Word, "VARCHAR")); continue; }
                if (x.Is("NCHAR")) { r.Add(new T(K.Word, "CHAR")); continue; }
                if (x.Is("NTEXT")) { r.Add(new T(K.Word, "LONGTEXT")); continue; }
                r.Add(x);
            }
            return r;
        }

        // A stored procedure named bare at the start: NAME a, b, 'c'  ->  CALL NAME('a', 'b', 'c')
        static string Procedure(List<T> t)
        {
            int i = 0;
            if (t[0].Is("EXEC") || t[0].Is("EXECUTE")) i = 1;
            if (i >= t.Count || t[i].k != K.Word || (i == 0 && StatementWords.Contains(t[0].s))) return null;
            if (i + 1 < t.Count && (t[i + 1].P(".") || t[i + 1].P("="))) return null;
            List<List<T>> oArgs = new List<List<T>>();
            if (i + 1 < t.Count)
            {
                List<T> oRest = Range(t, i + 1, t.Count);
                if (oRest.Count > 1 && oRest[0].P("(") && Match(oRest, 0) == oRest.Count - 1) oRest = Range(oRest, 1, oRest.Count - 1);
                foreach (List<T> a in Split(oRest, ","))
                {
                    List<T> v = a;
                    if (v.Count > 2 && v[0].k == K.Var && v[1].P("=")) v = Range(v, 2, v.Count);
                    if (v.Count == 1 && (v[0].k == K.Word || v[0].k == K.Ident) && !v[0].Is("NULL"))
                        v = new List<T> { new T(K.Str, "'" + v[0].s.Replace("'", "''") + "'") };
                    oArgs.Add(v);
                }
            }
            return "CALL " + Render(Call(t[i].s, oArgs.ToArray()));
        }

        // ISNULL, LEN, GETDATE, CONVERT, STR, SUBSTRING(x,0,n).
        static List<T> Functions(List<T> t)
        {
            List<T> r = new List<T>();
            for (int i = 0; i < t.Count; i++)
            {
                T x = t[i];
                if (!(x.k == K.Word && i + 1 < t.Count && t[i + 1].P("("))) { r.Add(x); continue; }
                int c = Match(t, i + 1);
                List<List<T>> a = Split(Range(t, i + 2, c), ",");
                for (int k = 0; k < a.Count; k++) a[k] = Functions(a[k]);
                string u = x.s.ToUpperInvariant();
                // These calls are renamed but keep their arguments. In SQL Server, ISNULL gives
                // the type of its first argument and LEN leaves out trailing spaces. MariaDB's
                // IFNULL takes the type from both arguments, and CHAR_LENGTH counts trailing
                // spaces.
                if (u == "ISNULL") r.AddRange(Call("IFNULL", a.ToArray()));
                else if (u == "LEN") r.AddRange(Call("CHAR_LENGTH", a.ToArray()));
                else if (u == "GETDATE" || u == "GETUTCDATE") r.AddRange(Toks(u == "GETDATE" ? "NOW()" : "UTC_TIMESTAMP()"));
                else if (u == "CONVERT" && a.Count >= 2 && a[0].Count > 0 && a[0][0].k == K.Word)
                {
                    // Only the type and the value are passed to CAST. A third CONVERT argument,
                    // the style that SQL Server uses to format dates and numbers, is dropped, so
                    // MariaDB's default text form is used instead.
                    List<T> oCast = new List<T>(a[1]);
                    oCast.Add(new T(K.Word, "AS"));
                    oCast.AddRange(CastType(a[0]));
                    r.AddRange(Call("CAST", oCast));
                }
                else if (u == "STR" && a.Count == 1)
                {
                    // STR(x): x rounded to a whole number, right-aligned in 10 characters
                    List<T> oRound = Call("ROUND", a[0], Toks("0"));
                    oRound.Add(new T(K.Word, "AS")); oRound.Add(new T(K.Word, "CHAR"));
                    // For a value that needs more than 10 characters, LPAD cuts the text to its
                    // first 10. SQL Server's STR gives ten asterisks in that case.
                    r.AddRange(Call("LPAD", Call("CAST", oRound), Toks("10"), Toks("' '")));
                }
                else if (u == "SUBSTRING" && a.Count == 3 && a[1].Count == 1 && a[1][0].k == K.Num && a[1][0].s == "0")
                {
                    // T-SQL counts a start of 0 as the place before the first character
                    List<T> oLen = new List<T> { new T(K.Punct, "(") };
                    oLen.AddRange(a[2]); oLen.AddRange(Toks(") - 1"));
                    r.AddRange(Call("SUBSTRING", a[0], Toks("1"), oLen));
                }
                else r.AddRange(Call(x.s, a.ToArray()));
                i = c;
            }
            return r;
        }

        static List<T> CastType(List<T> oType)
        {
            string u = oType[0].s.ToUpperInvariant();
            List<T> oSize = oType.Count > 1 ? Range(oType, 1, oType.Count) : new List<T>();
            if (oSize.Count == 3 && oSize[1].Is("MAX")) oSize.Clear();
            switch (u)
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": case "TEXT": case "NTEXT":
                    List<T> r = new List<T> { new T(K.Word, "CHAR") }; r.AddRange(oSize); return r;
                case "INT": case "INTEGER": case "BIGINT": case "SMALLINT": case "TINYINT": case "BIT":
                    // CAST AS SIGNED gives a 64-bit integer and keeps the value as it is. In SQL
                    // Server, a conversion to INT, SMALLINT or TINYINT fails outside that type's
                    // range, and a conversion to BIT turns any nonzero value into 1.
                    return Toks("SIGNED");
                case "FLOAT": case "REAL": return Toks("DOUBLE");
                case "DATETIME": case "SMALLDATETIME": case "DATETIME2": return Toks("DATETIME");
                default: return oType;
            }
        }

        // a + b between strings  ->  CONCAT(a, b)
        static List<T> Concat(List<T> t)
        {
            // Operands of this level: a token, a name.name chain, a (group) or a call f(...), inner levels done first.
            List<List<T>> oItems = new List<List<T>>();
            List<bool> bOperand = new List<bool>();
            int i = 0;
            while (i < t.Count)
            {
                T x = t[i];
                List<T> oItem = new List<T>();
                bool bOp = true;
                if (x.P("("))
                {
                    int c = Match(t, i);
                    oItem.Add(x); oItem.AddRange(Concat(Range(t, i + 1, c))); oItem.Add(t[c]);
                    i = c + 1;
                }
                else if ((x.k == K.Word || x.k == K.Ident) && i + 1 < t.Count && t[i + 1].P("(") && !Keywords.Contains(x.s))
                {
                    int c = Match(t, i + 1);
                    oItem.Add(x); oItem.Add(t[i + 1]); oItem.AddRange(Concat(Range(t, i + 2, c))); oItem.Add(t[c]);
                    i = c + 1;
                }
                else if (x.k == K.Word || x.k == K.Ident || x.k == K.Temp)
                {
                    oItem.Add(x); i++;
                    while (i + 1 < t.Count && t[i].P(".") && (t[i + 1].k == K.Word || t[i + 1].k == K.Ident || t[i + 1].P("*"))) { oItem.Add(t[i]); oItem.Add(t[i + 1]); i += 2; }
                    if (x.k == K.Word && oItem.Count == 1 && Keywords.Contains(x.s)) bOp = false;
                }
                else
                {
                    oItem.Add(x); i++;
                    bOp = x.k == K.Str || x.k == K.Num || x.k == K.Var;
                }
                oItems.Add(oItem); bOperand.Add(bOp);
            }

            List<T> r = new List<T>();
            for (int k = 0; k < oItems.Count; k++)
            {
                int e = k;
                while (bOperand[e] && e + 2 < oItems.Count && oItems[e + 1].Count == 1 && oItems[e + 1][0].P("+") && bOperand[e + 2]) e += 2;
                if (e > k)
                {
                    bool bString = false;
                    for (int m = k; m <= e; m += 2) if (IsString(oItems[m])) bString = true;
                    if (bString)
                    {
                        List<List<T>> oArgs = new List<List<T>>();
                        for (int m = k; m <= e; m += 2) oArgs.Add(oItems[m]);
                        // A run is joined as text as soon as one operand counts as a string. For
                        // example, '1' + 2 becomes CONCAT('1', 2), which gives '12'. In SQL
                        // Server, + converts the string to the number's type, so the same
                        // expression gives 3, and a string that isn't a number fails.
                        r.AddRange(Call("CONCAT", oArgs.ToArray()));
                        k = e;
                        continue;
                    }
                }
                for (int m = k; m <= e; m++) r.AddRange(oItems[m]);
                k = e;
            }
            return r;
        }

        static bool IsString(List<T> o)
        {
            if (o.Count == 1) return o[0].k == K.Str;
            if (o[0].k != K.Word) return false;
            if (StringFunctions.Contains(o[0].s)) return true;
            if (o[0].Is("CAST") || o[0].Is("IFNULL"))
                for (int i = 1; i < o.Count; i++) if (o[i].k == K.Str || (o[i].Is("CHAR") && o[i - 1].Is("AS"))) return true;
            return false;
        }

        // SELECT [DISTINCT] TOP n ...  ->  SELECT [DISTINCT] ... LIMIT n ; TOP (100) PERCENT dropped.
        static List<T> Top(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                if (j + 1 >= t.Count || !t[j].Is("TOP")) continue;
                int iEnd;
                List<T> oN;
                if (t[j + 1].P("(")) { int c = Match(t, j + 1); oN = Range(t, j + 2, c); iEnd = c + 1; }
                else { oN = Range(t, j + 1, j + 2); iEnd = j + 2; }
                bool bPercent = iEnd < t.Count && t[iEnd].Is("PERCENT");
                if (bPercent) iEnd++;
                List<T> r = Range(t, 0, j);
                // the end of this SELECT: the parenthesis that closes its level, or the end
                int d = 0, iStop = t.Count;
                for (int k = iEnd; k < t.Count; k++)
                {
                    if (t[k].P("(")) d++;
                    else if (t[k].P(")")) { if (d == 0) { iStop = k; break; } d--; }
                }
                r.AddRange(Range(t, iEnd, iStop));
                // With PERCENT, no LIMIT is added and every row is returned whatever n is. In SQL
                // Server, TOP n PERCENT returns only that share of the rows.
                if (!bPercent) { r.Add(new T(K.Word, "LIMIT")); r.AddRange(oN); }
                r.AddRange(Range(t, iStop, t.Count));
                t = r;
            }
            return t;
        }

        // SELECT name = expr  ->  SELECT expr AS name
        static List<T> AliasEquals(List<T> t)
        {
            List<T> r = new List<T>();
            for (int i = 0; i < t.Count; i++)
            {
                r.Add(t[i]);
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                while (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) r.Add(t[j++]);
                int d = 0, k = j;
                for (; k < t.Count; k++)
                {
                    if (t[k].P("(")) d++;
                    else if (t[k].P(")")) { if (d == 0) break; d--; }
                    else if (d == 0 && (t[k].Is("FROM") || t[k].Is("INTO") || t[k].Is("UNION") || t[k].Is("WHERE") || t[k].Is("ORDER"))) break;
                }
                List<List<T>> oCols = Split(Range(t, j, k), ",");
                for (int m = 0; m < oCols.Count; m++)
                {
                    List<T> c = oCols[m];
                    if (c.Count > 2 && (c[0].k == K.Word || c[0].k == K.Ident) && !Keywords.Contains(c[0].s) && c[1].P("="))
                    {
                        List<T> n = Range(c, 2, c.Count); n.Add(new T(K.Word, "AS")); n.Add(c[0]);
                        oCols[m] = n;
                    }
                }
                r.AddRange(Join(oCols));
                i = k - 1;
            }
            return r;
        }

        // SELECT IDENTITY(INT,1,1) AS c, ... INTO #T FROM ... ORDER BY o  ->  CREATE TEMPORARY TABLE tmp_T AS SELECT ROW_NUMBER() OVER (ORDER BY o) AS c, ...
        static List<T> SelectInto(List<T> t)
        {
            if (t.Count == 0 || !t[0].Is("SELECT")) return t;
            int d = 0, iInto = -1, iOrder = -1;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].P("(")) d++;
                else if (t[i].P(")")) d--;
                else if (d == 0 && iInto < 0 && t[i].Is("INTO") && i + 1 < t.Count && (t[i + 1].k == K.Temp || t[i + 1].k == K.Word || t[i + 1].k == K.Ident)) iInto = i;
                else if (d == 0 && t[i].Is("ORDER") && i + 1 < t.Count && t[i + 1].Is("BY")) iOrder = i;
            }
            if (iInto < 0) return t;
            T oTab = t[iInto + 1];
            List<T> oOrder = iOrder < 0 ? new List<T>() : Range(t, iOrder, t.Count);
            List<T> r = Toks(oTab.k == K.Temp ? "CREATE TEMPORARY TABLE" : "CREATE TABLE");
            r.Add(oTab);
            // the IDENTITY column keeps its declared type: CREATE TABLE t (c INT) AS SELECT ... AS c
            for (int i = 0; i + 1 < t.Count; i++)
            {
                if (!t[i].Is("IDENTITY") || !t[i + 1].P("(")) continue;
                int c = Match(t, i + 1);
                List<List<T>> a = Split(Range(t, i + 2, c), ",");
                if (c + 2 < t.Count && t[c + 1].Is("AS") && a.Count > 0 && a[0].Count > 0)
                {
                    r.Add(new T(K.Punct, "(")); r.Add(t[c + 2]); r.AddRange(CastType(a[0])[0].Is("SIGNED") ? Toks("INT") : a[0]); r.Add(new T(K.Punct, ")"));
                }
            }
            r.Add(new T(K.Word, "AS"));
            for (int i = 0; i < t.Count; i++)
            {
                if (i == iInto) { i++; continue; }
                if (t[i].Is("IDENTITY") && i + 1 < t.Count && t[i + 1].P("("))
                {
                    int c = Match(t, i + 1);
                    List<List<T>> a = Split(Range(t, i + 2, c), ",");
                    List<T> oWin = Toks("ROW_NUMBER() OVER");
                    List<T> oOver = new List<T> { new T(K.Punct, "(") }; oOver.AddRange(oOrder); oOver.Add(new T(K.Punct, ")"));
                    oWin.AddRange(oOver);
                    if (a.Count == 3 && !(Render(a[1]) == "1" && Render(a[2]) == "1"))
                        oWin = Toks("(" + Render(oWin) + " - 1) * (" + Render(a[2]) + ") + (" + Render(a[1]) + ")");
                    r.AddRange(oWin);
                    i = c;
                    continue;
                }
                r.Add(t[i]);
            }
            return r;
        }

        // DROP/CREATE TABLE #T -> TEMPORARY; ALTER TABLE t ALTER COLUMN c type -> MODIFY COLUMN.
        static List<T> Ddl(List<T> t)
        {
            List<T> r = new List<T>(t);
            if (r.Count > 2 && (r[0].Is("DROP") || r[0].Is("CREATE")) && r[1].Is("TABLE") && r[2].k == K.Temp)
                r.Insert(1, new T(K.Word, "TEMPORARY"));
            if (r.Count > 0 && r[0].Is("ALTER"))
                for (int i = 1; i + 1 < r.Count; i++)
                    if (r[i].Is("ALTER") && r[i + 1].Is("COLUMN")) r[i] = new T(K.Word, "MODIFY");
            return r;
        }

        // MariaDB opens a temporary table once per statement: the second and later uses get copies.
        static List<string> Reopen(List<T> t)
        {
            List<string> r = new List<string>();
            if (t.Count > 0 && t[0].Is("DROP")) return r;
            Dictionary<string, int> oSeen = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].k != K.Temp) continue;
                if (i >= 1 && (t[i - 1].Is("TABLE"))) { oSeen[t[i].s] = 1; continue; }
                int n;
                oSeen.TryGetValue(t[i].s, out n);
                oSeen[t[i].s] = n + 1;
                if (n == 0) continue;
                string sCopy = t[i].s + "_" + (n + 1);
                r.Add("DROP TEMPORARY TABLE IF EXISTS tmp_" + sCopy);
                r.Add("CREATE TEMPORARY TABLE tmp_" + sCopy + " AS SELECT * FROM tmp_" + t[i].s);
                t[i] = new T(K.Temp, sCopy);
            }
            return r;
        }
    }
}
