/*
 * Declares the nested enum TASK_DATELY_TYPE with the values ALL, Daily and Weekly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UETaskUIMan
{
    public enum TASK_DATELY_TYPE
    {
        ALL,
        Daily,
        Weekly,
    }
}
