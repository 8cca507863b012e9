/*
 * Frame animation that shows one object per frame. Start sizes it to the array; each frame
 * deactivates every listed object, then activates the one at the frame index.
 */
using UnityEngine;

public class UIActiveUIAnim : FrameAnimationBase
{
    public GameObject[] _animGameObjects;

    void Start()
    {
        this.Init(this._animGameObjects.Length);
    }

    public override void UpdateFrame(int ainmIndex)
    {
        for (int i = 0; i < this._animGameObjects.Length; i++)
        {
            if (this._animGameObjects[i] != null)
            {
                this._animGameObjects[i].SetActive(false);
            }
        }
        this._animGameObjects[ainmIndex].SetActive(true);
    }
}
