/*
 * Expands named keywords in an expression into numbers before it is evaluated. Each registered
 * keyword maps to a KeywordValue holding a delegate and up to three string arguments.
 * ReplaceKeyword fills those arguments from the expression text, calls the delegate and splices
 * the float result back in as invariant-culture text. The table is filled once, in the
 * constructor, from SkillKeywordPairConfig.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 关键词对管理器
/// </summary>
public class SkillKeywordPairMan
{
    public class KeywordValue
    {
        public delegate float DelegateSkillKeyword(string arg1, string arg2, string arg3);
        public DelegateSkillKeyword skillDelegate;
        public string arg1;
        public string arg2;
        public string arg3;

        public KeywordValue(DelegateSkillKeyword skillDelegate, string arg1, string arg2, string arg3)
        {
            this.skillDelegate = skillDelegate;
            this.arg1 = arg1;
            this.arg2 = arg2;
            this.arg3 = arg3;
        }

        public float CallDelegate()
        {
            if (skillDelegate != null)
            {
                return skillDelegate(arg1, arg2, arg3);
            }
            // With no delegate the call yields -1 instead of a computed value.
            return -1;
        }
    }

    private Dictionary<string, KeywordValue> mKeywordDic;

    public SkillKeywordPairMan()
    {
        mKeywordDic = new Dictionary<string, KeywordValue>();
        SkillKeywordPairConfig.RegisterKeywordPair(this);
    }

    public void Register(string keyword, KeywordValue.DelegateSkillKeyword keywordDelegate)
    {
        // Arguments start as null and are set by ReplaceKeyword just before each call;
        // Dictionary.Add throws on a duplicate keyword.
        mKeywordDic.Add(keyword, new KeywordValue(keywordDelegate, null, null, null));
    }

    public string ReplaceKeyword(string exp)
    {
        string resultExp = exp;
        foreach (var key in mKeywordDic.Keys)
        {
            // Keys are applied in dictionary order to the text as already rewritten by earlier
            // keys, though the Contains test looks at the original exp.
            if (key.EndsWith("()"))
            {
                // 关键词格式为 func(), 后面有一个空括号
                string clipedKey = key.Substring(0, key.Length - 2);

                KeywordValue keywordValue;
                if (exp.Contains(clipedKey) && mKeywordDic.TryGetValue(key, out keywordValue))
                {
                    // Each pass handles the first remaining call, e.g. in "skill.level(101)*2" the
                    // name is at 0, '(' at 11 and ')' at 15, giving argument "101" and call text
                    // "skill.level(101)". A level of 3 then yields "3*2", and the loop stops once
                    // no name remains.
                    while (resultExp.Contains(clipedKey))
                    {
                        int index = resultExp.IndexOf(clipedKey, 0, resultExp.Length);
                        int leftIndex = resultExp.IndexOf("(", index, resultExp.Length - index);
                        // The argument text ends at the first ')' after the name, so arguments
                        // cannot contain parentheses.
                        int rightIndex = resultExp.IndexOf(")", index, resultExp.Length - index);
                        string pure_config = resultExp.Substring(leftIndex, rightIndex - leftIndex + 1);
                        string write_config = resultExp.Substring(index, rightIndex - index + 1);
                        pure_config = pure_config.TrimStart('(');
                        pure_config = pure_config.TrimEnd(')');
                        // Arguments are assigned by position, e.g. "(5,2)" sets arg1 "5" and arg2
                        // "2"; a fourth or later argument is only logged.
                        string[] arg_array = pure_config.Split(',');
                        if (arg_array != null && arg_array.Length > 0)
                        {
                            for (int i = 0; i < arg_array.Length; i++)
                            {
                                if (i == 0)
                                {
                                    keywordValue.arg1 = arg_array[i];
                                }
                                else if (i == 1)
                                {
                                    keywordValue.arg2 = arg_array[i];
                                }
                                else if (i == 2)
                                {
                                    keywordValue.arg3 = arg_array[i];
                                }
                                else
                                    BelraVex.UELogMan.LogError("Params count is more than 3!");
                            }
                        }
                        else
                        {
                            BelraVex.UELogMan.LogError("No param!");
                        }
                        float result = keywordValue.CallDelegate();
                        resultExp = resultExp.Replace(write_config, result.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
            else
            {
                // 关键词格式为 func
                KeywordValue keywordValue;
                if (exp.Contains(key) && mKeywordDic.TryGetValue(key, out keywordValue))
                {
                    float result = keywordValue.CallDelegate();
                    // Every occurrence gets the one result, so "rand+rand" with a draw of 0.5
                    // becomes "0.5+0.5".
                    resultExp = resultExp.Replace(key, result.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        return resultExp;
    }
}
