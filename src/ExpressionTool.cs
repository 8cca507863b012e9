/*
 * Turns an expression string from skill data into either a number or a string. Parse first tries a
 * plain number, then a quoted or operator-free string. Only otherwise does it expand registered
 * keywords through a shared SkillKeywordPairMan and hand the text to Compute. Compute evaluates it
 * in one UniLua state, created on first use and kept for all later calls, and reads the value back
 * through the Lua global expResult.
 */
using System;
using UnityEngine;

/// <summary>
/// 表达式运算工具，wrapper Lua接口
/// </summary>
public class ExpressionTool
{
    public const bool SHOW_LOG = false;

    /// <summary>
    /// isNum says which of num or str carries the value; the other keeps its default.
    /// </summary>
    public class ExprResult
    {
        public bool isNum;
        public double num;
        public string str;
    }

    private static SkillKeywordPairMan msKeywordPair = new SkillKeywordPairMan();
    private static UniLua.ILuaState mLua = null;

    /// <summary>
    /// 返回运算结果的string
    /// </summary>
    /// <returns></returns>
    public static ExprResult Parse(string exp, out bool isSimpleValue)
    {
        // Null or empty input returns null, which the callers turn into a default result.
        if (string.IsNullOrEmpty(exp))
        {
            isSimpleValue = false;
            return null;
        }

        // 是否是简单的数值结果，如表达式为"2", "2.3"， 或者字符串"exp"
        ExprResult expResult;
        double num;
        // isSimpleValue is true only for the two literal forms, e.g. "2.3" yields the number 2.3
        // and abc in double quotes yields abc; computed results report false.
        if (System.Double.TryParse(exp, out num))
        {
            expResult = new ExprResult();
            expResult.isNum = true;
            expResult.num = num;
            isSimpleValue = true;
        }
        else
        {
            string str;
            if (TryParseString(exp, out str))
            {
                expResult = new ExprResult();
                expResult.isNum = false;
                expResult.str = str;
                isSimpleValue = true;
            }
            else
            {
                exp = msKeywordPair.ReplaceKeyword(exp);
                expResult = ExpressionTool.Compute(exp);
                isSimpleValue = false;
            }
        }
        return expResult;
    }

    /// <summary>
    /// 尝试解析成字符串，只要不包含cond和exp相关的符号，例如():?+- * 即可解析成字符串
    /// 字符串格式可以为 " My_String" 或者 My_String
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    private static bool TryParseString(string exp, out string result)
    {
        if (exp.Contains("\""))
        {
            // The text must be exactly one quoted span: splitting on the quote must give three
            // parts whose outer two are empty, so text outside the quotes or extra quotes fails.
            string[] subStrings = exp.Split(new char[] { '\"' });
            if (subStrings.Length == 3)
            {
                if (subStrings[0] == string.Empty && subStrings[2] == string.Empty)
                {
                    result = subStrings[1];
                    return true;
                }
            }
        }
        else if (!CommonUtility.ContainsAnyChar(exp, "()+-*/?:"))
        {
            // Unquoted text free of ( ) + - * / ? : is taken as the string itself.
            result = exp;
            return true;
        }
        result = null;
        return false;
    }

    /// <summary>
    /// 使用lua计算表达式的值
    /// </summary>                
    public static ExprResult Compute(string exp)
    {
        // A single Lua state is created lazily and shared by all calls; the global expResult is
        // cleared before each evaluation.
        if (mLua == null)
        {
            mLua = UniLua.LuaAPI.NewState();
            mLua.L_OpenLibs();
        }

        ExprResult expResult = new ExprResult();

        string execCode = exp;
        // Rewrites the conditional into Lua's and/or idiom, e.g. "3 > 2 ? 1 : 0" becomes "3 > 2
        // and  1  or  0", which Lua evaluates to 1; a lone ':' still becomes or.
        if (execCode.Contains("?"))
        {
            execCode = execCode.Replace("?", " and ");
            if (execCode.Contains(":"))
            {
                execCode = execCode.Replace(":", " or ");
            }
        }
        else if (execCode.Contains(":"))
        {
            execCode = execCode.Replace(":", " or ");
        }
        try
        {
            // execute lua code
            mLua.PushNil();
            // Resetting the global to nil first means a failed run cannot leave the previous
            // expression's value to be read below.
            mLua.SetGlobal("expResult");
            // Runs the text as the assignment "expResult = <code>"; on a non-OK status the error
            // value left on the stack is popped before logging.
            UniLua.ThreadStatus ret = mLua.L_DoString("expResult = " + execCode);
            if (ret != UniLua.ThreadStatus.LUA_OK)
            {
                mLua.Pop(1);
                BelraVex.UELogMan.LogError("cannot parse exp : " + exp);
            }
        }
        catch (System.Exception)
        {
            BelraVex.UELogMan.LogError("cannot parse exp : " + exp);
        }

        // result check
        if (execCode.Contains("\""))
        {
            // The result kind is decided from the text, not the Lua value: any double quote means
            // a string read, otherwise the global is read as a number.
            expResult.isNum = false;
            try
            {
                mLua.GetGlobal("expResult");
                expResult.str = mLua.ToString(-1);
                mLua.Pop(1);
            }
            catch (Exception)
            {
                BelraVex.UELogMan.LogError("exp cannot return a string value : " + exp);
            }
        }
        else
        {
            expResult.isNum = true;
            try
            {
                mLua.GetGlobal("expResult");
                expResult.num = mLua.ToNumber(-1);
                mLua.Pop(1);
            }
            catch (Exception)
            {
                BelraVex.UELogMan.LogError("exp cannot return a num value : " + exp);
            }
        }
        // Failures are logged, not thrown, so an ExprResult is returned even for a broken
        // expression.
        return expResult;
    }
}
