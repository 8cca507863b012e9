/*
 * Serves skill expressions by numeric id from the table at DATA_PATH, loaded once when the
 * singleton is first created through Instance or InitData. GetResultByID fetches the text,
 * substitutes the t0–t7 placeholders and passes it to ExpressionTool.Parse. Only plain literal
 * results are cached per id. GetNumByID and GetStringByID unwrap the result for callers expecting
 * one kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能表达式管理器，1.初始化读取配表数据 2.从id拿表达式数据
/// </summary>
public class SkillExpressionMan
{
    public const string DATA_PATH = "Data&skill_expression";
    private static SkillExpressionMan msInstance;

    private IDStringMap mIDStringMap;
    private Dictionary<uint, ExpressionTool.ExprResult> mExprResultCache;    // 表达式缓存

    private SkillExpressionMan()
    {
        mIDStringMap = new IDStringMap();
        mExprResultCache = new Dictionary<uint, ExpressionTool.ExprResult>();
    }

    public static SkillExpressionMan Instance
    {
        get
        {
            // Whichever of Instance or InitData runs first creates and loads the instance; later
            // calls reuse it.
            if (msInstance == null)
            {
                msInstance = new SkillExpressionMan();
                msInstance.LoadData(DATA_PATH);
            }
            return msInstance;
        }
    }

    public static void InitData()
    {
        if (msInstance == null)
        {
            msInstance = new SkillExpressionMan();
            msInstance.LoadData(DATA_PATH);
        }
    }

    /// <summary>
    /// 获得数据集合
    /// </summary>
    /// <returns>数据集合</returns>
    public string GetExpression(UInt32 id)
    {
        return mIDStringMap.GetStringByID(id);
    }

    /// <summary>
    /// Matched by position to preRefParams: "t0" takes preRefParams[0], "t7" takes preRefParams[7].
    /// </summary>
    private static readonly string[] PRE_REF_EXPS = {
                                                        "t0","t1","t2","t3","t4","t5","t6","t7"
                                                    };

    /// <summary>
    /// 替换前向式预备参数
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="preRefParams"></param>
    /// <returns></returns>
    public string ReplacePreRefParams(string exp, float[] preRefParams, out bool containsPreRefParam)
    {
        if (CommonUtility.ContainsAnyString(exp, PRE_REF_EXPS))
        {
            // A null array is replaced by eight zeros, so every placeholder becomes "0".
            if (preRefParams == null)
            {
                preRefParams = new float[PRE_REF_EXPS.Length];
                BelraVex.UELogMan.LogWarning("preRefParams == null, exp == " + exp);
            }

            // On a length mismatch the text is returned unchanged and containsPreRefParam is
            // false.
            if (preRefParams.Length != PRE_REF_EXPS.Length)
            {
                BelraVex.UELogMan.LogError("preRefParams.Length != strs.Length, exp == " + exp);
            }
            else
            {
                for (int i = 0; i < PRE_REF_EXPS.Length; ++i)
                {
                    // Invariant culture keeps '.' as the decimal point, e.g. t0 = 1.5 turns "t0*2"
                    // into "1.5*2".
                    exp = exp.Replace(PRE_REF_EXPS[i], preRefParams[i].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                containsPreRefParam = true;
                return exp;
            }
        }
        containsPreRefParam = false;
        return exp;
    }

    /// <summary>
    /// 初始化文件读取
    /// </summary>
    /// <returns>成功与否</returns>
    public bool LoadData(string path)
    {
        return mIDStringMap.LoadData(path, IDStringMap.StringFormat.UNICODE);
    }

    public ExpressionTool.ExprResult GetResultByID(uint expID, float[] preRefParams = null)
    {
        ExpressionTool.ExprResult expResult;
        // A cache hit ignores preRefParams, which holds only because results that used
        // placeholders are never stored.
        if (!mExprResultCache.TryGetValue(expID, out expResult))
        {
            string exp = GetExpression(expID);

            bool containsPreRefParam;
            exp = ReplacePreRefParams(exp, preRefParams, out containsPreRefParam);   // replace pre ref params

            bool isSimpleValue;
            expResult = ExpressionTool.Parse(exp, out isSimpleValue);
            // Computed expressions can call rand or read player state, so only placeholder-free
            // literals are stored.
            bool willCache = !containsPreRefParam && isSimpleValue;
            if (willCache)
            {
                mExprResultCache.Add(expID, expResult);
            }
        }
        return expResult;
    }

    /// <summary>
    /// 获得表达式的数值结果
    /// </summary>
    /// <returns></returns>
    public double GetNumByID(uint id, float[] preRefParams = null)
    {
        ExpressionTool.ExprResult expResult = GetResultByID(id, preRefParams);
        if (expResult == null)
        {
            // A missing expression yields 0; a string result logs an error and returns num, which
            // is 0 there.
            return 0;
        }
        if (!expResult.isNum)
        {
            BelraVex.UELogMan.LogError("GetNumByID Error ,expResult.is string : " + expResult.str + ", id == " + id);
        }
        return expResult.num;
    }

    /// <summary>
    /// 获得表达式的字符串结果
    /// </summary>
    public string GetStringByID(uint id, float[] preRefParams = null)
    {
        ExpressionTool.ExprResult expResult = GetResultByID(id, preRefParams);
        if (expResult == null)
        {
            // A missing expression yields an empty string; a numeric result logs an error and
            // returns str, which is null there.
            return string.Empty;
        }
        if (expResult.isNum)
        {
            BelraVex.UELogMan.LogError("GetStringByID Error ,expResult.isNum : " + expResult.num + ", id == " + id);
        }
        return expResult.str;
    }
}
