using UnityEngine;

namespace BelraVex
{
    public class UECameraComponent : UEBaseComponent
    {
        public UECameraComponent()
        {
		
        }

        /// <summary>
        /// Null when the owner is not a UECamera, because the as-cast yields null instead of
        /// throwing.
        /// </summary>
        internal UECamera UECamera => Owner as UECamera;

        internal virtual void EnterScene() { }

        internal virtual void LeaveScene() { }
    }
}
