/*
 * Shakes a GameObject's local position around the point it had when shaking began, following a
 * triangle wave along one offset vector. BeginShake stores the cycle length in milliseconds, the
 * peak offset and a decay step. Enabling then records the start time and the rest position. Each
 * Update calls Run, which computes the current offset; at every cycle end it shrinks the decay
 * step by 0.7, subtracts it from the peak offset and shortens the cycle in proportion. Once Run
 * reports that the shake has died out, the shake restarts if Loop is set; otherwise it disables,
 * which puts the object back at its rest position.
 */
using System;
using UnityEngine;
using BelraVex;

namespace BelraVex
{
    public class UEShakeAlgorithm
    {
        /// <summary>
        /// Components whose absolute value is at or below this count as zero in the amplitude
        /// checks.
        /// </summary>
        private const float EPSINON = 0.000001f;
        /// <summary>
        /// Length of one full oscillation in milliseconds; Run shortens it after every cycle and
        /// sets it to 0 when the shake ends.
        /// </summary>
        uint m_uPeriodTime = 460;
        private Vector3 m_vIniPoint;
        /// <summary>
        /// Peak offset, reached a quarter of the way through a cycle; the object swings between
        /// plus and minus this vector.
        /// </summary>
        private Vector3 m_vOneSide = new Vector3(0, 0, 2.0f);
        /// <summary>
        /// Amount taken off each component of the peak offset at the end of a cycle; Run first
        /// scales it by 0.7 each time.
        /// </summary>
        private Vector3 m_vWeakValue = new Vector3(0, 0, 0.2f);

        /// <summary>
        /// Offset added to the rest position on the current frame.
        /// </summary>
        private Vector3 m_vCurRange;

        /// <summary>
        /// Milliseconds from mStartTime to the start of the current cycle.
        /// </summary>
        private float m_uIniCycleTime;

        /// <summary>
        /// Real time in seconds when shaking was last enabled; realtimeSinceStartup keeps counting
        /// when Time.timeScale is zero.
        /// </summary>
        private float mStartTime;

        GameObject mShakeObj;
        private bool mEnable;

        bool _Loop;

        public UEShakeAlgorithm(GameObject obj)
        {
            mShakeObj = obj;
        }
        internal bool Loop
        {
            get
            {
                return this._Loop;
            }
            set
            {
                this._Loop = value;
            }
        }

        internal bool Enable
        {
            get
            {
                return mEnable;
            }
            set
            {
                SetEnable(value);
            }
        }

        /// <summary>
        /// When already shaking, the object is moved back to its rest position before OnEnabled
        /// re-reads it, so the new rest position does not include the current offset.
        /// </summary>
        public void BeginShake(uint periodtime, Vector3 oneside, Vector3 weakvalue)
        {
            m_uPeriodTime = periodtime;
            m_vOneSide = oneside;
            m_vWeakValue = weakvalue;
            if (Enable)
            {
                OnDisabled();
                OnEnabled();
            }
            else
                Enable = true;
        }

        /// <summary>
        /// Disabling first restores the rest position; once the object is cleared, OnEnabled and
        /// SetLoaclPos do nothing.
        /// </summary>
        public void StopShake()
        {
            if (Enable)
                Enable = false;
            mShakeObj = null;
        }

        /// <summary>
        /// Without an object, the timing and rest position are left as they were.
        /// </summary>
        protected void OnEnabled()
        {
            if (null == mShakeObj)
                return;
            mStartTime = Time.realtimeSinceStartup;
            m_uIniCycleTime = 0;
            m_vCurRange = Vector3.zero;
            m_vIniPoint = mShakeObj.transform.localPosition;
        }

        protected void OnDisabled()
        {
            SetLoaclPos(m_vIniPoint);
            m_vIniPoint = Vector3.zero;
        }

        internal void OnDestroy()
        {
            StopShake();
        }

        internal void Update()
        {
            if (!Enable)
                return;
            // Run returns false once the period or peak offset is used up; looping only resets the
            // timing, so the decayed peak offset and period carry over.
            if (Run())
            {
                SetLoaclPos(m_vIniPoint + m_vCurRange);
            }
            else
            { 
                if (Loop)
                    OnEnabled();
                else
                    Enable = false;
            }
        }

        protected Vector3 GetLocalPos()
        {
            if (null == mShakeObj)
                return m_vIniPoint;
            return mShakeObj.transform.localPosition;
        }

        protected void SetLoaclPos(Vector3 pos)
        {
            if (null == mShakeObj)
                return;
            mShakeObj.transform.localPosition = pos;
        }

