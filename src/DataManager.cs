/*
 * Holds the player's state, such as coins, eggs, ad-free status, the total spent, video watches
 * and pets. Awake loads it from PlayerPrefs when the component is created, and a missing key reads
 * as 0 or empty. saveData writes every field back and calls Save. Pets are stored as a
 * comma-joined list of their image indexes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetData
{
    public int imageIndex;
}

/// <summary>
/// The player's state, read back from PlayerPrefs when first used.
/// </summary>
public class DataManager : Singleton<DataManager>
{
    public bool noAds;
    public int coinCount;
    public int eggCount;
    public float iapTotal;
    public int rewardVideoWatchCount;
    public List<PetData> listPets = new List<PetData>();

    void Awake()
    {
        // Any stored value other than 1 reads as false.
        this.noAds = PlayerPrefs.GetInt("noAds") == 1;
        this.coinCount = PlayerPrefs.GetInt("coinCount");
        this.eggCount = PlayerPrefs.GetInt("eggCount");
        this.iapTotal = PlayerPrefs.GetFloat("iapTotal");
        this.rewardVideoWatchCount = PlayerPrefs.GetInt("rewardVideoWatchCount");
        // An empty string yields no entries and so no pets, while "5,22" yields two pets; an entry
        // that is not a number makes int.Parse throw.
        foreach(string imageIndex in PlayerPrefs.GetString("pets").Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            this.listPets.Add(new PetData { imageIndex = int.Parse(imageIndex) });
        }
    }

    public void saveData()
    {
        PlayerPrefs.SetInt("noAds", this.noAds ? 1 : 0);
        PlayerPrefs.SetInt("coinCount", this.coinCount);
        PlayerPrefs.SetInt("eggCount", this.eggCount);
        PlayerPrefs.SetFloat("iapTotal", this.iapTotal);
        PlayerPrefs.SetInt("rewardVideoWatchCount", this.rewardVideoWatchCount);
        // Writes the same comma format that Awake reads, so [5, 22] becomes "5,22".
        PlayerPrefs.SetString("pets", string.Join(",", this.listPets.ConvertAll(pet => pet.imageIndex)));
        PlayerPrefs.Save();
    }
}
