using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;
using Percent.Event;

/// <summary>
/// Store product ids; getKeyByInappData switches on these exact strings, and onBuyButton compares
/// against pack2 to word its success message.
/// </summary>
public class InappProductIds
{
    public const string cardArmor = "wilknight_card_armor";
    public const string cardHelmet = "wilknight_card_helmet";
    public const string cardWeapon = "wilknight_card_weapon";
    public const string cardHorse = "wilknight_card_horse";
    public const string gold1 = "wilknight_gold1";
    public const string gold2 = "wilknight_gold2";
    public const string gold3 = "wilknight_gold3";
    public const string pack1 = "wilknight_pack1";
    public const string pack2 = "wilknight_pack2";
    public const string pack3 = "wilknight_pack3";
}
