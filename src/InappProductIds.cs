using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;
using Percent.Event;

/// <summary>
/// Store product ids; getKeyByInappData switches on these exact strings, and onBuyButton compares
/// against productId9 to word its success message.
/// </summary>
public class InappProductIds
{
    public const string productId1 = "wilknight_card_armor";
    public const string productId2 = "wilknight_card_helmet";
    public const string productId3 = "wilknight_card_weapon";
    public const string productId4 = "wilknight_card_horse";
    public const string productId5 = "wilknight_gold1";
    public const string productId6 = "wilknight_gold2";
    public const string productId7 = "wilknight_gold3";
    public const string productId8 = "wilknight_pack1";
    public const string productId9 = "wilknight_pack2";
    public const string productId10 = "wilknight_pack3";
}
