using UnityEngine;

public class Tutorial : MonoBehaviour
{

    private static Tutorial instance;


    public int inTutorial;

    public GameObject t1, t2, t3, t4, tutorial;

    public static Tutorial Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        instance = this;
        // Read in Awake, so that LevelManager.Start finds it, whichever Start runs first. The value
        // stays 0 until T4 saves 1, so a missing key means a first run.
        inTutorial = PlayerPrefs.GetInt("Tutorial", 0);
    }

  public  void T1()
    {
        t1.SetActive(false);
        t2.SetActive(true);
        // The name is resolved as a string, so renaming T2 breaks this call.
        Invoke("T2", 3f);

    }

  /// <summary>
  /// This does not schedule T3; T3 runs only when something calls it.
  /// </summary>
  public  void T2()
    {
        t2.SetActive(false);
        t3.SetActive(true);


    }

  public  void T3()
    {
        t3.SetActive(false);
        t4.SetActive(true);
        Invoke("T4", 2f);

    }

  public  void T4()
    {
        t4.SetActive(false);
        tutorial.SetActive(false);
        inTutorial = 1;
        // Saving 1 here means later launches skip the tutorial.
        PlayerPrefs.SetInt("Tutorial", 1);
         AudioListener.pause = false;




    }



}
