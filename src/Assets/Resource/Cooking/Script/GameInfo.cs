using System;
using TMPro;
using UnityEngine;

/// <summary>
/// 料理畫面上方的資訊: VIP meals, guests served, money, and the dishes still wanted
/// </summary>
[Serializable]
public struct GameInfo
{
    public TextMeshProUGUI VIPAmountText;
    public TextMeshProUGUI GuestText;
    public TextMeshProUGUI MoneyText;
    public GameObject FoodTargetCollection;
}
