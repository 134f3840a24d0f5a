/*
 * Runs the in-app store screen from the console: it opens the store, reads one click per input
 * line, and prints a one-line summary of the screen after each click. Host.buildScene creates the
 * store and the HUD singleton. It fills each of their public fields typed as a UnityEngine.Object
 * with a new object, and writes the saved coin and egg counts into the HUD. open and click run a
 * store or popup handler and then finish every pending tween, so screen reads end states. click
 * looks the store up again afterwards, because a handler that loads a scene clears every object
 * and a fresh scene must be built.
 */
using System;
using System.Reflection;
using DG.Tweening;
using UnityEngine;

// The start: opens the store, then takes one click a line and prints what the screen shows.
InappStoreUI store = Host.open();
Console.WriteLine(Host.screen(store));
string line;
// The loop ends when ReadLine returns null at the end of input.
while((line = Console.ReadLine()) != null)
{
    // Reassigned because the click may hand back a store from a freshly built scene.
    store = Host.click(store, line);
    Console.WriteLine(Host.screen(store));
}

/// <summary>
/// The engine's and the player's part.
/// </summary>
public static class Host
{
    /// <summary>
    /// Wires each public field of the store and the HUD to a new object.
    /// </summary>
    public static InappStoreUI buildScene()
    {
        InappStoreUI store = new GameObject("InappStoreUI").AddComponent<InappStoreUI>();
        // Instance finds the HUD already in the scene or creates a new one.
        UIControlManager uiControlManager = Singleton<UIControlManager>.Instance;
        foreach(object target in new object[] { store, uiControlManager })
        {
            foreach(FieldInfo field in target.GetType().GetFields())
            {
                // Fields of other types, such as the delegate fields, are left as they are.
                if(field.FieldType.IsSubclassOf(typeof(UnityEngine.Object)))
                {
                    GameObject gameObject = new GameObject(field.Name);
                    // A GameObject field gets the new object itself; a component field gets a
                    // component of its own type added to it, so coinText becomes a TextMeshProUGUI
                    // on an object named "coinText".
                    field.SetValue(target, field.FieldType == typeof(GameObject) ? gameObject : gameObject.AddComponent(field.FieldType));
                }
            }
        }
        // The store stays hidden until onStart runs, which is why a rebuilt scene shows "store
        // closed".
        store.gameObject.SetActive(false);
        uiControlManager.popup.SetActive(false);
        // The HUD texts start empty, so the counters must be written once here.
        uiControlManager.setCoinUI(Singleton<DataManager>.Instance.coinCount);
        uiControlManager.setEggUI(Singleton<DataManager>.Instance.eggCount);
        return store;
    }

    public static InappStoreUI open()
    {
        InappStoreUI store = buildScene();
        store.onStart();
        // The stub tweens have no clock, so completing them here is the only way the pop-in
        // reaches its end state.
        DOTween.CompleteAll();
        return store;
    }

    /// <summary>
    /// Returns the store shown after the click, built anew if it loaded a scene.
    /// </summary>
    public static InappStoreUI click(InappStoreUI store, string line)
    {
        // Empty entries are dropped, so "buy  x" still gives two words, and a blank line gives
        // none and falls through to the help text.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        UIControlManager uiControlManager = Singleton<UIControlManager>.Instance;
        // "buy" with no product id, or with extra words such as "buy a b", matches no case and
        // prints the help.
        Action click = (words.Length > 0 ? words[0] : "") switch
        {
            "buy" when words.Length == 2 => () => store.onBuyButton(words[1]),
            "video" => store.onVideo,
            "restore" => store.onRestore,
            "yes" => uiControlManager.onPopupYes,
            "no" => uiControlManager.onPopupNo,
            "close" => store.onExit,
            _ => () => Console.WriteLine("clicks: buy PRODUCT_ID, video, restore, yes, no, close")
        };
        click();
        DOTween.CompleteAll();
        // After a scene load the scene list is empty and FindObjectOfType returns null, so a new
        // scene is built but onStart is not called on it.
        return UnityEngine.Object.FindObjectOfType<InappStoreUI>() ?? buildScene();
    }

    public static string screen(InappStoreUI store)
    {
        UIControlManager ui = Singleton<UIControlManager>.Instance;
        // The invariant culture keeps iapTotal printed as 5.99 in every locale, and the popup's
        // line breaks become spaces so the screen stays on one line.
        return FormattableString.Invariant($"store {(store.gameObject.activeSelf ? "open" : "closed")} | scrolling {(store.scrollRect.vertical ? "on" : "off")} | pack1 {(store.pack1_button.enabled ? "on sale" : "greyed")} | pack2 {(store.pack2_button.enabled ? "on sale" : "greyed")} | coins {ui.coinText.text} | eggs {ui.eggText.text} | iapTotal {Singleton<DataManager>.Instance.iapTotal}")
            + (ui.popup.activeSelf ? " | popup: " + ui.popupText.text.Replace("\n", " ") : "");
    }
}
