/*
 * Shows a duel's outcome by activating the node that matches the result and hiding the other two,
 * and keeps the result for GetResult.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgDuelResult : DlgPanel
{
    public enum DUEL_RESULT
    {
        DUEL_DRAW = 0,
        DUEL_LOSE = 1,
        DUEL_WIN = 2,
    }

    public GameObject _winNode;
    public GameObject _loseNode;
    public GameObject _drawNode;

    private DUEL_RESULT mResult;

    public DUEL_RESULT GetResult()
    {
        return mResult;
    }

    /// <summary>
    /// Shows the node of the duel's outcome.
    /// </summary>
    public void SetResult(DUEL_RESULT result)
    {
        // Stored before the nodes change, so GetResult answers even when no node is assigned.
        mResult = result;
        // Each node is optional; an unassigned one is skipped.
        if (_winNode != null)
        {
            _winNode.SetActive(result == DUEL_RESULT.DUEL_WIN);
        }
        if (_loseNode != null)
        {
            _loseNode.SetActive(result == DUEL_RESULT.DUEL_LOSE);
        }
        if (_drawNode != null)
        {
            _drawNode.SetActive(result == DUEL_RESULT.DUEL_DRAW);
        }
    }
}
