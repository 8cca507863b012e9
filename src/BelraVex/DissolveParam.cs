using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Parameters of a dissolve effect (UEMaterialDissolve).
    /// </summary>
    public class DissolveParam : MaterialParam
    {
        public DissolveType DissolveType;
        public Color DissolveColor = Color.white;
        public string DissolveTexture;
        // dissolves the other way round (appearing)
        public bool AntiSolvent;
        // hides the object when done
        public bool Hide;
        public bool isBuilding;

        public DissolveParam(UEEntity entity) : base(entity)
        {
        }

        public override bool CanHideEntity()
        {
            return Hide || base.CanHideEntity();
        }

        public override void HideEntity()
        {
            if (!Hide)
            {
                return;
            }
            if (Entity != null)
            {
                Entity.Visible = false;
            }
            else if (MatObj != null)
            {
                MatObj.SetActive(false);
            }
        }
    }
}
