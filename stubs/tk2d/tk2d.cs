// Stand-in for the 2D Toolkit sprite library (it can't be had here): the camera's view, sprites
// that only know their name (the art is a blank placeholder) and an animator that only knows
// whether it plays.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public float ViewWidth;
    public float ViewHeight;

    /// <summary>
    /// The world rectangle the view shows, centred on the camera's position.
    /// </summary>
    public Rect ScreenExtents
    {
        get
        {
            var centre = transform.position;
            return new Rect(centre.x - ViewWidth / 2, centre.y - ViewHeight / 2, ViewWidth, ViewHeight);
        }
    }
}

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteDefinition CurrentSprite { get; private set; }

    public void SetSprite(string name)
    {
        CurrentSprite = new tk2dSpriteDefinition { name = name };
    }

    internal override string Shows()
    {
        return CurrentSprite == null || (renderer != null && !renderer.enabled) ? null : "sprite " + CurrentSprite.name;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    private bool playing;

    public void Play()
    {
        playing = true;
    }

    public void StopAndResetFrame()
    {
        playing = false;
    }

    internal override string Shows()
    {
        return playing ? "playing" : null;
    }
}
