// Stand-in for the DataSync server's filter evaluation: parses the FilterExpression text the
// 006 client sends (and/or, parentheses, comparisons, IN lists, Datetime("...") and Guid("...")
// literals, iTrak's "Column=(a;b)" lists) and tests rows of a DTO type against it. Column names
// are the server's: a DTO property, a [Column] name, "pk_X" for the id column or "fk_X" for XId.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using SQLite;
using Melberel.DataSync.Core;

namespace Stubs.Server
{
    public class FilterExpression
    {
        private readonly Func<object, bool> _predicate;

        private FilterExpression(Func<object, bool> predicate) => _predicate = predicate;

        public bool Matches(object row) => _predicate(row);

        /// <summary>Throws FormatException on text it cannot read or a column the type lacks.</summary>
        public static FilterExpression Parse(string text, Type rowType)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new FilterExpression(_ => true);

            // iTrak lists: PersonGuid=(a;b;c) means PersonGuid IN ("a","b","c").
            text = Regex.Replace(text, @"([A-Za-z_][A-Za-z0-9_]*)\s*=\s*\(([^()""\s=<>]*)\)", m =>
                m.Groups[1].Value + " IN (" + string.Join(",", m.Groups[2].Value.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(v => "\"" + v + "\"")) + ")");
            var parser = new Parser(Tokenize(text), rowType);
            var predicate = parser.ParseOr();
            if (parser.Position != parser.Tokens.Count)
                throw new FormatException($"Unexpected '{parser.Tokens[parser.Position].Text}' in filter '{text}'");
            return new FilterExpression(predicate);
        }

        private record Token(char Kind, string Text, object Value = null);

        private static List<Token> Tokenize(string text)
        {
            var tokens = new List<Token>();
            for (var i = 0; i < text.Length;)
            {
                var c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '"')
                {
                    var sb = new StringBuilder();
                    for (i++; i < text.Length && text[i] != '"'; i++)
                        sb.Append(text[i] == '\\' && i + 1 < text.Length ? text[++i] : text[i]);
                    i++;
                    tokens.Add(new Token('s', sb.ToString(), sb.ToString()));
                }
                else if (char.IsDigit(c) || (c == '-' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    var start = i++;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    var number = text.Substring(start, i - start);
                    tokens.Add(new Token('n', number, decimal.Parse(number, CultureInfo.InvariantCulture)));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    var start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.')) i++;
                    tokens.Add(new Token('i', text.Substring(start, i - start)));
                }
                else
                {
                    var two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                    if (two is "<>" or "!=" or ">=" or "<=" or "==" or "&&" or "||") { tokens.Add(new Token('o', two)); i += 2; }
                    else if ("=<>!(),".IndexOf(c) >= 0) { tokens.Add(new Token('o', c.ToString())); i++; }
                    else throw new FormatException($"Unexpected '{c}' in filter '{text}'");
                }
            }
            return tokens;
        }

        private class Parser
        {
            public readonly List<Token> Tokens;
            public int Position;
            private readonly Type _rowType;

            public Parser(List<Token> tokens, Type rowType) { Tokens = tokens; _rowType = rowType; }

            private Token Peek => Position < Tokens.Count ? Tokens[Position] : null;
            private bool IsWord(string word) => Peek?.Kind == 'i' && Peek.Text.Equals(word, StringComparison.OrdinalIgnoreCase);
            private bool IsOp(string op) => Peek?.Kind == 'o' && Peek.Text == op;

            private void Expect(string op)
            {
                if (!IsOp(op))
                    throw new FormatException($"Expected '{op}' at '{Peek?.Text ?? "end"}'");
                Position++;
            }

            public Func<object, bool> ParseOr()
            {
                var left = ParseAnd();
                while (IsWord("or") || IsOp("||"))
                {
                    Position++;
                    var l = left; var r = ParseAnd();
                    left = row => l(row) || r(row);
                }
                return left;
            }

            private Func<object, bool> ParseAnd()
            {
                var left = ParseNot();
                while (IsWord("and") || IsOp("&&"))
                {
                    Position++;
                    var l = left; var r = ParseNot();
                    left = row => l(row) && r(row);
                }
                return left;
            }

