/*
 * Carries a flag GameManager checks before switching to the arena.
 */
using System;

public class MainGameSceneEventArgs : EventArgs
{
    public bool ArenaRequested {get;set; }
}
