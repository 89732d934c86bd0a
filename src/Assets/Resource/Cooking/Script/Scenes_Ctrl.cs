using System;

/// <summary>
/// 場景控制參數: the trigger to set on the door group
/// </summary>
public class Scenes_Ctrl : EventArgs
{
    public string Trigger_Ctrl { get; set; }
}
