/*
 * Plays a sprite-sheet animation by sliding the shared material's main texture across a countX by
 * countY grid of frames. Start sets the texture scale to one cell, precomputes one offset per
 * frame row by row from the top, and passes the frame count to Init. UpdateFrame then moves the
 * texture to the requested frame. The material is shared, so every renderer using it animates
 * together.
 */
using UnityEngine;

public class ChangeSpriteUVAnim : SpriteFrameAnimationBase
{
    public int countX = 4;
    public int countY = 2;
    private Vector2[] offsetArray;
    private Renderer mRender;

    void Start()
    {
        mRender = GetComponent<Renderer>();
        if (mRender != null && mRender.sharedMaterial != null )
        {
            // One cell of the grid: with 4 by 2 the scale is (0.25, 0.5).
            mRender.sharedMaterial.mainTextureScale = new Vector2(1.0f / countX, 1.0f / countY);
            offsetArray = new Vector2[countX * countY];
            for (int i = 0; i < offsetArray.Length; i++)
            {
                // UV origin is bottom-left, so row r sits at 1 - (r+1)/countY. For 4 by 2, i=0
                // gives (0, 0.5), the top-left cell, and i=5 gives (0.25, 0), the second cell of
                // the bottom row.
                float x = (i % countX) * 1.0f / countX;
                float y = 1 - (i / countX + 1) * 1.0f / countY;
                offsetArray[i] = new Vector2(x, y);
            }
            // Init only runs when the material exists, so the frame count is never set up without
            // one.
            Init(offsetArray.Length);
        }
        else
        {
            Debug.LogError("renderer == null || renderer.sharedMaterial == null || renderer.sharedMaterial.mainTextureScale == null");
        }
    }

    public override void UpdateFrame(int ainmIndex)
    {
        if (mRender != null && mRender.sharedMaterial != null)
        {
            // ainmIndex must lie in 0 to countX*countY-1, the range of offsetArray.
            mRender.sharedMaterial.SetTextureOffset("_MainTex", offsetArray[ainmIndex]);
        }
        else
        {
            Debug.LogError("renderer == null || renderer.sharedMaterial == null");
        }
    }

}
