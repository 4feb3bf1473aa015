using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's manager: what the menu and the level share (the chosen gun, land and level, the
/// round's bullets, bottles and time) and the panels and texts they show.
/// </summary>
public class GameManager : MonoBehaviour
{

    private static GameManager instance;
    public int GunNumber;
    public int landNum;
    public int levelNum;
    public int BulletNum;
    public int bottlesNum;
    public int CurrExp;
    public float levelTime;
    public GameObject Loading;
    public GameObject GamePanel, CompletePanel, FailedPanel, PausePanel;
    public GameObject text2time, text1Bull;
    public Text Playercoins, MenuCoins, countdowntext;
    public Image fillimage;

    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The time ran out: the round ends as failed.
    /// </summary>
    public void GameOver()
    {
        GamePanel.SetActive(false);
        FailedPanel.SetActive(true);
    }

    /// <summary>
    /// The bullets ran out: the round ends as failed, as when the time runs out.
    /// </summary>
    public void GameOverBullet()
    {
        GameOver();
    }
}
