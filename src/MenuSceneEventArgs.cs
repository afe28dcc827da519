using System;

/// <summary>
/// GameManager enters the main game only when this flag is true.
/// </summary>
public class MenuSceneEventArgs : EventArgs
{
    public bool MainGameRequested { get; set; } // Store the flag to indicate requesting for main game scene using Event arg, this flag can be shared with other script
}
