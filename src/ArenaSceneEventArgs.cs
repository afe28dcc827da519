/*
 * Carries a flag GameManager checks before returning to the menu.
 */
using System;

public class ArenaSceneEventArgs: EventArgs
{
    public bool MenuRequest {get;set;}
}
