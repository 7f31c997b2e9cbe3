/*
 * Tracks whether a purchasable item is locked, using a PlayerPrefs flag stored under prefix
 * followed by id. Start clears islocked when that flag is 1, and Purchase takes the price from
 * TotalCoins and sets the flag.
 */
using UnityEngine;

public class LockController : MonoBehaviour
{
    public int price;
    public bool islocked;
    public int totalCoins;
    public string prefix;
    public int id;

    // Use this for initialization
    void Start()
    {
        Unlock();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Purchase()
    {
        // For example, 500 saved coins and a price of 200 leave 300.
        totalCoins = PlayerPrefs.GetInt("TotalCoins") - price;
        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        PlayerPrefs.SetInt(prefix + id, 1);
        islocked = false;

    }

    /// <summary>
    /// This only ever clears islocked; an item whose flag is not 1 keeps whatever value was set in
    /// the Inspector.
    /// </summary>
    public void Unlock()
    {
        if (PlayerPrefs.GetInt(prefix + id) == 1)
        {
            islocked = false;
        }
    }
}
