using UnityEngine;
using TMPro;

/// <summary>
/// The game's HUD: counters, the yes/no popup and the game UI above the banner.
/// </summary>
public class UIControlManager : Singleton<UIControlManager>
{
    const float bannerHeight = 50;

    public TextMeshProUGUI coinText;
    public TextMeshProUGUI eggText;

    public GameObject popup;
    public TextMeshProUGUI popupText;

    public RectTransform gameUI;

    PopupDelegate yesDelegate;
    PopupDelegate noDelegate;

    public void setCoinUI(int coinCount)
    {
        this.coinText.text = coinCount.ToString();
    }

    public void setEggUI(int eggCount)
    {
        this.eggText.text = eggCount.ToString();
    }

    public void onPopupYesNo(string message, PopupDelegate yes, PopupDelegate no)
    {
        this.popupText.text = message;
        this.yesDelegate = yes;
        this.noDelegate = no;
        this.popup.SetActive(true);
    }

    public void onPopupYes()
    {
        this.closePopup(this.yesDelegate);
    }

    public void onPopupNo()
    {
        this.closePopup(this.noDelegate);
    }

    // Hidden first, as the delegate may open the next popup.
    void closePopup(PopupDelegate popupDelegate)
    {
        this.yesDelegate = null;
        this.noDelegate = null;
        this.popup.SetActive(false);
        popupDelegate?.Invoke();
    }

    /// <summary>
    /// Raises the game UI into the room the banner leaves.
    /// </summary>
    public void upGameUI()
    {
        this.gameUI.localPosition = new Vector3(0, bannerHeight, 0);
    }
}
