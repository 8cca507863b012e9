using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// How to play an entity's action: its name, timing and speed, target, and which effects show.
    /// </summary>
    public class UEActionParam
    {
        public string actName;
        public float playTime;
        public float clipTime;
        public float playSpeed = 1.0f;
        public bool restart;
        public bool showeffect = true;
        public bool shakecamera = true;
        public bool hideroleeffect;
        public EffectLV effectlv;
        public long targetentityid;
        public Vector3 targetPos;

        public UEActionParam(string name)
        {
            actName = name;
        }
    }
}
