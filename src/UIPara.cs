using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A flying coin of the gold exchange: where it starts and lands, and the money it carries.
/// </summary>
public class UIPara : MonoBehaviour
{
    public GameObject StartObj;
    public GameObject EndObj;
    public GameObject Ground;
    public UILabel NumLabel;
    public UILabel MoneyLabel1;
    public GameObject SpriteRoot;
    public List<GameObject> SpritesLst;
    public int Index;
    public int MoneyEachTime;
    public int MoneyGet;

    public void ReduceWaitTime()
    {
        throw new NotImplementedException();
    }
}
