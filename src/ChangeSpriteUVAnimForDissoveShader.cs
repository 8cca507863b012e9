/*
 * Same grid frame animation as the main-texture version, but it scales and offsets the
 * "_dissoveTex" property of the shared material. It has no null checks, so it needs a Renderer
 * with a material before Start runs.
 */
using UnityEngine;

public class ChangeSpriteUVAnimForDissoveShader : SpriteFrameAnimationBase
{
    public int countX = 4;
    public int countY = 2;
    private Vector2[] offsetArray;
    private Renderer mRender;

    void Start()
    {
        mRender = GetComponent<Renderer>();
        mRender.sharedMaterial.SetTextureScale("_dissoveTex", new Vector2(1.0f / countX, 1.0f / countY));
        offsetArray = new Vector2[countX * countY];

        for (int i = 0; i < offsetArray.Length; i++)
        {
            // Same row-major, top-down layout: frame i uses column i % countX and row i / countX
            // counted from the top.
            float x = (i % countX) * 1.0f / countX;
            float y = 1 - (i / countX + 1) * 1.0f / countY;
            offsetArray[i] = new Vector2(x, y);
        }
        Init(offsetArray.Length);
    }

    public override void UpdateFrame(int ainmIndex)
    {
        // ainmIndex must be within the frame count passed to Init.
        mRender.sharedMaterial.SetTextureOffset("_dissoveTex", offsetArray[ainmIndex]);
    }
}
