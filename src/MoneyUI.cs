/*
 * Tracks and displays collected coins; every change adds to the count, stores it in PlayerPrefs
 * and redraws the "coins / total" HUD.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MoneyUI : MonoBehaviour
{
    public int ammountCoins;
    public int coins;
    public TextMeshProUGUI coinText;
    public int totalCoinsInThisLevel;

    private static string ammountCoinsPrefs = "amountCoinsPrefs";
    public void Start()
    {
        // The stored count is zeroed before it is read, so the read yields 0 and coins keeps its
        // inspector value.
        ResetCoins();
        getTotalCoins();
    }

    private void getTotalCoins()
    {
        ammountCoins = PlayerPrefs.GetInt(ammountCoinsPrefs);
        UpdateGold(ammountCoins);
    }
    public void UpdateGold(int valueCoins)
    {
        coins += valueCoins;
        PlayerPrefs.SetInt(ammountCoinsPrefs, coins);
        UpdateCoinsHud();
    }

    private void UpdateCoinsHud()
    {
        // For example, 3 collected of 10 shows "3 / 10".
        coinText.text = coins.ToString() + " / " + totalCoinsInThisLevel.ToString();
    }

    private void ResetCoins()
    {
        PlayerPrefs.SetInt(ammountCoinsPrefs, 0);
    }
}
