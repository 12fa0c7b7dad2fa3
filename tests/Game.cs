using System;
using System.IO;
using System.Linq;
using FigureItOut;
using UnityEngine;
using Xunit;

// The engine's scene is one for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes through the runner with typed commands, as a user does.
/// </summary>
internal static class Game
{
    public static string Start(string scene)
    {
        Program.Register();
        Runner.Load(scene);
        return Type("wait 0.02");
    }

    /// <summary>
    /// Runs one command and returns the screen printed after it.
    /// </summary>
    public static string Type(string command)
    {
        var screen = new StringWriter();
        Runner.Execute(command, screen);
        return screen.ToString();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    public static T[] FindAll<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    public static PlayerController Player { get { return Find<PlayerController>(); } }

    public static string Sprite(string objectName)
    {
        return FindAll<tk2dSprite>().First(sprite => sprite.name == objectName).CurrentSprite.name;
    }

    public static string Sprite(Component component)
    {
        return component.GetComponent<tk2dSprite>().CurrentSprite.name;
    }

    public static Renderer Renderer(string objectName)
    {
        return FindAll<Renderer>().First(renderer => renderer.name == objectName);
    }

    /// <summary>
    /// What a figure shows to a player of the given shape.
    /// </summary>
    public static string Shown(Shape figure, Shape player)
    {
        return figure == player || figure == Shape.NoPass ? figure.ToString() : "HiddenWall";
    }

    /// <summary>
    /// Types the step (a frame by default) until the condition holds.
    /// </summary>
    public static void WaitUntil(Func<bool> condition, float seconds = 60, string step = "wait 0.02")
    {
        for (var frames = 0; !condition(); frames++)
        {
            Assert.True(frames < seconds / Time.deltaTime, "waited too long");
            Type(step);
        }
    }

    /// <summary>
    /// The figures of the nearest wall that has some and has not reached the player yet.
    /// </summary>
    public static FigureController[] NextFigures()
    {
        FigureController[] figures = null;
        WaitUntil(() => (figures = FindAll<WallController>()
                             .Where(wall => wall.transform.position.x > Player.transform.position.x + 1)
                             .OrderBy(wall => wall.transform.position.x)
                             .Select(wall => wall.GetComponentsInChildren<FigureController>())
                             .FirstOrDefault(found => found.Length > 0)) != null);
        return figures;
    }

    /// <summary>
    /// Moves the player into the figure's lane, then waits for the frame in which they touch;
    /// returns the score of the frame before.
    /// </summary>
    public static int Meet(FigureController figure, string step = "wait 0.02")
    {
        var player = Player.transform;
        var lane = (int)Math.Round((2.5f - player.position.y) / 2.5f);
        for (; lane < figure.Lane; lane++)
        {
            Type("press down");
        }
        for (; lane > figure.Lane; lane--)
        {
            Type("press up");
        }
        var score = 0;
        WaitUntil(() =>
        {
            var touching = figure.transform.position.x < player.position.x + 1;
            score = touching ? score : Player.Score;
            return touching;
        }, step: step);
        return score;
    }

    /// <summary>
    /// Waits for the frame in which the figure leaves the player.
    /// </summary>
    public static void Leave(FigureController figure, string step = "wait 0.02")
    {
        WaitUntil(() => figure.transform.position.x <= Player.transform.position.x - 1, step: step);
    }

    /// <summary>
    /// Gives the lane of the next wall's first figure that can be passed the power-up, takes the
    /// figure's shape and meets it.
    /// </summary>
    public static FigureController MeetNextWall(PowerUp lanePowerUp = PowerUp.None)
    {
        var figure = NextFigures().First(found => found.FigureShape != Shape.NoPass);
        FindAll<LaneController>().First(lane => lane.Id == figure.Lane).CurrentPowerUp = lanePowerUp;
        Type("press " + figure.FigureShape);
        Meet(figure);
        return figure;
    }
}
