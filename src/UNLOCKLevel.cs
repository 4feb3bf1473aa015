/*
 * Drives the level-select menu from PlayerPrefs. Start loads coins and apples and saves the
 * tutorial as done. Each frame, Update rebuilds CurrExp, hides lock images, writes the coin text,
 * and shows pointer and first-level images from the saved UnlockedLevels count. Other scripts read
 * coins01 through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UNLOCKLevel : MonoBehaviour
{

    private static UNLOCKLevel instance;
    public GameObject[] LockedIMages;
    public GameObject[] PointerImages;
    public GameObject lvl1;
    public int coins01;
    public int Apple02;

    public static UNLOCKLevel Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        coins01 = PlayerPrefs.GetInt("Coins", 0);
        Apple02 = PlayerPrefs.GetInt("Apples", 0);

        Debug.Log(coins01 + "Coinssss");



    }

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // CurrExp is counted afresh each frame from UnlockedLevels. LockedIMages must hold at least
        // that many entries.
        GameManager.Instance.CurrExp = 0;
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevels", 1); i++)
        {
            GameManager.Instance.CurrExp++;
            LockedIMages[i].SetActive(false);
        }


        Debug.Log(PlayerPrefs.GetInt("UnlockedLevels"));


        GameManager.Instance.Playercoins.text = ": " + coins01;
        
        GameManager.Instance.MenuCoins.text = ":" + coins01;


        Debug.Log("LevelPref" + PlayerPrefs.GetInt("Levels"));

        // Pressing Delete removes every saved key, including coins, unlocked levels and the
        // tutorial flag. coins01 keeps its loaded value.
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("Cleared");
        }

        // Here a missing key reads as 0, not 1.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevels"); i++)
        {
            PointerImages[i].SetActive(true);
        }

        // Together with the loop above, this leaves only the pointer at index UnlockedLevels minus
        // one showing. For 3, pointers 0 to 2 turn on, then 0 and 1 turn off.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevels")-1; i++)
        {
            PointerImages[i].SetActive(false);
        }

        // A missing key also reads as 0, so lvl1 shows until a level count is saved.
        if (PlayerPrefs.GetInt("UnlockedLevels").Equals(0))
        {
            lvl1.SetActive(true);


        }
        else
        {
            lvl1.SetActive(false);
        }






    }
}
