using System;

// A row of the frisbee game data.
[Serializable]
public class GetDataFrisbeeOut
{
}
