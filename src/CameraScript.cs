/*
 * Cycles the 2D camera's background colour every frame while EnableMindfuck is set. The colour
 * comes from an eight-colour gradient, or from a white-to-black one when MindfuckMono is set.
 * Start builds both gradients and finds the tk2dCamera, and Update depends on them, so the flags
 * can be toggled at runtime only after Start has run.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public bool EnableMindfuck = false;
    public bool MindfuckMono = false;
    private Gradient colors;
    private Gradient blackWhite;
    private float time;
    private tk2dCamera camera;

    void Start()
    {
        camera = FindObjectOfType<tk2dCamera>();
        time = 0;
        colors = new Gradient();
        colors.colorKeys = new GradientColorKey[8]
                            {
                                new GradientColorKey(Color.red, 0.0f),
                                new GradientColorKey(Color.green, 0.125f), 
                                new GradientColorKey(Color.yellow, 0.25f),
                                new GradientColorKey(Color.magenta, 0.375f), 
                                new GradientColorKey(Color.blue, 0.5f), 
                                new GradientColorKey(Color.white, 0.65f),
                                new GradientColorKey(Color.cyan, 0.8f),
                                new GradientColorKey(Color.black, 0.92f),
                            };
        blackWhite = new Gradient();
        // Past 0.5 the last key holds, so in mono mode every position from 0.5 to 1 gives black.
        blackWhite.colorKeys = new GradientColorKey[2]
                                                    {
                                                         new GradientColorKey(Color.white, 0.0f),
                                                         new GradientColorKey(Color.black, 0.5f), 
                                           
                                                    };
    }

    void Update()
    {
        if(EnableMindfuck)
        {
       camera.camera.backgroundColor = MindfuckMono ? blackWhite.Evaluate(time) : colors.Evaluate(time);
       // A random step of 0 to 1 jumps to an unrelated colour each frame, and wrapping keeps time
       // in range: 0.7 + 0.6 = 1.3 becomes 0.3.
       time += UnityEngine.Random.Range(0.0f, 1.0f);
     if(time > 1f)
        time %= 1f;
        }
	}
}
