using System;
using System.Collections.Generic;
using UnityEngine;

public class UESkillRune
{
    /// <summary>
    /// The host's rune (active) skills: the level of each learned one (kept with the host's
    /// learned skills, UEHostUserSkill) and, by skill type (the shortcut button less one), the
    /// rune skill the host activated on it.
    /// </summary>
    public class UESkillRuneMan
    {
        protected Dictionary<int, int> mActiveSkills = new Dictionary<int, int>();

        public void ActivateRuneSkill(int skillType, int skillId)
        {
            mActiveSkills[skillType] = skillId;
        }

        /// <summary>
        /// A level of 0 forgets the skill; a higher one learns it or sets its level.
        /// </summary>
        public void LearnSkill(int skillId, int level)
        {
            UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
            if (userSkill != null)
            {
                userSkill.OnHostLearnSkill((ushort)skillId, (byte)level);
            }
        }

        public int GetSkillLevel(int skillId)
        {
            UEHostUserSkill userSkill = UEGlobal.GetHostUserSkill();
            return userSkill != null ? userSkill.GetSkillLevel(skillId) : 0;
        }

        /// <summary>
        /// The rune skill activated on a skill type; 0 when none is.
        /// </summary>
        public int GetActiveSkillID(int skillType)
        {
            int id;
            return mActiveSkills.TryGetValue(skillType, out id) ? id : 0;
        }
    }
}
