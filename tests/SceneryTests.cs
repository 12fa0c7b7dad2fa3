/*
 * Runs the game scene frame by frame and watches its scenery: the lanes' power-up colours, the
 * drifting clouds and the camera's background. Each check repeats across many frames, so rules
 * that only hold on average would fail.
 */
using System.Collections.Generic;
using System.Linq;
using FigureItOut;
using UnityEngine;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void LanesHoldOneRandomPowerUpAtATimeInItsColourForTheDelay()
    {
        Game.Start("FigureItOut");
        var colours = Game.Find<GameScript>().PowerUpColors;
        // Each power-up maps to a fixed colour, and None is grey.
        Assert.Equal(new[] { Color.gray, Color.yellow, Color.green, Color.blue, Color.red },
                     new[] { PowerUp.None, PowerUp.Life, PowerUp.Slow, PowerUp.Invisible, PowerUp.Fast }.Select(powerUp => colours[powerUp]));
        var lanes = Game.FindAll<LaneController>();
        Game.Type("wait 0.02");
        var drawn = lanes.Select(lane => lane.CurrentPowerUp).ToList();
        for (var second = 0; second < 90; second++)
        {
            Assert.True(lanes.Count(lane => lane.CurrentPowerUp != PowerUp.None) <= 1);
            Assert.All(lanes, lane => Assert.Equal(colours[lane.CurrentPowerUp], lane.renderer.material.color));
            // At most one lane holds a power-up at a time, and its renderer takes that power-up's
            // colour. For the first 30 s the lanes keep their first draw, and redraws may come
            // after that.
            Assert.True(second >= 30 || drawn.SequenceEqual(lanes.Select(lane => lane.CurrentPowerUp)));
            Game.Type("wait 1");
        }
    }

    [Fact]
    public void CloudsDriftAcrossFromEitherSideSixAtMost()
    {
        Game.Start("FigureItOut");
        var background = Game.Find<BacgroundScript>();
        var directions = new HashSet<Vector3>();
        // Running 3000 frames of 0.02 s gives 60 s of drift.
        for (var frame = 0; frame < 3000; frame++)
        {
            var clouds = Game.FindAll<CloudController>();
            // The background's list of clouds always matches every cloud in the scene.
            Assert.Equal(clouds, background.VisibleClouds);
            Assert.InRange(clouds.Length, 1, 6);
            Assert.All(clouds, cloud =>
            {
                Assert.InRange(cloud.transform.position.x, -11.1f, 11.1f);
                Assert.Contains(Game.Sprite(cloud), new[] { "Cloud1", "Cloud2", "Cloud3", "Cloud4" });
                directions.Add(cloud.Direction);
            });
            Game.Type("wait 0.02");
        }
        // Over the whole run, clouds move in exactly two directions.
        Assert.Equal(2, directions.Count);
    }

    [Fact]
    public void CameraTakesGradientColoursEveryFrameWhileEnabled()
    {
        Game.Start("FigureItOut");
        var script = Game.Find<CameraScript>();
        var camera = Game.Find<Camera>();
        script.EnableMindfuck = true;
        script.MindfuckMono = true;
        var colours = new HashSet<Color>();
        for (var frame = 0; frame < 20; frame++)
        {
            Game.Type("wait 0.02");
            var colour = camera.backgroundColor;
            // With both flags set, each colour is grey, meaning its red, green and blue are equal.
            Assert.True(colour.r == colour.g && colour.g == colour.b);
            colours.Add(colour);
        }
        Assert.True(colours.Count > 1);
        script.EnableMindfuck = false;
        var last = camera.backgroundColor;
        Game.Type("wait 1");
        // Turning the first flag off freezes the background at its last colour.
        Assert.Equal(last, camera.backgroundColor);
    }
}
