using System;

// A row of the special (rare) hunting animal data.
[Serializable]
public class GetDataHuntSPOutput
{
}
