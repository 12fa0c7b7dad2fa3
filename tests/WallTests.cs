/*
 * Follows the walls of a level from spawn to exit and checks their figures, the flash every fifth
 * wall passed and the speed-up from holding right. The first case checks each wall once, in the
 * first frame its shapes are set. Partway through it shrinks the level's shapes, then runs until
 * every wall has been sent and has left the view.
 */
using System.Collections.Generic;
using System.Linq;
using FigureItOut;
using Xunit;

public class WallTests
{
    [Fact]
    public void LevelSendsItsWallsOfDistinctHiddenFiguresAcrossTheView()
    {
        Game.Start("FigureItOut");
        var level = Game.Find<Level>();
        var lanes = Game.Find<GameScript>().Lanes;
        var player = Game.Player;
        var walls = new List<WallController>();
        var seen = new HashSet<WallController>();
        Game.WaitUntil(() =>
        {
            foreach (var wall in level.VisibleWalls.Except(walls).ToList())
            {
                // A new wall appears only once the previous one has moved at least
                // WallSpawnDistance away from the spawn point.
                Assert.True(walls.Count == 0 || level.WallSpawnPoint.x - walls.Last().transform.position.x >= level.WallSpawnDistance);
                walls.Add(wall);
            }
            // A wall is checked once, in the first frame its Shapes are set, because seen.Add is
            // false for walls already checked.
            foreach (var wall in level.VisibleWalls.Where(wall => wall.Shapes != null && seen.Add(wall)))
            {
                var figures = wall.GetComponentsInChildren<FigureController>();
                var passable = figures.Select(figure => figure.FigureShape).Where(shape => shape != Shape.NoPass).ToList();
                Assert.Equal(passable.Distinct(), passable);
                Assert.Subset(new HashSet<Shape>(level.AvailableShapes), new HashSet<Shape>(passable));
                Assert.True(figures.Length == 0 || passable.Count > 0);
                // On each wall, passable shapes are distinct and come from the level's shapes, any
                // wall with figures has at least one passable figure, and each figure has a lane
                // of its own.
                Assert.Equal(figures.Length, figures.Select(figure => figure.Lane).Distinct().Count());
                Assert.All(figures, figure =>
                {
                    Assert.Equal(lanes[figure.Lane], figure.transform.position.y);
                    Assert.Equal(Game.Shown(figure.FigureShape, player.PlayerShape), Game.Sprite(figure));
                });
            }
            // From the sixth wall on, the level has fewer shapes than lanes.
            if (seen.Count == 5)
            {
                level.AvailableShapes.Remove(Shape.Triangle);
            }
            Assert.All(Game.FindAll<WallController>(), wall => Assert.InRange(wall.transform.position.x, -11.1f, level.WallSpawnPoint.x));
            // The wait ends once LevelLength walls have been sent and none is still visible, with
            // a limit of 150 s.
            return walls.Count == level.LevelLength && level.VisibleWalls.Count == 0;
        }, 150);
        Assert.Empty(Game.FindAll<WallController>());
        Assert.Empty(Game.FindAll<FigureController>());
    }

    [Fact]
    public void EveryFifthWallPassedFlashesAndDrawsAShape()
    {
        Game.Start("FigureItOut");
        var flash = Game.Renderer("Flash");
        for (var passed = 1; passed <= 5; passed++)
        {
            Game.Leave(Game.MeetNextWall());
            // The flash is on only right after the fifth wall has been passed.
            Assert.Equal(passed == 5, flash.enabled);
        }
        Assert.Equal(Game.Player.PlayerShape + "Eyes", Game.Sprite("PlayerEyes"));
        Game.Type("wait 0.06");
        // The flash is off again 0.06 s later.
        Assert.False(flash.enabled);
    }

    [Fact]
    public void HoldingRightSpeedsTheWallsUpTillASecondAfter()
    {
        Game.Start("FigureItOut");
        var wall = Game.Find<WallController>();
        Game.Type("hold right 0.5");
        Assert.Equal(10, wall.HorizontalSpeed);
        Game.Type("wait 0.4");
        Assert.Equal(10, wall.HorizontalSpeed);
        Game.Type("wait 0.2");
        // Counted from when the hold began, the walls still run at speed 10 at 0.9 s and are back
        // to 5 at 1.1 s.
        Assert.Equal(5, wall.HorizontalSpeed);
    }
}
