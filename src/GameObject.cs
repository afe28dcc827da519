/*
 * Abstract base requiring Initialize, Update and Draw on transformable game objects.
 */
using SFML.Graphics;
using SFML.System;

public abstract class GameObject : Transformable
{
   public abstract void Initialize();
   public abstract void Update(float deltaTime);
   public abstract void Draw(RenderWindow window);
}