        /// <summary>
        /// Equal values return early, so OnEnabled and OnDisabled run only on an actual change.
        /// </summary>
        private void SetEnable(bool bEnable)
        {
            if (mEnable == bEnable)
                return;
            mEnable = bEnable;
            if (mEnable)
                OnEnabled();
            else
                OnDisabled();
        }


        bool IsVector3DNearZero(Vector3 v)
        {
            if (Mathf.Abs(v.x) > EPSINON ||
               Mathf.Abs(v.y) > EPSINON ||
               Mathf.Abs(v.z) > EPSINON)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves each non-zero component of vRange toward zero by the matching component of vWeek.
        /// It returns false without changes when either vector is near zero, and also after z has
        /// been reduced below zero; for example, z of 2.0 with a step of 0.14 becomes 1.86.
        /// </summary>
        bool AttenuationAmplitude(Vector3 vWeek, ref Vector3 vRange)
        {
            if (IsVector3DNearZero(vWeek))
                return false;
            if (IsVector3DNearZero(vRange))
                return false;

            if (Mathf.Abs(vRange.x) > EPSINON)
            {
                vRange.x = vRange.x > 0 ? vRange.x - vWeek.x : vRange.x + vWeek.x;
            }
            if (Mathf.Abs(vRange.y) > EPSINON)
            {
                vRange.y = vRange.y >= 0 ? vRange.y - vWeek.y : vRange.y + vWeek.y;
            }
            if (Mathf.Abs(vRange.z) > EPSINON)
            {
                vRange.z = vRange.z >= 0 ? vRange.z - vWeek.z : vRange.z + vWeek.z;
                if (vRange.z < 0) return false;
            }
            return true;
        }

        private bool Run()
        {
            // Milliseconds elapsed since mStartTime.
            float uCurrent = (Time.realtimeSinceStartup - mStartTime) * 1000;
            if (m_uPeriodTime > 0)
            {
                float fPercent = (uCurrent - m_uIniCycleTime) / (float)m_uPeriodTime;
                // A cycle has ended: the next one starts now, so the elapsed time computed below
                // is 0 and this frame's offset is zero.
                if (fPercent >= 1.0f)
                {
                    m_uIniCycleTime = uCurrent;
                    m_vWeakValue = m_vWeakValue * 0.7f;
                }

                float uIniCycleTime = uCurrent - m_uIniCycleTime;

                if (uIniCycleTime < m_uPeriodTime)
                {
                    int[] data = { 1, 1, -1, -1 };
                    // Quarter of the cycle, from 0 to 3. With a 460 ms period, 57.5 ms elapsed
                    // gives index 0 and f = 0.5, while 115 ms gives index 1 and f = 1, the peak.
                    UInt32 index = (UInt32)(4.0f * uIniCycleTime / (float)m_uPeriodTime);
                    float f = 0;
                    if (0 == index)
                    {
                        f = data[index] * (uIniCycleTime * 4.0f / (float)m_uPeriodTime);
                    }
                    else if (1 == index)
                    {
                        f = data[index] * (2.0f - uIniCycleTime * 4.0f / (float)m_uPeriodTime);
                    }
                    else if (2 == index)
                    {
                        f = data[index] * (uIniCycleTime * 4.0f / (float)m_uPeriodTime - 2.0f);
                    }
                    else if (3 == index)
                    {
                        f = data[index] * (4.0f - uIniCycleTime * 4.0f / (float)m_uPeriodTime);
                    }
                    m_vCurRange = m_vOneSide * f;
                }

                if (fPercent >= 1.0f)
                {
                    // With a 460 ms period, peak (0,0,2) and decay (0,0,0.2), the first cycle end
                    // scales the decay to 0.14, drops z to 1.86 and sets the period to 460 * 1.86
                    // / 2, truncated to 427 ms.
                    float fPeriodMagnitude = m_vOneSide.magnitude;
                    bool bReturn = AttenuationAmplitude(m_vWeakValue, ref m_vOneSide);
                    float fLeftPeriodMagnitude = m_vOneSide.magnitude;
                    if (bReturn)
                    {
                        m_uPeriodTime = (UInt32)((float)m_uPeriodTime * fLeftPeriodMagnitude / fPeriodMagnitude);
                    }
                    else
                        m_uPeriodTime = 0;
                }
            }
            // Either a zero period or a zero peak offset ends the shake.
            if (m_uPeriodTime <= 0 || m_vOneSide == Vector3.zero)
                return false;
            return true;
        }
    }
}
