using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

/// <summary>
/// Buys and restores through the app store, and gives what was bought.
/// </summary>
public class InAppManager : Singleton<InAppManager>
{
    public StoreController storeController = new StoreController();

    public void BuyProductID(string productId, Action<bool, PurchaseEventArgs> callback)
    {
        if(!this.storeController.InitiatePurchase(productId))
        {
            callback(false, null);
            return;
        }

        this.give(productId);
        Singleton<DataManager>.Instance.saveData();
        callback(true, new PurchaseEventArgs());
    }

    /// <summary>
    /// Gives again each pack that comes back; answers false when nothing comes back.
    /// </summary>
    public void RestorePurchase(Action<bool, PurchaseEventArgs> callback)
    {
        List<string> restored = this.storeController.RestoreTransactions();
        foreach(string productId in restored)
        {
            if(productId is InappProductIds.pack1 or InappProductIds.pack2)
            {
                this.give(productId);
            }
        }

        Singleton<DataManager>.Instance.saveData();
        callback(restored.Count > 0, null);
    }

    /// <summary>
    /// Cards and pack3 give nothing: the game keeps no card inventory.
    /// </summary>
    void give(string productId)
    {
        DataManager dataManager = Singleton<DataManager>.Instance;
        dataManager.coinCount += productId switch
        {
            InappProductIds.gold1 => 25000,
            InappProductIds.gold2 => 77000,
            InappProductIds.gold3 => 132000,
            _ => 0
        };
        dataManager.noAds |= productId == InappProductIds.pack1;
        if(productId == InappProductIds.pack2 && !dataManager.listPets.Exists(pet => pet.imageIndex >= 21 && pet.imageIndex <= 23))
        {
            dataManager.listPets.Add(new PetData { imageIndex = new Random().Next(21, 24) });
        }
    }
}
