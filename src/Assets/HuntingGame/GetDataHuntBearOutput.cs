using System;

// A row of the hunting bear data (the hunter's bear).
[Serializable]
public class GetDataHuntBearOutput
{
}
