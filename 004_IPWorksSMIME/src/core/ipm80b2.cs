using System;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
    /// <summary>
    /// Reads the items of an IMAP response one after the other: atoms (with their [section] and &lt;origin&gt;),
    /// quoted strings, literals ({n} CRLF and n characters) and parenthesized lists, which come whole.
    /// </summary>
    internal class ipm80b2
    {
        private string text;
        private int pos;
        private int end;

        public ipm80b2(string text) : this(text, false)
        {
        }

        /// <summary>With list true, a text in parentheses is read inside them.</summary>
        public ipm80b2(string text, bool list)
        {
            this.text = ipm80dl.j(text);
            end = this.text.Length;
            // The parentheses are dropped only when the text both starts and ends with one. For
            // example, "(a b)" starts reading at 1 and ends at 4, giving "a" and then "b".
            if (list && end > 1 && this.text[0] == '(' && this.text[end - 1] == ')')
            {
                pos = 1;
                end--;
            }
        }

        /// <summary>The next item, strings without their quotes; "" at the end.</summary>
        public string a()
        {
            return a(true);
        }

        /// <summary>The next item, strings without their quotes, their escapes resolved if unescape is true; "" at the end.</summary>
        public string a(bool unescape)
        {
            if (!b()) return "";
            int start = pos;
            pos = Skip(text, pos, end);
            // A literal yields only its data, after the braces and the line break. For example,
            // "{3}\r\nabc" gives "abc".
            if (text[start] == '{') { int data = LiteralData(text, start, end); return text.Substring(data, pos - data); }
            string item = text.Substring(start, pos - start);
            if (!item.StartsWith("\"")) return item;
            // Math.Max covers a lone quote left at the end of the text, which gives "".
            return unescape ? Unquote(item) : item.Substring(1, Math.Max(0, item.Length - 2));
        }

        /// <summary>Whether an item is left in the list.</summary>
        public bool b()
        {
            while (pos < end && (text[pos] == ' ' || text[pos] == '\t' || text[pos] == '\r' || text[pos] == '\n')) pos++;
            // Any ')' ends the items, so the closing parenthesis of an enclosing list stops
            // reading too.
            return pos < end && text[pos] != ')';
        }

        /// <summary>The first item after the lists that follow (the subtype of a multipart body), left unread.</summary>
        public string c()
        {
            // The position is restored afterwards, so c never consumes anything.
            int saved = pos;
            while (b() && text[pos] == '(') pos = Skip(text, pos, end);
            ipm80k subtype = new ipm80k();
            if (b()) a(text, pos, subtype);
            pos = saved;
            return subtype.a();
        }

        /// <summary>Adds the item of the text at the index to the buffer, unquoted; returns the index after it.</summary>
        public static int a(string text, int index, ipm80k buffer)
        {
            int next = Skip(text, index, text.Length);
            string item = text.Substring(index, next - index);
            buffer.a(item.StartsWith("\"") ? Unquote(item) : item);
            return next;
        }

        /// <summary>The mailbox name as an IMAP string.</summary>
        public static string a(string name)
        {
            // Backslashes are escaped first, so the backslashes added before quotes are not
            // doubled.
            return "\"" + ipm80dl.j(name).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        private static string Unquote(string item)
        {
            ipm80k value = new ipm80k();
            for (int index = 1; index < item.Length - 1; index++)
            {
                // A backslash just before the closing quote is kept as itself, so the closing
                // quote is never taken as escaped.
                if (item[index] == '\\' && index < item.Length - 2) index++;
                value.a(item[index]);
            }
            return value.a();
        }

        /// <summary>The index of the data of the literal {n} that starts at the index.</summary>
        private static int LiteralData(string text, int index, int end)
        {
            int data = text.IndexOf('}', index) + 1;
            // With no '}', or one past the end, the data starts at the end and is empty.
            if (data <= 0 || data > end) return end;
            // CR and LF are skipped each on its own, so a bare LF is accepted too.
            if (data < end && text[data] == '\r') data++;
            if (data < end && text[data] == '\n') data++;
            return data;
        }

        /// <summary>The index after the item that starts at the index.</summary>
        private static int Skip(string text, int index, int end)
        {
            if (index >= end) return index;
            char first = text[index];
            if (first == '"')
            {
                // A backslash skips the next character, so an escaped quote does not end the
                // string. An unterminated string runs to the end.
                for (index++; index < end && text[index] != '"'; index++) if (text[index] == '\\') index++;
                return Math.Min(index + 1, end);
            }
            if (first == '(')
            {
                int depth = 0;
                while (index < end)
                {
                    char ch = text[index];
                    // Strings and literals are skipped whole, so parentheses inside them leave the
                    // depth unchanged.
                    if (ch == '"' || ch == '{') { index = Skip(text, index, end); continue; }
                    index++;
                    if (ch == '(') depth++;
                    else if (ch == ')' && --depth == 0) break;
                }
                // An unbalanced list runs to the end.
                return index;
            }
            if (first == '{')
            {
                int data = LiteralData(text, index, end);
                // The item ends where the value ipm80eo.k gives for the text between the braces
                // reaches past the data start, capped at end.
                return Math.Min(data + ipm80eo.k(text.Substring(index + 1, Math.Max(0, text.IndexOf('}', index) - index - 1))), end);
            }
            // Inside brackets, spaces and parentheses stay part of the atom, as in
            // BODY[HEADER.FIELDS (FROM)].
            int bracket = 0;
            for (; index < end; index++)
            {
                char ch = text[index];
                if (ch == '[') bracket++;
                else if (ch == ']') bracket--;
                else if (bracket <= 0 && (ch == ' ' || ch == '(' || ch == ')' || ch == '\r' || ch == '\n')) break;
            }
            return index;
        }
    }
}
