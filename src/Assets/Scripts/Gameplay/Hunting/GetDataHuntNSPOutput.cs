using System;

// A row of the ordinary (not special) hunting animal data.
[Serializable]
public class GetDataHuntNSPOutput
{
}
