/*
 * Shakes the owning camera's game object: BeginShake creates a UEShakeAlgorithm on first use and
 * starts it, and Update advances it. When a shake ends, Update restarts it from the stored
 * parameters if Loop is set, otherwise clears the enable flag. OnDisabled and OnDestroy stop or
 * destroy the algorithm and drop it, so the next BeginShake builds a fresh one.
 */
using UnityEngine;

namespace BelraVex
{
    public struct UECameraShakeParam
    {
        public uint         Time;
        public Vector3      OneSize;
        public Vector3      WeakValue;
        public bool         Loop;
        public UECameraShakeParam(bool loop = false)
        {
            Time          = 0;
            OneSize       = Vector3.zero;
            WeakValue     = Vector3.zero;
            Loop          = loop;
        }
    }
    public class UECameraShakeComponent : UECameraComponent
    {
        public UECameraShakeComponent()
        {
            
        }
        UEShakeAlgorithm    mShake;
        internal void BeginShake(UECameraShakeParam param)
        {
            Enable = true;
            if (null == mShake){
                // Without a Unity camera there is nothing to shake, so the component turns itself
                // back off.
                if (null == UECamera.Camera) {
                    Enable = false;
                    return;
                }
                mShake = new UEShakeAlgorithm(UECamera.Camera.gameObject);
            }
            // Kept so Update can restart a looping shake with the same parameters.
            _LastParam    = param;
            mShake.BeginShake(param.Time, param.OneSize, param.WeakValue);
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();

            if (null != mShake) {
                mShake.StopShake();
                mShake = null;
            }
        }

        internal override void OnDestroy()
        {
            base.OnDestroy();
            if (null != mShake) {
                mShake.OnDestroy();
                mShake = null;
            }
        }
        UECameraShakeParam  _LastParam;
        internal override void Update()
        {
            if (null == mShake || !Enable)return;
            mShake.Update();
            if (!mShake.Enable) {
                if (_LastParam.Loop) {
                    BeginShake(_LastParam);
                }else{
                    // Sets the field rather than the Enable property, and mShake stays in place
                    // for reuse.
                    mEnable = false;
                }
            }
        }
    }
}
