/*
 * Resolves one arena frame of contact between the two players, the border walls and the boss
 * helmet. Touching a wall snaps a player back to storePreviousPosition, and touching the helmet
 * grants three extra hearts and removes it. While pvpEnabled is set, an overlap plus an attack key
 * press costs the other player hearts. The class holds no state, and Arena calls it once per
 * Update, before the objects update.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace Pelranix.Game;

public static class CollisionArena
{
    public static void ColisionWhenArena(Player player1, Player player2, BossHelmet bossHelmet, ArenaBorder arenaBorder, GameSound gameSound)
    {
        //the wall check
        foreach (var rect in arenaBorder.borders.Values)
        {
            if (player1.playerBounds.Intersects(rect.GetGlobalBounds()))
            {
                // Any overlap with any wall undoes this frame's movement by restoring the stored
                // previous position.
                player1.playerSprite.Position = player1.storePreviousPosition;
            }
        }
        foreach (var rect in arenaBorder.borders.Values)
        {
            if (player2.playerBounds.Intersects(rect.GetGlobalBounds()))
            {
                player2.playerSprite.Position = player2.storePreviousPosition;
            }
        }
        // Both the distance check and the bounds overlap must pass. Moving the helmet to (-6000,
        // -6000) here makes player2's distance test below fail, so only one player can take it per
        // frame, and player1 wins a tie.
        if (Utils.Distance(player1.playerSprite.Position, bossHelmet.helmetSprite.Position) <= 100f && player1.playerBounds.Intersects(bossHelmet.helmetBounds))
        {
            player1.IsCollitionHelmetPlayer = true;
            bossHelmet.helmetSprite.Position = new Vector2f(-6000, -6000);
            bossHelmet.Destroy();
            player1.numPlayerLives += 3;
            gameSound.collectSound.Play();
            for (int i = 0; i < 3; i++)
            {
                // Helmet hearts use the player's colorBossHelmet, not the red of the starting
                // hearts.
                RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, player1.colorBossHelmet);
                player1.playerLives.Add(heart);
            }
        }

        if (Utils.Distance(player2.playerSprite.Position, bossHelmet.helmetSprite.Position) <= 100f && player2.playerBounds.Intersects(bossHelmet.helmetBounds))
        {
            player2.IsCollitionHelmetPlayer = true;
            bossHelmet.helmetSprite.Position = new Vector2f(-6000, -6000);
            bossHelmet.Destroy();
            player2.numPlayerLives += 3;
            gameSound.collectSound.Play();
            for (int i = 0; i < 3; i++)
            {
                RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, player2.colorBossHelmet);
                player2.playerLives.Add(heart);
            }
        }
        if (arenaBorder.pvpEnabled == true)
        {
            // Space by player1 hurts player2 when player2's full sprite box overlaps player1's
            // bounds. The Enter check below uses the same overlap test for player2's attack, so
            // both players can hit each other in the same frame.
            if (player2.playerSprite.GetGlobalBounds().Intersects(player1.playerBounds) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Space) && player1.canAttack == true)
            {
                if (player1.IsCollitionSwordPlayer == true)
                {
                    // The sword removes two hearts, each time at the index of the new count. With
                    // 3 hearts it removes index 2, then index 1. From 1 heart it removes index 0;
                    // the count then drops to -1 and nothing more is removed.
                    for (int i = 0; i < 2; i++)
                    {
                        player2.numPlayerLives--;
                        if (player2.numPlayerLives >= 0)
                        {
                            player2.playerLives.RemoveAt(player2.numPlayerLives);
                        }
                    }

                }
                else
                {
                    player2.numPlayerLives--;
                    if (player2.numPlayerLives >= 0)
                    {
                        player2.playerLives.RemoveAt(player2.numPlayerLives);
                    }
                }
                // At zero or fewer lives, Destroy is called for the beaten player on each hit that
                // leaves them there.
                if (player2.numPlayerLives <= 0)
                {
                    player2.Destroy();
                }

            }
            if (player2.playerSprite.GetGlobalBounds().Intersects(player1.playerBounds) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter) && player2.canAttack == true)
            {
                if (player2.IsCollitionSwordPlayer == true)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        player1.numPlayerLives--;
                        if (player1.numPlayerLives >= 0)
                        {
                            player1.playerLives.RemoveAt(player1.numPlayerLives);
                        }
                    }

                }
                else
                {
                    player1.numPlayerLives--;
                    if (player1.numPlayerLives >= 0)
                    {
                        player1.playerLives.RemoveAt(player1.numPlayerLives);
                    }
                }
                if (player1.numPlayerLives <= 0)
                {
                    player1.Destroy();
                }


            }
        }

    }
}
