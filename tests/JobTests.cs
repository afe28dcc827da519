/*
 * Runs each game feature end to end on a real window. Every test builds a GameHarness, steps the
 * game a frame at a time, sends real key presses through xdotool and reads the game's private
 * fields by reflection. Textures are compared by identity: AssetManager keeps one Texture per path
 * and TextureOf asks it for the same path, so Assert.Same shows a sprite was given that file.
 * Tests reach the level or the arena through StartLevel or EnterArena, and each harness closes its
 * window when disposed at the end of its using block.
 */
using Pelranix.Game;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using Xunit;
using static GameHarness;

/// <summary>
/// One test for each job in JOBS.md, through the started game.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_OpensTheWindowOnTheMenuWithItsPicturesAndMusic()
    {
        using var game = new GameHarness();
        game.Frame();

        Assert.True(game.Window.IsOpen);
        Assert.Equal(800u, game.Window.Size.X);
        Assert.Equal(600u, game.Window.Size.Y);
        Assert.Equal("Menu", game.Scene);
        Assert.Same(TextureOf("./Assets/title_controls.png"), game.Menu.title.Texture);
        Assert.Same(TextureOf("./Assets/menu_dino1_left.png"), Get<Sprite>(game.Menu, "leftSelection").Texture);
        Assert.Same(TextureOf("./Assets/menu_dino1_right.png"), Get<Sprite>(game.Menu, "rightSelection").Texture);
        Assert.Equal(SoundStatus.Playing, Get<GameSound>(game.Menu, "gameSound").menuMusic.Status);
    }

    [Fact]
    public void PickDinos_ChangesTheSelectionPicturesAndSpriteSheets()
    {
        using var game = new GameHarness();
        game.Frame();

        // Each Press holds the key for five frames and waits out the attack cooldown; the asserts
        // expect 2 to put dino 2 on the left and 0 to put dino 3 on the right.
        game.Press("2");
        game.Press("0");

        Assert.Same(TextureOf("./Assets/menu_dino2_left.png"), Get<Sprite>(game.Menu, "leftSelection").Texture);
        Assert.Same(TextureOf("./Assets/menu_dino3_right.png"), Get<Sprite>(game.Menu, "rightSelection").Texture);
        Assert.Equal("./Assets/dino2_move_crown.png", game.Player1.spritePathCrown);
        Assert.Equal("./Assets/dino3_move_helmet.png", game.Player2.spritePathHelmet);

        // The move sheets are checked only after space starts the level, while the crown and
        // helmet paths above are already set in the menu.
        game.Press("space", 2);
        Assert.Same(TextureOf("./Assets/dino2_move_normal.png"), game.Player1.playerSprite.Texture);
        Assert.Same(TextureOf("./Assets/dino3_move_normal.png"), game.Player2.playerSprite.Texture);
    }

    [Fact]
    public void StartTheLevel_SpaceSwitchesToTheMainGameAndStopsTheMusic()
    {
        using var game = new GameHarness();

        game.StartLevel();

        Assert.Equal("MainGame", game.Scene);
        Assert.Equal(SoundStatus.Stopped, Get<GameSound>(game.Menu, "gameSound").menuMusic.Status);
    }

    [Fact]
    public void Move_KeysMoveAndAnimateBothDinosAndTheCameraFollows()
    {
        using var game = new GameHarness();
        game.StartLevel();
        Vector2f start1 = game.Player1.playerSprite.Position;
        Vector2f start2 = game.Player2.playerSprite.Position;

        // d is held through xdotool rather than Press, because Press lets go before it returns and
        // the running animation can only be read while the key is down.
        Xdotool("keydown d");
        Thread.Sleep(50);
        game.Frames(10);
        Assert.Equal("RunRight", Animation(game.Player1));
        Xdotool("keyup d");
        game.Press("KP_8", 10);

        // Both end positions are read after the KP_8 press, so player1 must also stay put through
        // its ten held frames and the two after the key-up.
        Vector2f end1 = game.Player1.playerSprite.Position;
        Vector2f end2 = game.Player2.playerSprite.Position;
        // Under 600 apart a dino walks 400 a second, 400 / 60 a frame.
        Assert.Equal(400 / 60f * 10, end1.X - start1.X, 0.01f);
        Assert.Equal(start1.Y, end1.Y);
        Assert.True(end2.Y < start2.Y - 30);
        Assert.Equal(start2.X, end2.X);
        Assert.Equal("IdleRight", Animation(game.Player1));
        Assert.Equal("IdleUp", Animation(game.Player2));

        Vector2f center = game.Window.GetView().Center;
        // CameraViewPoint centres on the middle of each sprite's global bounds, so +84 expects
        // bounds 168 wide and high starting at the sprite position; x positions 466.67 and 400
        // give 433.33 + 84 = 517.33.
        Assert.Equal((end1.X + end2.X) / 2 + 84, center.X, 0.01f);
        Assert.Equal((end1.Y + end2.Y) / 2 + 84, center.Y, 0.01f);
    }

    [Fact]
    public void EnemyFire_TakesHeartsAndTheLastOneSendsBothDinosBack()
    {
        using var game = new GameHarness();
        game.StartLevel();
        EnemyHandler enemy = Get<EnemyHandler>(game.MainGame, "enemy");
        Player player1 = game.Player1;
        Assert.Equal(5, enemy.projectiles.Count);

        // Enemy 4's fireball flying right.
        Fire fire = enemy.projectiles[4];
        // Player1 is put 60 left of and 30 above the fireball's bounds, so the fireball reaches it
        // within two frames.
        Place(player1, fire.fireBounds.Left - 60, fire.fireBounds.Top - 30);
        Place(game.Player2, 1500, 1150);
        game.Frames(2);

        Assert.Equal(2, player1.numPlayerLives);
        Assert.Equal(2, player1.playerLives.Count);
        Assert.True(player1.isHurt);
        Assert.StartsWith("Hurt", Animation(player1));

        // Two frames later the asserts expect a full reset: three red hearts and both dinos back
        // at (400, 350).
        game.Frames(2);
        Assert.Equal(3, player1.numPlayerLives);
        Assert.All(player1.playerLives, heart => Assert.Equal(Color.Red, heart.FillColor));
        Assert.Equal(new Vector2f(400, 350), player1.playerSprite.Position);
        Assert.Equal(new Vector2f(400, 350), game.Player2.playerSprite.Position);

        // One 4-second frame is expected to add a fireball for each live enemy: five here, from 5
        // to 10, and four in the next test once enemy 1 is gone.
        game.Frame(4f);
        Assert.Equal(10, enemy.projectiles.Count);
    }

    [Fact]
    public void FightEnemies_ThirdHitRemovesTheEnemyDropsAnItemAndLightsARune()
    {
        using var game = new GameHarness();
        game.StartLevel();
        EnemyHandler enemy = Get<EnemyHandler>(game.MainGame, "enemy");
        Teleporter teleporter = Get<Teleporter>(game.MainGame, "teleporter");
        ItemsHandler items = Get<ItemsHandler>(game.MainGame, "items");
        // Player1 stands within reach of enemy 1, and each Press of space is one attack that takes
        // one of its three hearts.
        Place(game.Player1, 1250, 1060);
        game.Frame();

        game.Press("space", 2);
        Assert.Equal(2, enemy.enemy1Lives.Count);
        // The rune stays dark until the last heart goes.
        Assert.False(teleporter.isRune1active);
        game.Press("space", 2);
        game.Press("space", 2);

        Assert.Equal(0, enemy.numEnemy1Lives);
        Assert.Empty(enemy.enemy1Lives);
        Assert.False(enemy.shouldDrawProjectiles1);
        Assert.True(teleporter.isRune1active);
        // A killed enemy's hitbox is parked at (-60000, -60000) and it stops firing; Assert.Single
        // requires exactly one item sprite at the drop spot.
        Assert.Equal(new Vector2f(-60000, -60000), enemy.hitbox1.Position);
        Assert.Single(items.itemSprites, sprite => sprite.Position.Equals(new Vector2f(1410, 1120)));

        int fireballs = enemy.projectiles.Count;
        game.Frame(4f);
        Assert.Equal(fireballs + 4, enemy.projectiles.Count);
    }

    [Fact]
    public void Items_EachPickupGivesItsEffectAndPlaysTheSound()
    {
        using var game = new GameHarness();
        game.StartLevel();
        ItemsHandler items = Get<ItemsHandler>(game.MainGame, "items");
        GameSound sound = Get<GameSound>(game.MainGame, "gameSound");
        Player player1 = game.Player1;
        Vector2f spot = player1.playerSprite.Position;

        // Both dinos stand on the spot; the first to touch an item takes it.
        items.crownSprite.Position = spot;
        game.Frames(2);
        // The crown gives 3 + 2 = 5 hearts with the fifth in the crown colour; player2 keeps 3
        // because player1 takes the item first.
        Assert.Equal(5, player1.numPlayerLives);
        Assert.Equal(player1.colorCrown, player1.playerLives[4].FillColor);
        Assert.Same(TextureOf("./Assets/dino1_move_crown.png"), player1.playerSprite.Texture);
        Assert.Equal(SoundStatus.Playing, sound.collectSound.Status);
        Assert.Equal(3, game.Player2.numPlayerLives);

        // The sword is placed 30 to the right of the spot, and space is held through xdotool so
        // the sword animation can be read while the key is down.
        items.swordSprite.Position = spot + new Vector2f(30, 0);
        game.Frames(2);
        Assert.True(player1.IsCollitionSwordPlayer);
        Xdotool("keydown space");
        Thread.Sleep(50);
        game.Frames(2);
        Assert.StartsWith("Sword", Animation(player1));
        Xdotool("keyup space");

        items.speedSprite.Position = spot;
        game.Frames(2);
        Assert.Equal(1000f, player1.speed);

        items.shrinkSprite.Position = spot;
        game.Frames(2);
        Assert.Equal(new Vector2f(1.2f, 1.2f), player1.playerSprite.Scale);
    }

    [Fact]
    public void Teleporter_BothDinosOnTheLitTriggerSwitchToTheArena()
    {
        using var game = new GameHarness();
        game.StartLevel();
        Teleporter teleporter = Get<Teleporter>(game.MainGame, "teleporter");
        teleporter.isRune1active = teleporter.isRune2active = teleporter.isRune3active = teleporter.isRune4active = true;
        Place(game.Player1, 2180, 600);
        // With all four runes lit, one dino on the trigger is still not enough: after four frames
        // the scene is still MainGame.
        game.Frames(4);
        Assert.Equal("MainGame", game.Scene);

        Place(game.Player2, 2180, 600);
        game.Frames(3);

        Assert.Equal("Arena", game.Scene);
    }

    [Fact]
    public void ArenaDuel_HitsTakeHeartsAndTheLastOneEndsTheFight()
    {
        using var game = new GameHarness();
        game.EnterArena();
        ArenaBorder border = Get<ArenaBorder>(game.Arena, "arenaBorder");
        Player player1 = game.Player1;
        Player player2 = game.Player2;

        // In the arena, space is player1's attack and Return is player2's; a plain hit takes one
        // heart, from 3 to 2.
        game.Press("space", 2);
        Assert.Equal(2, player2.numPlayerLives);
        Assert.Equal(2, player2.playerLives.Count);
        game.Press("Return", 2);
        Assert.Equal(2, player1.numPlayerLives);

        // With the sword flag set, one hit takes the last two hearts, from 2 to 0, and the fight
        // ends.
        player1.IsCollitionSwordPlayer = true;
        game.Press("space", 2);
        Assert.Equal(0, player2.numPlayerLives);
        Assert.Empty(player2.playerLives);
        Assert.True(player2.isDead);
        Assert.StartsWith("Dead", Animation(player2));
        Assert.False(border.pvpEnabled);
        Assert.Equal(0f, player2.speed);

        // After the fight has ended, player2's Return takes no heart from player1.
        game.Press("Return", 2);
        Assert.Equal(2, player1.numPlayerLives);

        // The arena's left wall holds a dino walking into it.
        Place(player1, 1816, 600);
        // Thirty frames at 400 a second would carry the dino 200 units, to x 1616; the assert lets
        // it move at most 11 units left of its start.
        game.Press("a", 30);
        Assert.True(player1.playerSprite.Position.X > 1805);
    }

    [Fact]
    public void BossHelmet_TheDinoThatTouchesItGetsThreeCyanHearts()
    {
        using var game = new GameHarness();
        game.EnterArena();
        BossHelmet helmet = Get<BossHelmet>(game.Arena, "bossHelmet");
        Vector2f spot = helmet.helmetSprite.Position;
        Assert.Contains((spot.X, spot.Y), new[] { (2400f, 200f), (3000f, 200f), (2400f, 1000f), (2000f, 800f), (3000f, 800f) });

        Place(game.Player1, spot.X, spot.Y);
        Place(game.Player2, spot.X, spot.Y);
        game.Frames(2);

        Player player1 = game.Player1;
        // The helmet gives 3 + 3 = 6 hearts with the sixth in the helmet colour; player2 keeps 3.
        Assert.Equal(6, player1.numPlayerLives);
        Assert.Equal(player1.colorBossHelmet, player1.playerLives[5].FillColor);
        Assert.Same(TextureOf("./Assets/dino1_move_helmet.png"), player1.playerSprite.Texture);
        Assert.Equal(SoundStatus.Playing, Get<GameSound>(game.Arena, "gameSound").collectSound.Status);
        Assert.Equal(3, game.Player2.numPlayerLives);
    }

    [Fact]
    public void BackToTheMenu_MResetsBothPlayers()
    {
        using var game = new GameHarness();
        game.EnterArena();
        game.Player1.IsCollitionSwordPlayer = true;
        game.Player1.IsCollitionCrownPlayer = true;
        // The sword hit takes two hearts, from 3 to 1, so m has changed hearts and flags to reset.
        game.Press("space", 2);
        Assert.Equal(1, game.Player2.numPlayerLives);

        game.Press("m", 2);

        Assert.Equal("Menu", game.Scene);
        foreach (Player player in new[] { game.Player1, game.Player2 })
        {
            Assert.Equal(3, player.numPlayerLives);
            Assert.Equal(3, player.playerLives.Count);
            Assert.All(player.playerLives, heart => Assert.Equal(Color.Red, heart.FillColor));
            Assert.False(player.IsCollitionSwordPlayer || player.IsCollitionCrownPlayer || player.isDead);
            Assert.Equal("./Assets/dino1_move_normal.png", player.normalSpritePath);
            Assert.Equal(new Vector2f(400, 350), player.playerSprite.Position);
        }
    }

    [Fact]
    public void SecondRound_AfterADuelAndMTheLevelAndTheArenaPlayAgain()
    {
        using var game = new GameHarness();
        game.EnterArena();
        game.Player1.IsCollitionSwordPlayer = true;
        game.Press("space", 2);
        game.Press("space", 2);
        Assert.True(game.Player2.isDead);
        game.Press("m", 2);

        game.Press("space", 2);
        Assert.Equal("MainGame", game.Scene);
        Assert.Equal(new Vector2f(400, 350), game.Player1.playerSprite.Position);

        // No runes are lit this round before both dinos step on the trigger, yet the arena is
        // expected within three frames.
        Place(game.Player1, 2180, 600);
        Place(game.Player2, 2180, 600);
        game.Frames(3);
        Assert.Equal("Arena", game.Scene);
        game.Press("space", 2);
        // One hit now takes a single heart, from 3 to 2, so m must have cleared the sword flag.
        Assert.Equal(2, game.Player2.numPlayerLives);
    }

    [Fact]
    public void Window_ResizingKeepsOneToOneAndClosingEndsTheGame()
    {
        using (var game = new GameHarness())
        {
            game.Frame();
            Vector2f center = game.Window.GetView().Center;

            Xdotool("windowsize " + WindowId() + " 1000 700");
            // xdotool resizes the window from outside the game, so frames are stepped for up to
            // 100 tries, about a second of sleeps, until the new width shows.
            for (int i = 0; i < 100 && game.Window.Size.X != 1000; i++)
            {
                Thread.Sleep(10);
                game.Frame();
            }

            View view = game.Window.GetView();
            // The view is expected to match the new window size one to one while keeping its
            // earlier centre.
            Assert.Equal(new Vector2f(1000, 700), view.Size);
            Assert.Equal(center, view.Center);
        }

        // This harness skips Initialize, and the close request is sent before Run, which is
        // expected to return with the window shut.
        var closing = new GameHarness(initialize: false);
        SendClose(WindowId());
        closing.Game.Run();
        Assert.False(closing.Window.IsOpen);
    }
}
