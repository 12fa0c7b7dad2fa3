/*
 * Draws the main menu with immediate-mode GUI on each OnGUI pass. It shows a logo box above the
 * buttons, an exit button at the bottom left, and a start button at the bottom right that loads
 * the FigureItOut scene.
 */
using UnityEngine;

public class MenuM : MonoBehaviour
{
    public Texture LogoTexture;
    public Texture HandTexture;
    public GUIStyle logoStyle;
    public GUIStyle startStyle;
    public GUIStyle exitStyle;
    public GUIStyle handStyle;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnGUI()
    {
        // The box ends 178 pixels above the bottom, which leaves a gap above the buttons that
        // start 130 pixels up.
        var rect = new Rect(50, 50, Screen.width - 100, Screen.height - 228);
        GUI.Box(rect, string.Empty, logoStyle);
        if (GUI.Button(new Rect(50,Screen.height - 130, 270, 90), string.Empty, exitStyle))
            Application.Quit();
        GUI.Button(new Rect(Screen.width - 417, Screen.height - 130, 102, 70),HandTexture, handStyle);
        if (GUI.Button(new Rect(Screen.width - 320,Screen.height - 130, 270, 90), string.Empty, startStyle))
             Application.LoadLevel("FigureItOut");
    }
}