            private Func<object, bool> ParseNot()
            {
                if (IsWord("not") || IsOp("!"))
                {
                    Position++;
                    var inner = ParseNot();
                    return row => !inner(row);
                }
                if (IsOp("("))
                {
                    Position++;
                    // An empty group, as "() OR (...)" when the caller gave no filter, holds no condition.
                    if (IsOp(")")) { Position++; return _ => true; }
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                return ParseComparison();
            }

            private Func<object, bool> ParseComparison()
            {
                var left = ParseValue();
                if (IsWord("in"))
                {
                    Position++;
                    Expect("(");
                    var items = new List<Func<object, object>>();
                    while (!IsOp(")"))
                    {
                        items.Add(ParseValue());
                        if (IsOp(",")) Position++;
                        else if (!IsOp(")")) throw new FormatException($"Expected ',' at '{Peek?.Text ?? "end"}'");
                    }
                    Position++;
                    return row => { var v = left(row); return items.Any(item => Compare(v, item(row), "=")); };
                }
                if (Peek?.Kind == 'o' && Peek.Text is "=" or "==" or "<>" or "!=" or ">" or ">=" or "<" or "<=")
                {
                    var op = Tokens[Position++].Text;
                    var right = ParseValue();
                    return row => Compare(left(row), right(row), op);
                }
                return row => left(row) is bool b && b;
            }

            private Func<object, object> ParseValue()
            {
                var token = Peek ?? throw new FormatException("Filter ends too early");
                Position++;
                switch (token.Kind)
                {
                    case 's':
                    case 'n':
                        return _ => token.Value;
                    case 'i':
                        if (token.Text.Equals("true", StringComparison.OrdinalIgnoreCase)) return _ => true;
                        if (token.Text.Equals("false", StringComparison.OrdinalIgnoreCase)) return _ => false;
                        if (token.Text.Equals("null", StringComparison.OrdinalIgnoreCase)) return _ => null;
                        if (IsOp("("))
                        {
                            Position++;
                            var argument = Peek?.Kind == 's' ? (string)Tokens[Position++].Value : throw new FormatException($"{token.Text}() needs a string");
                            Expect(")");
                            object value = token.Text.ToLowerInvariant() switch
                            {
                                "datetime" => DateTime.Parse(argument, CultureInfo.InvariantCulture),
                                "guid" => Guid.Parse(argument),
                                _ => throw new FormatException($"Unknown function {token.Text}")
                            };
                            return _ => value;
                        }
                        var property = ResolveColumn(_rowType, token.Text)
                            ?? throw new FormatException($"No column '{token.Text}' on {_rowType.Name}");
                        return row => property.GetValue(row);
                    default:
                        throw new FormatException($"Unexpected '{token.Text}'");
                }
            }
        }

        public static PropertyInfo ResolveColumn(Type type, string name)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(p => p.Name).Select(g => g.First()).ToList();
            PropertyInfo Named(string n) => properties.FirstOrDefault(p => p.Name.Equals(n, StringComparison.OrdinalIgnoreCase))
                ?? properties.FirstOrDefault(p => p.GetCustomAttribute<ColumnAttribute>()?.Name.Equals(n, StringComparison.OrdinalIgnoreCase) == true);

            var found = Named(name);
            if (found != null)
                return found;
            if (name.StartsWith("pk_", StringComparison.OrdinalIgnoreCase))
                return Named("id");
            if (name.StartsWith("fk_", StringComparison.OrdinalIgnoreCase))
            {
                var references = properties.Where(p => p.GetCustomAttribute<ReferenceAttribute>() != null).ToList();
                return Named(name.Substring(3) + "Id")
                    ?? references.FirstOrDefault(p => p.GetCustomAttribute<ReferenceAttribute>().ReferencedTable.Name.Equals(name.Substring(3), StringComparison.OrdinalIgnoreCase))
                    ?? (references.Count == 1 ? references[0] : null);
            }
            return null;
        }

        public static bool Compare(object left, object right, string op)
        {
            if (left == null || right == null)
            {
                var same = left == null && right == null;
                return op is "=" or "==" ? same : op is "<>" or "!=" ? !same : false;
            }

            int order;
            if (left is Guid || right is Guid)
                order = ToGuid(left).CompareTo(ToGuid(right));
            else if (left is DateTime || right is DateTime)
                order = ToDate(left).CompareTo(ToDate(right));
            else if (left is bool || right is bool)
                order = Convert.ToBoolean(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToBoolean(right, CultureInfo.InvariantCulture));
            else if (IsNumber(left) && IsNumber(right))
                order = Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
            else
                order = string.Compare(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);

            return op switch
            {
                "=" or "==" => order == 0,
                "<>" or "!=" => order != 0,
                ">" => order > 0,
                ">=" => order >= 0,
                "<" => order < 0,
                _ => order <= 0,
            };
        }

        private static bool IsNumber(object value) => value is decimal or double or float or int or long or short or byte or uint or ulong or ushort or sbyte || value.GetType().IsEnum;
        private static Guid ToGuid(object value) => value is Guid g ? g : Guid.TryParse(Convert.ToString(value), out g) ? g : Guid.Empty;
        private static DateTime ToDate(object value) => value is DateTime d ? d : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }
}
