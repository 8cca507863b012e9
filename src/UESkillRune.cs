using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillRune
{
    public class UESkillRuneMan
    {
        public void ActivateRuneSkill(int a0, int a1)
        {
            throw new NotImplementedException();
        }

        public void LearnSkill(int a0, int a1)
        {
            throw new NotImplementedException();
        }
    }
}
