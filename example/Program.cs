/*
 * Registers a build method for each scene name with Runner, starts with "Menu", and treats each
 * line of standard input as one command, printing the screen after it. A build method only creates
 * objects and sets their fields. Runner calls it after emptying the scene, and Awake and Start run
 * in the frame after that, so every value set here is in place before them.
 */
using System;
using System.Collections.Generic;
using FigureItOut;
using UnityEngine;

/// <summary>
/// The start: builds the scenes that the engine's editor would hold and runs them on the typed
/// commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Register();
        // Reading stops when standard input ends or once the game has quit.
        Runner.Run("Menu", Console.In, Console.Out);
    }

    public static void Register()
    {
        // These names are the ones Application.LoadLevel takes to switch scenes; adding a name a
        // second time replaces its build method.
        Runner.AddScene("Menu", BuildMenu);
        Runner.AddScene("FigureItOut", BuildGame);
    }

    private static void BuildMenu()
    {
        var menu = new GameObject("Menu").AddComponent<MenuM>();
        menu.LogoTexture = new Texture();
        menu.HandTexture = new Texture();
        // Each GUI control drawn is printed with its style's name and rect, so these names
        // identify the controls on the printed screen.
        menu.logoStyle = new GUIStyle { name = "logo" };
        menu.exitStyle = new GUIStyle { name = "exit" };
        menu.handStyle = new GUIStyle { name = "hand" };
        menu.startStyle = new GUIStyle { name = "start" };
    }

    private static void BuildGame()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        var view = camera.AddComponent<tk2dCamera>();
        view.ViewWidth = 20;
        view.ViewHeight = 15;
        camera.AddComponent<CameraScript>();
        new GameObject("Game").AddComponent<GameScript>();
        // Gives three lanes with Id 0, 1 and 2 at y 2.5, 0 and -2.5.
        for (int i = 0; i < 3; i++)
        {
            var lane = new GameObject("Lane" + i);
            lane.transform.position = new Vector3(0, 2.5f - 2.5f * i, 0);
            lane.AddComponent<Renderer>();
            lane.AddComponent<LaneController>().Id = i;
        }

        var level = new GameObject("Level").AddComponent<Level>();
        level.AvailableShapes = new List<Shape> { Shape.Square, Shape.Circle, Shape.Triangle };
        // Prefabs stay out of the scene, so they are never updated and never collide; the level
        // only works with clones of them.
        var figure = Runner.Prefab("Figure");
        figure.tag = "Shape";
        figure.AddComponent<tk2dSprite>();
        figure.AddComponent<Renderer>();
        figure.AddComponent<Collider>();
        level.WallPrefab = Runner.Prefab("Wall").AddComponent<WallController>();
        // Instantiate clones the whole object and returns the clone's component at the same index,
        // so every clone gets the tag and the components set above.
        level.WallPrefab.FigurePrefab = figure.AddComponent<FigureController>();
        var power = Runner.Prefab("Power");
        power.tag = "Power";
        power.AddComponent<tk2dSprite>();
        power.AddComponent<Renderer>();
        power.AddComponent<Collider>();
        level.PowerPrefab = power.AddComponent<SinglePowerUpController>();

        var player = new GameObject("Player");
        player.transform.position = new Vector3(-8, 0, 0);
        player.AddComponent<tk2dSprite>();
        player.AddComponent<tk2dSpriteAnimator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider>();
        player.AddComponent<PlayerController>();
        var eyes = new GameObject("PlayerEyes");
        eyes.AddComponent<tk2dSprite>();
        eyes.AddComponent<Renderer>();
        var cube = new GameObject("Cube");
        cube.AddComponent<Renderer>();
        // Each part is placed on the player before it is parented, so it starts at the player and
        // keeps that offset as the player moves.
        foreach (var part in new[] { eyes, cube })
        {
            part.transform.position = player.transform.position;
            part.transform.parent = player.transform;
        }

        // A disabled renderer prints as hidden, while a disabled label prints nothing until it is
        // enabled.
        new GameObject("Flash").AddComponent<Renderer>().enabled = false;
        new GameObject("ScoreLabel").AddComponent<GUIText>();
        var damageLabel = new GameObject("DamageLabel").AddComponent<GUIText>();
        damageLabel.text = "Ouch!";
        damageLabel.enabled = false;
        new GameObject("PowerUpLabel").AddComponent<GUIText>().enabled = false;

        var cloud = Runner.Prefab("Cloud");
        cloud.AddComponent<tk2dSprite>();
        cloud.AddComponent<Renderer>();
        new GameObject("Background").AddComponent<BacgroundScript>().Prefab = cloud.AddComponent<CloudController>();
    }
}
