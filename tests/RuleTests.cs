/*
 * xUnit tests that drive a GameHarness through level starts, key presses and frames, then check
 * player positions, speeds, dropped item sprites and lives. Each test builds its own harness in a
 * using block, so it is disposed when the test ends. Players are put in place with the static
 * Place helper before any input is sent.
 */
using SFML.System;
using Xunit;
using static GameHarness;

/// <summary>
/// The rules the jobs rest on: walls, speeds and the item bag.
/// </summary>
public class RuleTests
{
    [Fact]
    public void Walls_StopADinoWhateverWayTheBorderIsDrawn()
    {
        using var game = new GameHarness();
        game.StartLevel();

        // The start room's left wall runs down from its point.
        Place(game.Player1, 236, 350);
        game.Press("a", 30);
        Assert.True(game.Player1.playerSprite.Position.X > 225);

        // The far right wall has a negative length: it runs up from (2420, 1170).
        Place(game.Player1, 2300, 700);
        Place(game.Player2, 2300, 700);
        game.Press("d", 30);
        Assert.True(game.Player1.playerSprite.Position.X < 2320);
    }

    [Fact]
    public void PlayerSpeed_DependsOnDistanceAndTheSpeedPotion()
    {
        using var game = new GameHarness();
        game.StartLevel();
        game.Player1.IsCollitionSpeedPlayer = true;

        (float, float) SpeedsApart(float distance)
        {
            // Both players are re-placed vertically apart by the given distance, and one frame
            // runs before the speeds are read.
            Place(game.Player1, 400, 350);
            Place(game.Player2, 400, 350 + distance);
            game.Frame();
            return (game.Player1.speed, game.Player2.speed);
        }

        // With the potion flag set, Player1 expects 1000 at 0 and 1100 apart but 400 at 700.
        // Player2 falls from 400 to 10 once 700 or more apart.
        Assert.Equal((1000f, 400f), SpeedsApart(0));
        Assert.Equal((400f, 10f), SpeedsApart(700));
        Assert.Equal((1000f, 10f), SpeedsApart(1100));
    }

    [Fact]
    public void ItemDrop_DropsAllFourItemsBeforeAnyRepeats()
    {
        using var game = new GameHarness();
        var items = new ItemsHandler();
        items.Initialize();
        var drop = new ItemDropManager();
        drop.Initialize(items);

        // Drops at X 0, 100, 200 and 300 must each leave one sprite at its own spot.
        for (int i = 0; i < 4; i++)
        {
            drop.RandomDrop(new Vector2f(i * 100, 0));
        }
        Assert.Equal(new[] { 0f, 100f, 200f, 300f }, items.itemSprites.Select(sprite => sprite.Position.X).Order());

        // The fifth drop must add exactly one sprite at 999.
        drop.RandomDrop(new Vector2f(999, 0));
        Assert.Single(items.itemSprites, sprite => sprite.Position.X == 999);
    }

    [Fact]
    public void ArenaSword_OnTheLastHeartKillsWithoutRemovingMoreHearts()
    {
        using var game = new GameHarness();
        game.EnterArena();
        game.Press("space", 2);
        game.Press("space", 2);
        // Two sword presses leave Player2 one heart.
        Assert.Equal(1, game.Player2.numPlayerLives);

        // The third hit lands on that last heart, and the test expects -1 lives, no heart sprites
        // and the dead flag set.
        game.Player1.IsCollitionSwordPlayer = true;
        game.Press("space", 2);

        Assert.Equal(-1, game.Player2.numPlayerLives);
        Assert.Empty(game.Player2.playerLives);
        Assert.True(game.Player2.isDead);
    }
}
