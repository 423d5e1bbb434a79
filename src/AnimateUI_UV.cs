/*
 * Scrolls a RawImage's texture by shifting its UV rect every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimateUI_UV : MonoBehaviour {

    private RawImage rawImage;
    public float verticalVelocity = 0.002f;
    public float horizontalVelocity = 0.002f;


    void Start ()
    {
        rawImage = GetComponent<RawImage>();
    }


    /// <summary>
    /// The step is per frame, not per second: 0.002 at 60 fps scrolls 0.12 of the texture per
    /// second.
    /// </summary>
    void Update ()
    {
        Rect uvRect = rawImage.uvRect;
        uvRect.x += horizontalVelocity;
        uvRect.y += verticalVelocity;
        rawImage.uvRect = uvRect;
    }
}
