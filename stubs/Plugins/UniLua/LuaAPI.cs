// Replaces the UniLua interpreter for what the game runs in it: chunks of global assignments whose right-hand sides
// are Lua expressions (numbers, strings, booleans, nil, arithmetic, comparison, and/or/not, concatenation, the
// math library, tostring/tonumber), evaluated with Lua's rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UniLua
{
    public enum ThreadStatus
    {
        LUA_OK = 0,
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRGCMM = 5,
        LUA_ERRERR = 6,
        LUA_ERRFILE = 7,
    }

    public interface ILuaState
    {
        void L_OpenLibs();
        ThreadStatus L_DoString(string s);
        void GetGlobal(string name);
        void SetGlobal(string name);
        void PushNil();
        void Pop(int n);
        double ToNumber(int index);
        string ToString(int index);
    }

    public static class LuaAPI
    {
        public static ILuaState NewState()
        {
            return new LuaState();
        }
    }

    internal class LuaException : Exception
    {
        public readonly ThreadStatus status;

        public LuaException(ThreadStatus status, string message) : base(message)
        {
            this.status = status;
        }
    }

    internal class LuaState : ILuaState
    {
        private delegate object LuaFunction(List<object> args);

        private readonly Dictionary<string, object> mGlobals = new Dictionary<string, object>();
        private readonly List<object> mStack = new List<object>();
        private List<string> mTokens;
        private int mPos;
        // Above 0 while parsing an operand that and/or leave unevaluated.
        private int mSkip;

        /// <summary>
        /// Only a math table, tostring and tonumber are installed here, unlike UniLua's L_OpenLibs,
        /// which opens the standard libraries such as string, table and os.
        /// </summary>
        public void L_OpenLibs()
        {
            Dictionary<string, object> math = new Dictionary<string, object>();
            math["abs"] = (LuaFunction)(a => Math.Abs(Num(a, 0)));
            math["ceil"] = (LuaFunction)(a => Math.Ceiling(Num(a, 0)));
            math["floor"] = (LuaFunction)(a => Math.Floor(Num(a, 0)));
            math["sqrt"] = (LuaFunction)(a => Math.Sqrt(Num(a, 0)));
            math["pow"] = (LuaFunction)(a => Math.Pow(Num(a, 0), Num(a, 1)));
            math["exp"] = (LuaFunction)(a => Math.Exp(Num(a, 0)));
            math["log"] = (LuaFunction)(a => a.Count > 1 ? Math.Log(Num(a, 0), Num(a, 1)) : Math.Log(Num(a, 0)));
            math["fmod"] = (LuaFunction)(a => Num(a, 0) % Num(a, 1));
            math["max"] = (LuaFunction)(a => { double m = Num(a, 0); for (int i = 1; i < a.Count; i++) m = Math.Max(m, Num(a, i)); return m; });
            math["min"] = (LuaFunction)(a => { double m = Num(a, 0); for (int i = 1; i < a.Count; i++) m = Math.Min(m, Num(a, i)); return m; });
            math["huge"] = double.PositiveInfinity;
            math["pi"] = Math.PI;
            mGlobals["math"] = math;
            // A table or function gives "nil" here, while Lua's tostring gives its type followed
            // by an address.
            mGlobals["tostring"] = (LuaFunction)(a => a.Count > 0 ? ToStr(a[0]) ?? (a[0] is bool b ? (b ? "true" : "false") : "nil") : "nil");
            // A second argument is ignored, so tonumber("ff", 16) gives nil here, where Lua reads
            // the string in that base and gives 255.
            mGlobals["tonumber"] = (LuaFunction)(a => a.Count > 0 ? ToNum(a[0]) : null);
        }

        public ThreadStatus L_DoString(string s)
        {
            try
            {
                mTokens = Tokenize(s);
                mPos = 0;
                mSkip = 0;
                while (Peek() != null)
                {
                    Statement();
                }
                return ThreadStatus.LUA_OK;
            }
            catch (LuaException e)
            {
                // The error message is pushed, as lua_pcall leaves it on the stack.
                mStack.Add(e.Message);
                return e.status;
            }
        }

        public void GetGlobal(string name)
        {
            object value;
            mGlobals.TryGetValue(name, out value);
            mStack.Add(value);
        }

        public void SetGlobal(string name)
        {
            mGlobals[name] = mStack[mStack.Count - 1];
            mStack.RemoveAt(mStack.Count - 1);
        }

        public void PushNil()
        {
            mStack.Add(null);
        }

        public void Pop(int n)
        {
            mStack.RemoveRange(mStack.Count - n, n);
        }

        public double ToNumber(int index)
        {
            double? d = ToNum(At(index));
            return d.HasValue ? d.Value : 0.0;
        }

        public string ToString(int index)
        {
            return ToStr(At(index));
        }

        private object At(int index)
        {
            int i = index < 0 ? mStack.Count + index : index - 1;
            return i >= 0 && i < mStack.Count ? mStack[i] : null;
        }

        // ---- values ----

        private static double? ToNum(object v)
        {
            if (v is double)
            {
                return (double)v;
            }
            string s = v as string;
            if (s != null)
            {
                s = s.Trim();
                double d;
                if (s.StartsWith("0x") || s.StartsWith("0X"))
                {
                    long l;
                    if (long.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out l))
                    {
                        return l;
                    }
                }
                else if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
            }
            return null;
        }

        private static string ToStr(object v)
        {
            if (v is string)
            {
                return (string)v;
            }
            if (v is double)
            {
                double d = (double)v;
                if (double.IsPositiveInfinity(d)) return "inf";
                if (double.IsNegativeInfinity(d)) return "-inf";
                if (double.IsNaN(d)) return "nan";
                return d.ToString("G14", CultureInfo.InvariantCulture);
            }
            return null;
        }

        private static bool Truthy(object v)
        {
            return v != null && !(v is bool && !(bool)v);
        }

        private static string TypeName(object v)
        {
            if (v == null) return "nil";
            if (v is double) return "number";
            if (v is string) return "string";
            if (v is bool) return "boolean";
            if (v is LuaFunction) return "function";
            return "table";
        }

        private static double Num(List<object> args, int i)
        {
            double? d = i < args.Count ? ToNum(args[i]) : null;
            if (!d.HasValue)
            {
                throw new LuaException(ThreadStatus.LUA_ERRRUN, "bad argument #" + (i + 1) + " (number expected)");
            }
            return d.Value;
        }

        private static double Arith(object a, object b, string op)
        {
            double? x = ToNum(a);
            double? y = ToNum(b);
            if (!x.HasValue || !y.HasValue)
            {
                throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to perform arithmetic on a " + TypeName(x.HasValue ? b : a) + " value");
            }
            switch (op)
            {
                case "+": return x.Value + y.Value;
                case "-": return x.Value - y.Value;
                case "*": return x.Value * y.Value;
                case "/": return x.Value / y.Value;
                case "%": return x.Value - Math.Floor(x.Value / y.Value) * y.Value;
                default: return Math.Pow(x.Value, y.Value);
            }
        }

        private static bool Less(object a, object b, bool orEqual)
        {
            if (a is double && b is double)
            {
                return orEqual ? (double)a <= (double)b : (double)a < (double)b;
            }
            if (a is string && b is string)
            {
                int c = string.CompareOrdinal((string)a, (string)b);
                return orEqual ? c <= 0 : c < 0;
            }
            throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to compare " + TypeName(a) + " with " + TypeName(b));
        }

        private static bool RawEquals(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }
            return a.Equals(b);
        }

        // ---- tokens ----

        private static List<string> Tokenize(string s)
        {
            // Long brackets are not read: a block comment --[[ ... ]] is skipped only to the end
            // of its first line, and [[...]] strings, braces and square brackets are rejected as
            // unexpected symbols, where Lua accepts all of them.
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int start = i;
                    if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    }
                    else
                    {
                        while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                        {
                            i++;
                            if (i < s.Length && (s[i] == '+' || s[i] == '-')) i++;
                            while (i < s.Length && char.IsDigit(s[i])) i++;
                        }
                    }
                    tokens.Add("#" + s.Substring(start, i - start));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    tokens.Add(s.Substring(start, i - start));
                }
                else if (c == '"' || c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length || s[i] == '\n')
                        {
                            throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "unfinished string");
                        }
                        char d = s[i++];
                        if (d == c)
                        {
                            break;
                        }
                        if (d == '\\' && i < s.Length)
                        {
                            char e = s[i++];
                            // Any other escaped character stands for itself, so "\65" gives the
                            // text 65 and "\x41" gives x41, where Lua reads decimal \ddd and
                            // hexadecimal \xXX escapes as one byte each.
                            sb.Append(e == 'n' ? '\n' : e == 't' ? '\t' : e == 'r' ? '\r' : e);
                        }
                        else
                        {
                            sb.Append(d);
                        }
                    }
                    tokens.Add("\"" + sb.ToString());
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "==" || two == "~=" || two == "<=" || two == ">=" || two == "..")
                    {
                        tokens.Add(two);
                        i += 2;
                    }
                    else if ("+-*/%^#<>=(),;.".IndexOf(c) >= 0)
                    {
                        tokens.Add(c.ToString());
                        i++;
                    }
                    else
                    {
                        throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "unexpected symbol near '" + c + "'");
                    }
                }
            }
            return tokens;
        }

        private string Peek()
        {
            return mPos < mTokens.Count ? mTokens[mPos] : null;
        }

        private string Next()
        {
            string t = Peek();
            if (t == null)
            {
                throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "unexpected end of chunk");
            }
            mPos++;
            return t;
        }

        private void Expect(string t)
        {
            string got = Next();
            if (got != t)
            {
                throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "'" + t + "' expected near '" + got + "'");
            }
        }

        private static bool IsName(string t)
        {
            return t != null && (char.IsLetter(t[0]) || t[0] == '_') && !msKeywords.Contains(t);
        }

        private static readonly HashSet<string> msKeywords = new HashSet<string> { "and", "or", "not", "nil", "true", "false", "local", "return" };

        // ---- statements and expressions ----

        // name = expr | local name = expr | return expr (the returned value is pushed)
        private void Statement()
        {
            string t = Next();
            if (t == ";")
            {
                return;
            }
            // Further statements may follow a return and still run here, where Lua requires return
            // to be the last statement of the chunk and rejects what follows as a syntax error.
            if (t == "return")
            {
                mStack.Add(Peek() == null ? null : Expression(0));
                return;
            }
            if (t == "local")
            {
                // A local is written to the globals here, so GetGlobal still finds it after the
                // chunk, unlike a Lua local, which is gone when the chunk ends.
                t = Next();
            }
            if (!IsName(t))
            {
                throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "unexpected symbol near '" + t + "'");
            }
            // Only one name per statement is accepted: a, b = 1, 2 fails here with "'=' expected
            // near ','", where Lua assigns both names.
            Expect("=");
            mGlobals[t] = Expression(0);
        }

        private static int Precedence(string op)
        {
            switch (op)
            {
                case "or": return 1;
                case "and": return 2;
                case "<": case ">": case "<=": case ">=": case "~=": case "==": return 3;
                case "..": return 4;
                case "+": case "-": return 5;
                case "*": case "/": case "%": return 6;
                case "^": return 8;
                default: return -1;
            }
        }

        private const int UNARY_PRECEDENCE = 7;

        // Precedence climbing; '..' and '^' bind to the right.
        private object Expression(int minPrec)
        {
            object left = Unary();
            while (true)
            {
                string op = Peek();
                int prec = Precedence(op);
                if (prec <= minPrec)
                {
                    return left;
                }
                mPos++;
                bool rightAssoc = op == ".." || op == "^";
                if (op == "and" || op == "or")
                {
                    // The right side is parsed either way but only evaluated when it decides the value.
                    bool skip = (op == "and") != Truthy(left);
                    if (skip)
                    {
                        mSkip++;
                    }
                    object right = Expression(prec);
                    if (skip)
                    {
                        mSkip--;
                        continue;
                    }
                    left = right;
                    continue;
                }
                object rhs = Expression(rightAssoc ? prec - 1 : prec);
                left = Binary(op, left, rhs);
            }
        }

        private object Binary(string op, object a, object b)
        {
            if (mSkip > 0)
            {
                return null;
            }
            switch (op)
            {
                case "==": return RawEquals(a, b);
                case "~=": return !RawEquals(a, b);
                case "<": return Less(a, b, false);
                case "<=": return Less(a, b, true);
                case ">": return Less(b, a, false);
                case ">=": return Less(b, a, true);
                case "..":
                    string x = ToStr(a);
                    string y = ToStr(b);
                    if (x == null || y == null)
                    {
                        throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to concatenate a " + TypeName(x == null ? a : b) + " value");
                    }
                    return x + y;
                default:
                    return Arith(a, b, op);
            }
        }

        private object Unary()
        {
            string t = Peek();
            if (t == "not")
            {
                mPos++;
                object v = Expression(UNARY_PRECEDENCE);
                return mSkip > 0 ? null : (object)!Truthy(v);
            }
            if (t == "-")
            {
                mPos++;
                object v = Expression(UNARY_PRECEDENCE);
                return mSkip > 0 ? null : (object)Arith(0.0, v, "-");
            }
            if (t == "#")
            {
                mPos++;
                object v = Expression(UNARY_PRECEDENCE);
                string s = v as string;
                if (mSkip > 0)
                {
                    return null;
                }
                if (s == null)
                {
                    throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to get length of a " + TypeName(v) + " value");
                }
                return (double)Encoding.UTF8.GetByteCount(s);
            }
            return Postfix(Primary());
        }

        private object Primary()
        {
            string t = Next();
            if (t == "(")
            {
                object v = Expression(0);
                Expect(")");
                return v;
            }
            if (t == "nil") return null;
            if (t == "true") return true;
            if (t == "false") return false;
            if (t[0] == '#')
            {
                double? d = ToNum(t.Substring(1));
                if (!d.HasValue)
                {
                    throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "malformed number near '" + t.Substring(1) + "'");
                }
                return d.Value;
            }
            if (t[0] == '"')
            {
                return t.Substring(1);
            }
            if (IsName(t))
            {
                object v;
                mGlobals.TryGetValue(t, out v);
                return v;
            }
            throw new LuaException(ThreadStatus.LUA_ERRSYNTAX, "unexpected symbol near '" + t + "'");
        }

        // Field access (a.b) and calls (f(x, y)).
        private object Postfix(object v)
        {
            while (true)
            {
                string t = Peek();
                if (t == ".")
                {
                    mPos++;
                    string name = Next();
                    Dictionary<string, object> table = v as Dictionary<string, object>;
                    if (mSkip > 0)
                    {
                        v = null;
                        continue;
                    }
                    if (table == null)
                    {
                        throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to index a " + TypeName(v) + " value");
                    }
                    table.TryGetValue(name, out v);
                }
                else if (t == "(")
                {
                    mPos++;
                    List<object> args = new List<object>();
                    if (Peek() != ")")
                    {
                        args.Add(Expression(0));
                        while (Peek() == ",")
                        {
                            mPos++;
                            args.Add(Expression(0));
                        }
                    }
                    Expect(")");
                    if (mSkip > 0)
                    {
                        v = null;
                        continue;
                    }
                    LuaFunction f = v as LuaFunction;
                    if (f == null)
                    {
                        throw new LuaException(ThreadStatus.LUA_ERRRUN, "attempt to call a " + TypeName(v) + " value");
                    }
                    v = f(args);
                }
                else
                {
                    return v;
                }
            }
        }
    }
}
