/*
 * Runs one level. On start it shows the chosen level object, copies the time limit and bottle
 * count from GameManager, shows the coins, and opens the first tutorial panel on a first run. Each
 * frame it swaps scene and music by landNum and silences backsound behind the end or pause panels.
 * Once the tutorial is done, it counts time down and ends the game once when time or bullets run
 * out. Awake stores the singleton for Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    private static LevelManager instance;
    public GameObject[] levels;
    public GameObject Crosshair;
    public GameObject scope;
    public float Remainingtime;
    public int levelBottles;
    public bool gameOver;
    public GameObject backsound;
    public GameObject scene1, scene2;
    public GameObject backmusic1, backmusic2;
    public static LevelManager Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {


            GameManager.Instance.Loading.SetActive(false);
        // levelNum must be a valid index into levels. Remainingtime and levelBottles are copies
        // taken here.
        levels[GameManager.Instance.levelNum].SetActive(true);
        Remainingtime = GameManager.Instance.levelTime;
        levelBottles = GameManager.Instance.bottlesNum;


        GameManager.Instance.Playercoins.text = "" + UNLOCKLevel.Instance.coins01;





        if (Tutorial.Instance.inTutorial == 0)
        {
            Tutorial.Instance.t1.SetActive(true);
        }
        gameOver = false;
        GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<AudioSource>().volume = 1;



    }

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {


        if (GameManager.Instance.landNum == 0)
        {
            scene1.SetActive(true);
            scene2.SetActive(false);
            backmusic1.SetActive(true);
            backmusic2.SetActive(false);

        }

        if (GameManager.Instance.landNum == 1)
        {
            scene1.SetActive(false);
            scene2.SetActive(true);
            backmusic1.SetActive(false);
            backmusic2.SetActive(true);
        }

        if (GameManager.Instance.CompletePanel.activeSelf || GameManager.Instance.FailedPanel.activeSelf || GameManager.Instance.PausePanel.activeSelf)
        {
            backsound.SetActive(false);
        }

        if (Tutorial.Instance.inTutorial == 1)
        {
            Remainingtime -= Time.deltaTime;
            GameManager.Instance.countdowntext.text = ":" + Remainingtime;
            // Fill is the fraction of time left. With levelTime 60 and 45 seconds remaining it is
            // 0.75.
            GameManager.Instance.fillimage.fillAmount = Remainingtime / GameManager.Instance.levelTime;


            if (GameManager.Instance.GamePanel.activeSelf && levelBottles > 0)
            {

                if (Remainingtime < 0 || GameManager.Instance.BulletNum <= 0 )
                {
                    if (!gameOver)
                    {
                        // Time is checked first. If time and bullets both run out in the same
                        // frame, only the time message and GameOver run.
                        if (Remainingtime < 0)
                        {
                            GameManager.Instance.text2time.SetActive(true);
                            GameManager.Instance.GameOver();
                        }
                        else if(GameManager.Instance.BulletNum <= 0)
                        {
                            GameManager.Instance.text1Bull.SetActive(true);

                            GameManager.Instance.GameOverBullet();
                        }

                        // Set after either branch so that neither GameOver call repeats on later
                        // frames.
                        gameOver = true;
                    }

                }
            }



            // A time scale of zero makes Time.deltaTime zero, which freezes the countdown above.
            if (GameManager.Instance.bottlesNum <= 0)
            {
                Time.timeScale = 0;
                scope.SetActive(false);
                Crosshair.SetActive(false);
            }
        }
    }
}
