/*
 * Resolves one frame of the main map for both players. Wall contacts undo movement, enemy
 * projectiles take hearts, attack key presses damage the four enemies, touching an item grants it,
 * and both players standing on the teleporter trigger set triggerTrue. The class keeps no state;
 * every effect is written into the objects passed in. The checks run in a fixed order, so
 * projectile hits are counted before item hearts are added in the same frame.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace Pelranix.Game;

public static class CollisionMainGame
{
    public static void ColisionWhen(Player player1, Player player2, Map map, List<Fire> projectiles, EnemyHandler enemy, ItemDropManager itemDrop, Teleporter teleporter, ItemsHandler items, GameSound gameSound)
    {
        //the wall check
        foreach (var rect in map.borders.Values)
        {
            // Restores the position stored before this frame's move whenever the player overlaps
            // any map border.
            if (player1.playerBounds.Intersects(rect.GetGlobalBounds()))
            {
                player1.playerSprite.Position = player1.storePreviousPosition;
            }
        }
        foreach (var rect in map.borders.Values)
        {
            if (player2.playerBounds.Intersects(rect.GetGlobalBounds()))
            {
                player2.playerSprite.Position = player2.storePreviousPosition;
            }
        }

        //player lives loosing, also the game reset
        foreach (var projectile in projectiles)
        {
            // Each overlapping projectile costs one heart on every frame it overlaps, so two
            // projectiles touching the player in one frame cost two hearts.
            if (player1.playerBounds.Intersects(projectile.fireBounds))
            {
                player1.isHurt = true;
                player1.numPlayerLives--;
                if (player1.numPlayerLives >= 0)
                {
                    player1.playerLives.RemoveAt(player1.numPlayerLives);
                }
                // Only an exact drop to 0 triggers the reset: both players are sent back with
                // SetBack, and this player is refilled to three red hearts, so lives on the map
                // never stay at zero. Example: at 1 heart, one hit gives 0 and a reset to 3; a
                // second projectile in the same frame then leaves 2.
                if (player1.numPlayerLives == 0)
                {
                    player1.SetBack();
                    player2.SetBack();

                    // Clearing first keeps the heart list at exactly three entries, even if it
                    // held more entries than the count.
                    player1.playerLives.Clear();
                    player1.numPlayerLives += 3;
                    for (int i = 0; i < 3; i++)
                    {
                        RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, Color.Red);
                        player1.playerLives.Add(heart);
                    }
                }
            }
        }
        foreach (var projectile in projectiles)
        {
            // Mirrors the player1 check; reaching 0 here also sends both players back.
            if (player2.playerBounds.Intersects(projectile.fireBounds))
            {
                player2.isHurt = true;
                player2.numPlayerLives--;
                if (player2.numPlayerLives >= 0)
                {
                    player2.playerLives.RemoveAt(player2.numPlayerLives);
                }
                if (player2.numPlayerLives == 0)
                {
                    player1.SetBack();
                    player2.SetBack();

                    player2.playerLives.Clear();
                    player2.numPlayerLives += 3;
                    for (int i = 0; i < 3; i++)
                    {
                        RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, Color.Red);
                        player2.playerLives.Add(heart);
                    }
                }
            }
        }
        //players attacking the enemies

        if (player1.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox1.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Space) && player1.canAttack == true)
        {
            // Enemy hits use the player's full sprite box, not playerBounds. RemoveLives takes the
            // count by ref, so the test below reads the updated value.
            enemy.RemoveLives(ref enemy.numEnemy1Lives, enemy.enemy1Lives);
            // When the count reaches exactly 0, the enemy drops an item at its fixed spot, stops
            // drawing its projectiles, lights its teleporter rune and is moved away by index, 0
            // for enemy 1 through 3 for enemy 4.
            if (enemy.numEnemy1Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1410, 1120));
                enemy.shouldDrawProjectiles1 = false;
                teleporter.isRune1active = true;
                enemy.MoveAway(0);
            }
        }
        // Both players can hit the same enemy in one frame, and each press calls RemoveLives once.
        if (player2.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox1.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter) && player2.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy1Lives, enemy.enemy1Lives);
            if (enemy.numEnemy1Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1410, 1120));
                enemy.shouldDrawProjectiles1 = false;
                teleporter.isRune1active = true;
                enemy.MoveAway(0);
            }
        }
        // Enemies 2 to 4 repeat the same pattern, each with its own hitbox, life list, drop spot,
        // rune flag and MoveAway index.
        if (player1.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox2.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Space) && player1.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy2Lives, enemy.enemy2Lives);
            if (enemy.numEnemy2Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1220, 830));
                enemy.shouldDrawProjectiles2 = false;
                teleporter.isRune2active = true;
                enemy.MoveAway(1);
            }
        }
        if (player2.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox2.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter) && player2.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy2Lives, enemy.enemy2Lives);
            if (enemy.numEnemy2Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1220, 830));
                enemy.shouldDrawProjectiles2 = false;
                teleporter.isRune2active = true;
                enemy.MoveAway(1);
            }
        }
        if (player1.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox3.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Space) && player1.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy3Lives, enemy.enemy3Lives);
            if (enemy.numEnemy3Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1220, 280));
                enemy.shouldDrawProjectiles3 = false;
                teleporter.isRune3active = true;
                enemy.MoveAway(2);
            }
        }
        if (player2.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox3.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter) && player2.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy3Lives, enemy.enemy3Lives);
            if (enemy.numEnemy3Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1220, 280));
                enemy.shouldDrawProjectiles3 = false;
                teleporter.isRune3active = true;
                enemy.MoveAway(2);
            }
        }
        if (player1.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox4.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Space) && player1.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy4Lives, enemy.enemy4Lives);
            if (enemy.numEnemy4Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1860, 1020));
                enemy.shouldDrawProjectiles4 = false;
                teleporter.isRune4active = true;
                enemy.MoveAway(3);
            }
        }
        if (player2.playerSprite.GetGlobalBounds().Intersects(enemy.hitbox4.GetGlobalBounds()) && InputManager.Instance.GetKeyPressed(Keyboard.Key.Enter) && player2.canAttack == true)
        {
            enemy.RemoveLives(ref enemy.numEnemy4Lives, enemy.enemy4Lives);
            if (enemy.numEnemy4Lives == 0)
            {
                itemDrop.RandomDrop(new Vector2f(1860, 1020));
                enemy.shouldDrawProjectiles4 = false;
                teleporter.isRune4active = true;
                enemy.MoveAway(3);
            }
        }

        //collition with items - first color the skin then add the numbers to the shield
        if (Utils.Distance(player1.playerSprite.Position, items.crownSprite.Position) <= 100f && player1.playerBounds.Intersects(items.crownBounds))
        {
            // A pickup needs both a distance within 100 and a bounds overlap. The crown adds two
            // hearts in the player's colorCrown on top of the current ones.
            player1.IsCollitionCrownPlayer = true;
            gameSound.collectSound.Play();
            // Parking the crown at (-600, -600) makes player2's distance test below fail in the
            // same frame, so only one player collects it, and player1 wins a tie.
            items.crownSprite.Position = new Vector2f(-600, -600);
            player1.numPlayerLives += 2;
            for (int i = 0; i < 2; i++)
            {
                RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, player1.colorCrown);
                player1.playerLives.Add(heart);
            }
        }

        if (Utils.Distance(player2.playerSprite.Position, items.crownSprite.Position) <= 100f && player2.playerBounds.Intersects(items.crownBounds))
        {
            player2.IsCollitionCrownPlayer = true;
            gameSound.collectSound.Play();
            items.crownSprite.Position = new Vector2f(-600, -600);
            player2.numPlayerLives += 2;
            for (int i = 0; i < 2; i++)
            {
                RectangleShape heart = Utils.DrawRect(new Vector2f(i * 20, 10), 15, 15, player2.colorCrown);
                player2.playerLives.Add(heart);
            }
        }
        // other items..
        if (Utils.Distance(player1.playerSprite.Position, items.swordSprite.Position) <= 100f && player1.playerBounds.Intersects(items.swordBounds))
        {
            // Sword, speed and shrink only set a flag and park the sprite. CollisionArena reads
            // the sword flag to make a PvP hit cost two hearts.
            items.swordSprite.Position = new Vector2f(-600, -600);
            player1.IsCollitionSwordPlayer = true;
            gameSound.collectSound.Play();
        }

        if (Utils.Distance(player2.playerSprite.Position, items.swordSprite.Position) <= 100f && player2.playerBounds.Intersects(items.swordBounds))
        {
            player2.IsCollitionSwordPlayer = true;
            items.swordSprite.Position = new Vector2f(-600, -600);
            gameSound.collectSound.Play();
        }

        if (Utils.Distance(player1.playerSprite.Position, items.speedSprite.Position) <= 100f && player1.playerBounds.Intersects(items.speedBounds))
        {
            player1.IsCollitionSpeedPlayer = true;
            items.speedSprite.Position = new Vector2f(-600, -600);
            gameSound.collectSound.Play();
        }

        if (Utils.Distance(player2.playerSprite.Position, items.speedSprite.Position) <= 100f && player2.playerBounds.Intersects(items.speedBounds))
        {
            player2.IsCollitionSpeedPlayer = true;
            items.speedSprite.Position = new Vector2f(-600, -600);
            gameSound.collectSound.Play();
        }

        // The shrink pickup is tested against items.sleepBounds, while the distance uses
        // shrinkSprite's position.
        if (Utils.Distance(player1.playerSprite.Position, items.shrinkSprite!.Position) <= 100f && player1.playerBounds.Intersects(items.sleepBounds))
        {
            player1.IsCollitionShrinkPlayer = true;
            items.shrinkSprite.Position = new Vector2f(-600, -600);
            gameSound.collectSound.Play();
        }

        if (Utils.Distance(player2.playerSprite.Position, items.shrinkSprite!.Position) <= 100f && player2.playerBounds.Intersects(items.sleepBounds))
        {
            player2.IsCollitionShrinkPlayer = true;
            items.shrinkSprite.Position = new Vector2f(-600, -600);
            gameSound.collectSound.Play();
        }

        //check if players are colliding with the spot
        if (teleporter.trigger.GetGlobalBounds().Intersects(player2.playerBounds))
        {
            // triggerTrue is set only when both players overlap the trigger in the same frame, and
            // nothing here clears it.
            if (teleporter.trigger.GetGlobalBounds().Intersects(player1.playerBounds))
            {
                teleporter.triggerTrue = true;
            }
        }

    }
}
