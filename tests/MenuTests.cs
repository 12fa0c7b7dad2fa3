/*
 * Drives the menu scene through the runner with clicks, checking the button rectangles (x, y,
 * width, height) it prints. Clicks just past a button's right or bottom edge leave the menu up,
 * one inside start opens the game, and exit ends a scripted run before later lines are read.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartLoadsTheGameScene()
    {
        var screen = Game.Start("Menu");
        Assert.Contains("Box logo (50, 50, 924, 540)", screen);
        Assert.Contains("Button exit (50, 638, 270, 90)", screen);
        Assert.Contains("Button hand (607, 638, 102, 70)", screen);
        Assert.Contains("Button start (704, 638, 270, 90)", screen);
        // Start spans x 704 to 974 and y 638 to 728, so x 974 and y 728 fall just outside it,
        // while 973, 727 is inside.
        Assert.StartsWith("== Menu", Game.Type("click 974 700"));
        Assert.StartsWith("== Menu", Game.Type("click 800 728"));
        Assert.StartsWith("== FigureItOut, 0 s", Game.Type("click 973 727"));
    }

    [Fact]
    public void ExitEndsTheRun()
    {
        Program.Register();
        var output = new StringWriter();
        Runner.Run("Menu", new StringReader("click 320 700\nclick 50 638\nclick 800 650\n"), output);
        // The 320, 700 click is just past exit's right edge and changes nothing; no game screen
        // appears, so the later click inside start is never acted on.
        Assert.Equal(2, Regex.Matches(output.ToString(), "== Menu").Count);
        Assert.DoesNotContain("FigureItOut", output.ToString());
    }
}
