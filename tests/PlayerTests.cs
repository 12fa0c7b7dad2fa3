/*
 * Plays the game scene with typed key presses and checks the player's lanes, shapes, lives, score
 * and power-ups. Each case starts the scene fresh, then uses the Game helpers to find the next
 * wall's figures, steer into a figure's lane and wait frame by frame for the touch. Scores are
 * read in the frame before the touch, because a point for each second can land in the same frame
 * as the figure's points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FigureItOut;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void UpAndDownMoveOneLaneWithinTheOuterOnesButNotOnAWall()
    {
        Game.Start("FigureItOut");
        var player = Game.Player.transform;
        // The lanes lie at y 2.5, 0 and -2.5 and the player starts in the middle one. A second up
        // at the top, or a second down at the bottom, leaves the player where it is.
        foreach (var (key, y) in new[] { ("up", 2.5f), ("up", 2.5f), ("down", 0f), ("down", -2.5f), ("down", -2.5f) })
        {
            Game.Type("press " + key);
            Game.Type("wait 0.5");
            Assert.Equal(y, player.position.y, 3);
        }
        var figure = Game.NextFigures()[0];
        Game.Meet(figure);
        var lane = player.position.y;
        // Lane 0 is the top one, since Meet takes the lane as (2.5 - y) / 2.5. The chosen key
        // always has a free lane to move into, so an unchanged y shows that the wall blocks the
        // move.
        Game.Type(figure.Lane == 0 ? "press down" : "press up");
        Game.Type("wait 0.5");
        Assert.Equal(lane, player.position.y);
    }

    [Fact]
    public void ShapeKeysCycleOrPickTheShapeAndTheWallsFollow()
    {
        Game.Start("FigureItOut");
        var player = Game.Player;
        var figures = Game.NextFigures();
        // The starting shape is Square. d moves Square to Circle and Triangle to Square, a moves
        // Circle to Square and Square to Triangle, and the typed shape name picks that shape
        // directly.
        foreach (var (key, shape) in new[] { ("d", Shape.Circle), ("a", Shape.Square), ("a", Shape.Triangle), ("d", Shape.Square), ("Circle", Shape.Circle) })
        {
            Game.Type("press " + key);
            Assert.Equal(shape, player.PlayerShape);
            Assert.Equal(shape.ToString(), Game.Sprite(player));
            Assert.Equal(shape + "Eyes", Game.Sprite("PlayerEyes"));
            // Figures keep their own shape, but their sprite follows the player's shape: only a
            // matching figure or a NoPass one shows its real sprite, and the rest show HiddenWall.
            Assert.All(figures, figure => Assert.Equal(Game.Shown(figure.FigureShape, shape), Game.Sprite(figure)));
        }
    }

    [Fact]
    public void PassingTheFigureOfOwnShapeScoresAndTakesTheLanesPowerUp()
    {
        Game.Start("FigureItOut");
        // The first pickup comes with the first wall, so the second wall is met alone.
        Game.Leave(Game.NextFigures()[0]);
        var player = Game.Player;
        var lives = player.Lives;
        var figure = Game.NextFigures().First(found => found.FigureShape != Shape.NoPass);
        var lane = Game.FindAll<LaneController>().First(found => found.Id == figure.Lane);
        lane.CurrentPowerUp = PowerUp.Life;
        Game.Type("press " + figure.FigureShape);
        // Meet returns the score from the frame before the touch, so the difference is what the
        // touch itself added.
        var before = Game.Meet(figure);
        // A second's point may fall in the same frame.
        Assert.InRange(player.Score - before, 10, 11);
        Assert.Equal(lives + 1, player.Lives);
        Assert.Equal(PowerUp.None, lane.CurrentPowerUp);
        // The label stays up for about 1.5 s after the touch frame: it is still there after 1.48 s
        // and gone 0.02 s later.
        Assert.Contains("PowerUpLabel (0, 0, 0) text \"Life\"", Game.Type("wait 1.48"));
        Assert.DoesNotContain("PowerUpLabel (0, 0, 0) text", Game.Type("wait 0.02"));
    }

    [Fact]
    public void AnotherShapeHurtsByLivesTillThePlayerIsDeadAndStill()
    {
        Game.Start("FigureItOut");
        var player = Game.Player;
        var damage = Game.FindAll<GUIText>().First(text => text.name == "DamageLabel");
        // The player starts with three lives, and each wrong figure takes one away. The eye sprite
        // names the count that is left, and at 0 lives it becomes EyesDead.
        foreach (var (lives, eyes) in new[] { (2, "Limo"), (1, "Teeth"), (0, "Dead") })
        {
            var figure = Game.NextFigures()[0];
            if (figure.FigureShape == player.PlayerShape)
            {
                // Changing the shape makes sure the figure is one that hurts.
                Game.Type("press d");
            }
            Game.Meet(figure);
            var shape = player.PlayerShape.ToString();
            Assert.Equal(lives, player.Lives);
            // The clip is named after the shape and the number of hits so far, so a Square player
            // with 2 lives left plays Square1.
            Assert.Equal(shape + (3 - lives), player.GetComponent<AudioSource>().clip.name);
            Assert.Equal(lives > 0 ? shape + eyes : "EyesDead", Game.Sprite("PlayerEyes"));
            Assert.True(damage.enabled);
            Game.Type("wait 1.5");
            Assert.False(damage.enabled);
            Game.Leave(figure);
        }
        var dead = player.PlayerShape + "Dead";
        Assert.Equal(dead, Game.Sprite(player));
        var (score, y) = (player.Score, player.transform.position.y);
        foreach (var key in new[] { "up", "down", "d", "Circle" })
        {
            Game.Type("press " + key);
        }
        Game.Type("wait 20");
        // Once dead, the player ignores the up, down and shape keys, and 20 s later lives, score,
        // y and sprites are all unchanged.
        Assert.Equal((0, score, y, dead, "EyesDead"), (player.Lives, player.Score, player.transform.position.y, Game.Sprite(player), Game.Sprite("PlayerEyes")));
    }

    [Fact]
    public void ScoreCountsASecond()
    {
        // Start has run 0.02 s and the score is already 1; after 2.52 s it is 3, so the count
        // stays one ahead of the whole seconds that have passed.
        Assert.Contains("ScoreLabel (0, 0, 0) text \"Score: 1\"", Game.Start("FigureItOut"));
        Assert.Contains("ScoreLabel (0, 0, 0) text \"Score: 3\"", Game.Type("wait 2.5"));
    }

    [Theory]
    [InlineData(PowerUp.Slow, 2f)]
    [InlineData(PowerUp.Fast, 10f)]
    public void SlowAndFastSetTheWallsSpeedForThreeSeconds(PowerUp powerUp, float speed)
    {
        Game.Start("FigureItOut");
        Game.Type("wait 31");
        Game.MeetNextWall(powerUp);
        var walls = Game.Find<Level>().VisibleWalls;
        // Slow sets every visible wall to speed 2 and Fast to 10, against a normal speed of 5.
        Assert.All(walls, wall => Assert.Equal(speed, wall.HorizontalSpeed));
        Assert.Contains("PowerUpLabel (0, 0, 0) text \"" + powerUp + "\"", Game.Type("wait 1"));
        Game.Type("wait 1.9");
        Assert.All(walls, wall => Assert.Equal(speed, wall.HorizontalSpeed));
        Game.Type("wait 0.1");
        // The speed holds 2.9 s after the touch frame and is back to 5 at 3.0 s.
        Assert.All(walls, wall => Assert.Equal(5, wall.HorizontalSpeed));
    }

    [Fact]
    public void InvisibleHidesThePlayerFlashesTheCameraAndSparesItForFiveSeconds()
    {
        Game.Start("FigureItOut");
        Game.Type("wait 31");
        var player = Game.Player;
        var camera = Game.Find<Camera>();
        var figure = Game.MeetNextWall(PowerUp.Invisible);
        var colours = new HashSet<Color>();
        for (var frame = 0; frame < 10; frame++)
        {
            // For each of these frames, an animator reports that it is playing and the camera's
            // background colour is sampled.
            Assert.Contains("playing", Game.Type("wait 0.02"));
            colours.Add(camera.backgroundColor);
        }
        Assert.True(colours.Count > 1);
        Assert.False(Game.Renderer("Cube").enabled || Game.Renderer("PlayerEyes").enabled);
        // Right speeds the walls up, so that the next one comes while the player is invisible.
        Game.Leave(figure, "press right");
        var next = Game.NextFigures()[0];
        if (next.FigureShape == player.PlayerShape)
        {
            Game.Type("press d");
        }
        // Lives stay at 3 after the player touches a figure of another shape, because the hit came
        // inside the invisible spell.
        Game.Meet(next, "press right");
        Assert.Equal(3, player.Lives);
        Game.Type("wait 5");
        var background = camera.backgroundColor;
        Assert.DoesNotContain("playing", Game.Type("wait 1"));
        Assert.True(Game.Renderer("Cube").enabled && Game.Renderer("PlayerEyes").enabled);
        // Six seconds on, the animation has stopped, both renderers are back on and the background
        // no longer changes from frame to frame.
        Assert.Equal(background, camera.backgroundColor);
    }

    [Fact]
    public void PickupsChangeTheScoreByTheirValueOrPlayYea()
    {
        // A pickup's sprite name gives its score change, and yea adds nothing but plays its own
        // clip.
        var values = new Dictionary<string, int> { { "10", 10 }, { "-10", -10 }, { "100", 100 }, { "-100", -100 }, { "yea", 0 } };
        Game.Start("FigureItOut");
        var player = Game.Player;
        // The pickup's y is rounded to the nearest lane; for example, y 1.9 gives round(0.76) = 1,
        // which is lane y 2.5.
        Func<SinglePowerUpController, float> laneY = pickup => 2.5f * (float)Math.Round(pickup.transform.position.y / 2.5f);
        SinglePowerUpController taken = null;
        // The first pickup comes with the first wall; a later one that drifts along a lane is met alone.
        Game.WaitUntil(() => (taken = Game.FindAll<SinglePowerUpController>().Skip(1)
                                  .FirstOrDefault(pickup => Math.Abs(pickup.transform.position.y - laneY(pickup)) < 1)) != null);
        // The player starts in the middle lane, so a single press, or none at all, brings it into
        // the pickup's lane.
        Game.Type(laneY(taken) > 0 ? "press up" : laneY(taken) < 0 ? "press down" : "wait 0");
        var before = 0;
        Game.WaitUntil(() =>
        {
            var gone = !Game.FindAll<SinglePowerUpController>().Contains(taken);
            before = gone ? before : player.Score;
            return gone;
        });
        var value = Game.Sprite(taken);
        // The score gain minus the pickup's value may be 0 or 1, since a second's point can fall
        // in the same frame.
        Assert.InRange(player.Score - before - values[value], 0, 1);
        Assert.True(value != "yea" || player.GetComponent<AudioSource>().clip.name == "yea");
        // The pickup vanished within 1 of the player's x, which means touching the player took it.
        Assert.InRange(taken.transform.position.x, player.transform.position.x - 1, player.transform.position.x + 1);
    }
}
