/*
 * Runs an in-app store popup: onStart scales it in and greys out packs the player already owns,
 * and onExit scales it back out. The buy, video and restore handlers pass work to InAppManager or
 * MopubCommunicator and react in their callbacks. After a purchase the callback hides the loading
 * panel, shows a result popup and re-runs refreshPackButtons; on success it also adds the
 * product's price from getKeyByInappData to dataManager.iapTotal and saves. dataManager,
 * appCustomEventManager and tracker are set in onStart, so every handler that uses them relies on
 * onStart having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine.Apple;
using UnityEngine.Purchasing;
using Percent.Event;

public class InappStoreUI : BaseUI
{
    /// <summary>
    /// Scaled from 0 to 1 when the popup opens and back to 0 when it closes.
    /// </summary>
    public RectTransform backgroundTransform;

    public Image panel;

    public RectTransform content;
    public ScrollRect scrollRect;

    public TextMeshProUGUI pack1_text;
    public GameObject pack1_price;
    public Button pack1_button;

    public TextMeshProUGUI pack2_text;
    public GameObject pack2_price;
    public Button pack2_button;

    public GameObject loadingPanel;

    public GameObject loadIcon;

    /// <summary>
    /// Added as a new component in onStart; onBuyButton and onVideo report purchases and ad rewards
    /// through it.
    /// </summary>
    PercentTracker tracker;

    DataManager dataManager;
    AppCustomEventManager appCustomEventManager;
    public override void onStart()
    {
        base.onStart();

        tracker = this.gameObject.AddComponent<PercentTracker>();

        // Both singletons are fetched under the same guard, so appCustomEventManager is set
        // exactly when dataManager is.
        if(this.dataManager == null)
        {
            this.dataManager = Singleton<DataManager>.Instance;
            this.appCustomEventManager = Singleton<AppCustomEventManager>.Instance;
        }

        this.content.localPosition = new Vector3(0, 0, 0);
        // Vertical scrolling stays off while the background grows from 0 to 1 over 0.5 s with
        // OutBack, and is switched back on in OnComplete.
        this.scrollRect.vertical = false;
        this.gameObject.SetActive(true);
        this.backgroundTransform.localScale = new Vector3(0, 0, 0);
        this.backgroundTransform.DOScale(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {

            this.scrollRect.vertical = true;
        });
        this.panel.DOFade(0.6f, 0.5f);

        
        // This must come after the singleton lookup, because refreshPackButtons reads
        // dataManager.noAds.
        this.refreshPackButtons();
    }

    public override void onExit()
    {
        base.onExit();

        this.onDelegate();

        // The object is deactivated only in OnComplete, after the 0.5 s shrink, so the closing
        // animation stays visible.
        this.backgroundTransform.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(() => {
            this.gameObject.SetActive(false);
        });
        this.panel.DOFade(0, 0.5f);

        Singleton<SoundManager>.Instance.playSound("uiClick");
    }

    /// <summary>
    /// Disables pack1 when noAds is set, and pack2 when any pet has imageIndex 21, 22 or 23,
    /// showing the text object in place of the price. It only disables buttons; no branch here
    /// re-enables one.
    /// </summary>
    void refreshPackButtons()
    {
        if(this.dataManager.noAds)
        {
            this.pack1_text.gameObject.SetActive(true);
            this.pack1_price.SetActive(false);

            // Turning off the Button component stops clicks, and the 0.5 alpha shows the button as
            // unavailable.
            this.pack1_button.image.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            this.pack1_button.enabled = false;
        }

        // The loop stops at the first matching pet. An empty pet list leaves isvip false, so pack2
        // stays enabled.
        bool isvip = false;
        for(int i = 0; i< Singleton<DataManager>.Instance.listPets.Count; i++)
        {
            int imageIndex = Singleton<DataManager>.Instance.listPets[i].imageIndex;

            if(imageIndex == 21 || imageIndex == 22 || imageIndex == 23)
            {
                isvip = true;
                break;
            }
        }

        if(isvip)
        {
            this.pack2_text.gameObject.SetActive(true);
            this.pack2_price.SetActive(false);
            this.pack2_button.image.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            this.pack2_button.enabled = false;
        }
    }
    /// <summary>
    /// Refreshes the coin and egg displays whatever the outcome, then opens a popup whose yes
    /// action is the given yes. The pet flag only changes the success text.
    /// </summary>
    void buySuccessed(bool state, PopupDelegate yes = null, bool pet=false)
    {
        Singleton<UIControlManager>.Instance.setCoinUI(this.dataManager.coinCount);
        Singleton<UIControlManager>.Instance.setEggUI(this.dataManager.eggCount);

        if (state)
        {
            Singleton<SoundManager>.Instance.playSound("paySuccess");

            string message = "Buy Successed!";

            if(pet)
            {
                message = "Buy Successed!\nCheck your pet inventory!";
            }

            Singleton<UIControlManager>.Instance.onPopupYesNo(message,
            yes, null);
        }
        else
        {
            Singleton<UIControlManager>.Instance.onPopupYesNo("Buy Failed..",
            yes, null);
        }
    }

    /// <summary>
    /// Shows the loading panel and starts an endless jump loop on loadIcon. It then nulls loadIcon
    /// so later presses don't start a second loop on the same transform.
    /// </summary>
    public void onBuyButton(string key)
    {
        Singleton<SoundManager>.Instance.playSound("uiClick");

        this.loadingPanel.SetActive(true);
        if(this.loadIcon != null)
        {
            // Jumps 20 units, once per 0.2 s, relative to the current position; SetLoops(-1)
            // repeats it forever.
            this.loadIcon.transform.DOLocalJump(new Vector3(0,0,0), 20, 1, 0.2f, false).SetRelative(true).SetLoops(-1);
            this.loadIcon = null;
        }

        Singleton<InAppManager>.Instance.BuyProductID(key, (bool succssed, PurchaseEventArgs args) =>
        {
            // The panel is hidden on both success and failure, so it never stays up after the
            // store answers.
            this.loadingPanel.SetActive(false);
            Debug.LogError(key);

            // Only pack2 gets the pet inventory hint, matching its PACK_PET type.
            this.buySuccessed(succssed, ()=> {
            }, key.Equals(InappProductIds.pack2));

            // Re-checks noAds and the pet list so the pack buttons reflect whatever the purchase
            // changed.
            this.refreshPackButtons();

            if(succssed)
            {
                Debug.LogError(key);
                InappData inappData = this.getKeyByInappData(key);

                tracker.triggerInAppPurchase(key);

                // Spending is summed in dollars from getKeyByInappData; an unknown key adds 0.
                // Example: gold3 then cardArmor adds 9.99 + 0.99 = 10.98.
                this.dataManager.iapTotal += inappData.price;
                this.dataManager.saveData();
            }

            // This runs for failed purchases too. Whenever noAds is set, the banner is destroyed
            // and the game UI is updated.
            if(this.dataManager.noAds)
            {
                Singleton<MopubCommunicator>.Instance.destroyBanner();
                Singleton<UIControlManager>.Instance.upGameUI();
            }
        });
    }

    /// <summary>
    /// Asks for confirmation first. On yes, it shows the video if one is loaded and grants the
    /// reward in its callback; otherwise it shows an error and requests a new load.
    /// </summary>
    public void onVideo()
    {
        Singleton<UIControlManager>.Instance.onPopupYesNo("Would you like to see the Reward Video ad?\n(NOADS does not apply)",
        ()=>{
            if(Singleton<MopubCommunicator>.Instance.hasVideo())
            {
                Singleton<MopubCommunicator>.Instance.showVideo(()=>{
                    // buySuccessed runs before the 2000 coins are added, so its setCoinUI shows
                    // the old count; the setCoinUI call below then shows the new total.
                    this.buySuccessed(true, ()=>{
                        
                        }, pet:false);
                        this.dataManager.coinCount += 2000;
                        Singleton<UIControlManager>.Instance.setCoinUI(this.dataManager.coinCount);
                        tracker.triggerSeeAdsReward();

                        this.dataManager.rewardVideoWatchCount++;
                        this.dataManager.saveData();

                        this.appCustomEventManager.pushEvent("watchRV", "reward_video");

                        // The exact comparison fires "3times" only on the watch that brings the
                        // count to 3. For example, counts 3→4 and later send only "reward_video".
                        if(this.dataManager.rewardVideoWatchCount == 3)
                        {
                            this.appCustomEventManager.pushEvent("watchRV", "3times");
                        }
                });
            }
            else
            {
                Singleton<UIControlManager>.Instance.onPopupYesNo("Failed to load ad. Please check your network status or try in a few minutes.", null, null);
                Singleton<MopubCommunicator>.Instance.loadVideo();
            }
        },()=>{

        });
    }

    /// <summary>
    /// On success it changes to scene 0 through changeScene instead of refreshing this popup; on
    /// failure it shows a popup.
    /// </summary>
    public void onRestore()
    {
        Singleton<SoundManager>.Instance.playSound("uiClick");
        Singleton<InAppManager>.Instance.RestorePurchase((bool succssed, PurchaseEventArgs args) =>
        {
            if (succssed)
            {
                Singleton<SceneManager>.Instance.changeScene(0);
            }
            else
            {
                Singleton<UIControlManager>.Instance.onPopupYesNo("Restore failed..", null, null);
            }
        });
    }

    /// <summary>
    /// Maps a product id to its price string, type, event tag and float price. For example, pack2
    /// gives "15.99", "PACK_PET", "SpecialPET" and 15.99f. An id that matches no case, including
    /// null, falls through the switch and returns the defaults.
    /// </summary>
    public InappData getKeyByInappData(string key)
    {
        // The strings are set to "" explicitly, so an unknown id returns empty strings rather than
        // nulls, and a price of 0.
        InappData inappData = default(InappData);
        inappData.strPrice = "";
        inappData.strType = "";
        inappData.strCustomEventTag = "";

        inappData.price = 0;

        switch (key)
        {
            case InappProductIds.cardArmor:
                inappData.strPrice = "0.99";
                inappData.strType = "CARD";
                inappData.strCustomEventTag = "JokerArmor";
                inappData.price = 0.99f;
                break;

            case InappProductIds.cardHelmet:
                inappData.strPrice = "0.99";
                inappData.strType = "CARD";
                inappData.strCustomEventTag = "JokerHelmet";
                inappData.price = 0.99f;
                break;
            case InappProductIds.cardWeapon:
                inappData.strPrice = "0.99";
                inappData.strType = "CARD";
                inappData.strCustomEventTag = "JokerWeapon";
                inappData.price = 0.99f;
                break;
            case InappProductIds.cardHorse:
                inappData.strPrice = "0.99";
                inappData.strType = "CARD";
                inappData.strCustomEventTag = "JokerHorse";
                inappData.price = 0.99f;
                break;
            case InappProductIds.gold1:
                inappData.strPrice = "1.99";
                inappData.strType = "GOLD";
                inappData.strCustomEventTag = "25000Gold";
                inappData.price = 1.99f;
                break;
            case InappProductIds.gold2:
                inappData.strPrice = "5.99";
                inappData.strType = "GOLD";
                inappData.strCustomEventTag = "77000Gold";
                inappData.price = 5.99f;
                break;
            case InappProductIds.gold3:
                inappData.strPrice = "9.99";
                inappData.strType = "GOLD";
                inappData.strCustomEventTag = "132000Gold";
                inappData.price = 9.99f;
                break;
            case InappProductIds.pack1:
                inappData.strPrice = "5.99";
                inappData.strType = "PACK_NOADS";
                inappData.strCustomEventTag = "SpecialPACK";
                inappData.price = 5.99f;
                break;
            case InappProductIds.pack2:
                inappData.strPrice = "15.99";
                inappData.strType = "PACK_PET";
                inappData.strCustomEventTag = "SpecialPET";
                inappData.price = 15.99f;
                break;
            case InappProductIds.pack3:
                inappData.strPrice = "4.99";
                inappData.strType = "PACK_CARD";
                inappData.strCustomEventTag = "JokerSET";
                inappData.price = 4.99f;
                break;
        }

        return inappData;
    }
}
