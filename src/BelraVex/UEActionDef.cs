using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// Display names of the action channels (by UEACTIONLAYER name) and of the animation layers.
    /// </summary>
    public static class UEActionDef
    {
        public static Dictionary<string, string> ActionLayerType = new Dictionary<string, string>()
        {
            { "STANDBY_LAYER", "待机层" },
            { "MOVE_LAYER", "移动层" },
            { "SKILL_LAYER", "技能层" },
            { "DEATH_LAYER", "死亡层" },
        };

        public static Dictionary<string, string> AnimationLayerType = new Dictionary<string, string>()
        {
            { "STANDBY_LAYER", "待机动画层" },
            { "MOVE_LAYER", "移动动画层" },
            { "SKILL_LAYER", "技能动画层" },
            { "DEATH_LAYER", "死亡动画层" },
        };
    }
}
