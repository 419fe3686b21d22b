using UnityEngine;

/// <summary>
/// Added by clearSight to a renderer between the camera and the chicken: see-through for each frame
/// that BeTransparent is called, and on the first frame without the call its own colour comes back
/// and this component removes itself.
/// </summary>
public class AutoTransparent : MonoBehaviour
{
    public float alpha = 0.3f;

    Renderer R;
    Color OriginalColor;
    bool calledThisFrame;

    public void BeTransparent()
    {
        if (R == null)
        {
            R = GetComponent<Renderer>();
            OriginalColor = R.material.color;
        }
        calledThisFrame = true;
        Color seeThrough = OriginalColor;
        seeThrough.a = alpha;
        R.material.color = seeThrough;
    }

    // LateUpdate comes after every Update, so this frame's call from clearSight has been made.
    void LateUpdate()
    {
        if (calledThisFrame)
        {
            calledThisFrame = false;
            return;
        }
        R.material.color = OriginalColor;
        Destroy(this);
    }
}
