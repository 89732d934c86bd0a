/*
 * Event payload carrying an assistant's type, level, level nickname, and current and maximum
 * experience.
 */
using System;

public class Assistant_Data : EventArgs //數據傳送區
{
    public string AssistanType { set; get; }
    public Single Level { set; get; }
    public string LevelNick { set; get; }
    public float Exp { set; get; }
    public float ExpMax { set; get; }
}
