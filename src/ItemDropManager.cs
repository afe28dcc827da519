using SFML.Graphics;
using SFML.System;
using System.Collections.Generic;
using SFML.Window;
using System;
using SFML.Audio;
public class ItemDropManager
{
	public ItemsHandler items = new ItemsHandler(); // instance of material that we want to store next item drop in
	private List<int> list = new List<int>();
	Random random = new Random();// random number generator
	public void Initialize(ItemsHandler intialItems)
	{
		items = intialItems;
	}
	/// <summary>
	/// Each item has one sprite, so a drop moves that sprite and never copies it.
	/// </summary>
	public void RandomDrop(Vector2f dropPosition)
	{  
		// Works as a bag: all four items drop once before any repeats, then the list is refilled.
		if(list.Count == 0) // redistrube the random int list when rolled all four of them
		{
			list = new List<int>(){0, 1, 2, 3};
		}
		int randomInt = random.Next(list.Count);
		switch (list[randomInt])
		{   
			case 0:
				items.crownSprite.Position = dropPosition;
				break;
			case 1:
				items.swordSprite.Position = dropPosition;
				break;
			case 2:
				items.speedSprite.Position = dropPosition;
				break;
			case 3:
				items.shrinkSprite.Position = dropPosition;
				break;
		}
		// The values are distinct, so removing by value removes exactly the entry picked.
		list.Remove(list[randomInt]);
		
	}
}
