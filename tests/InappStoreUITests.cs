/*
 * xUnit tests that drive the store through Host, just as the console program does, and check the
 * one-line screen summary and the printed log. xUnit makes a new instance for each test. The
 * constructor clears the saved prefs and the scene, captures console output and opens a store.
 * after applies clicks in order and returns the resulting screen, and pay switches the stub store
 * so that it takes payment.
 */
using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

public class InappStoreUITests
{
    readonly StringWriter output = new StringWriter();
    InappStoreUI store;

    public InappStoreUITests()
    {
        // Cleared before the scene so the DataManager created afterwards reads empty prefs and
        // starts at 0 coins.
        PlayerPrefs.DeleteAll();
        Scenes.LoadScene(0);
        // Redirected before opening so any log lines printed while opening are captured too.
        Console.SetOut(this.output);
        this.store = Host.open();
    }

    string after(params string[] clicks)
    {
        foreach(string click in clicks)
        {
            // Reassigned because a click that loads a scene returns a rebuilt store.
            this.store = Host.click(this.store, click);
        }
        return Host.screen(this.store);
    }

    static void pay() => Singleton<InAppManager>.Instance.storeController.takesPayment = true;

    [Fact]
    public void openLocksScrollingUntilThePopInEndsAndGreysOwnedPacks()
    {
        PlayerPrefs.SetInt("noAds", 1);
        PlayerPrefs.SetString("pets", "5,22");
        // Clearing the scene makes the next DataManager read these prefs: noAds, and pet 22, which
        // falls in the 21–23 range that pack2 grants.
        Scenes.LoadScene(0);
        InappStoreUI store = Host.buildScene();
        // Moved off zero so the assertion proves that onStart resets the content position.
        store.content.localPosition = new Vector3(0, 300, 0);

        store.onStart();
        Assert.Equal(0, store.content.localPosition.y);
        Assert.Equal("store open | scrolling off | pack1 greyed | pack2 greyed | coins 0 | eggs 0 | iapTotal 0", Host.screen(store));

        // Before the pop-in completes, scrolling is off; afterwards the test expects scale 1,
        // panel alpha 0.6 and scrolling back on.
        DOTween.CompleteAll();
        Assert.Equal((1f, 0.6f, true), (store.backgroundTransform.localScale.x, store.panel.color.a, store.scrollRect.vertical));
    }

    [Fact]
    public void closeRunsTheDelegateAndHidesWhenTheShrinkEnds()
    {
        bool closed = false;
        this.store.closeDelegate = () => closed = true;

        this.store.onExit();
        // The close delegate runs at once, while the store stays visible until the shrink tween
        // completes.
        Assert.True(closed && this.store.gameObject.activeSelf);
        Assert.Contains("audio: uiClick", this.output.ToString());

        DOTween.CompleteAll();
        Assert.False(this.store.gameObject.activeSelf);
    }

    [Fact]
    public void buyingNoAdsRemovesTheBannerGreysPack1AndSavesThePrice()
    {
        pay();
        Assert.Equal("store open | scrolling on | pack1 greyed | pack2 on sale | coins 0 | eggs 0 | iapTotal 5.99 | popup: Buy Successed!", this.after("buy " + InappProductIds.pack1));
        Assert.Contains("tracker: purchase " + InappProductIds.pack1 + "\nads: banner removed", this.output.ToString());
        // 50 is the HUD's banner height, which upGameUI applies once the banner is removed.
        Assert.Equal(50, Singleton<UIControlManager>.Instance.gameUI.localPosition.y);
        Assert.Equal(5.99f, PlayerPrefs.GetFloat("iapTotal"));
    }

    [Fact]
    public void anUnpaidBuyGivesNothingAndPaidOnesGiveAPetAndCoins()
    {
        // The stub store has not been told to take payment yet, so this buy fails.
        Assert.EndsWith("pack2 on sale | coins 0 | eggs 0 | iapTotal 0 | popup: Buy Failed..", this.after("buy " + InappProductIds.pack2));

        pay();
        Assert.EndsWith("pack2 greyed | coins 0 | eggs 0 | iapTotal 15.99 | popup: Buy Successed! Check your pet inventory!", this.after("buy " + InappProductIds.pack2));
        // Index 0 because the prefs were cleared and there were no pets before; Random.Next(21,
        // 24) gives 21 to 23.
        Assert.InRange(Singleton<DataManager>.Instance.listPets[0].imageIndex, 21, 23);
        Assert.Contains("coins 25000", this.after("buy " + InappProductIds.gold1));
    }

    [Fact]
    public void aVideoWithNoneReadySaysSoAndEachNextPaysWith3timesOnTheThird()
    {
        // With no video loaded the popup reports a failure, and "yes" just closes it.
        Assert.Contains("coins 0 | eggs 0 | iapTotal 0 | popup: Failed to load ad.", this.after("video", "yes"));
        for(int watch = 1; watch <= 4; watch++)
        {
            // Each watch adds 2000 coins, so watch 3 shows 6000.
            Assert.EndsWith($"coins {2000 * watch} | eggs 0 | iapTotal 0 | popup: Buy Successed!", this.after("video", "yes"));
            // Split gives one more piece than there are matches, so 2 means "3times" has been
            // printed exactly once, on the third watch.
            Assert.Equal(watch >= 3 ? 2 : 1, this.output.ToString().Split("3times").Length);
            // Showing a video clears its ready flag, so one must be loaded before the next "video"
            // click.
            Singleton<MopubCommunicator>.Instance.loadVideo();
        }
        Assert.Contains("event: watchRV reward_video", this.output.ToString());
        // The first, failed attempt is not counted, so four watches give 4.
        Assert.Equal(4, PlayerPrefs.GetInt("rewardVideoWatchCount"));
    }

    [Fact]
    public void restoreFailsWithNothingSoldAndElseGivesThePackAgainInSceneZero()
    {
        Assert.EndsWith("popup: Restore failed..", this.after("restore"));

        pay();
        this.after("buy " + InappProductIds.pack1);
        Singleton<DataManager>.Instance.noAds = false;
        // Saved so the prefs also hold noAds false; once restore reloads the scene, the new
        // DataManager's true can come only from the restore.
        Singleton<DataManager>.Instance.saveData();

        // The store built after the scene load has not had onStart run, so it shows as closed.
        Assert.StartsWith("store closed", this.after("restore"));
        Assert.Contains("scene: loaded 0", this.output.ToString());
        Assert.True(Singleton<DataManager>.Instance.noAds);
    }

    [Fact]
    public void lookupGivesPriceTypeAndTagAndEmptyForAnUnknownId()
    {
        InappData data = this.store.getKeyByInappData(InappProductIds.gold3);
        Assert.Equal(("9.99", "GOLD", "132000Gold", 9.99f), (data.strPrice, data.strType, data.strCustomEventTag, data.price));

        data = this.store.getKeyByInappData("unknown");
        Assert.Equal(("", "", "", 0f), (data.strPrice, data.strType, data.strCustomEventTag, data.price));
    }
}
