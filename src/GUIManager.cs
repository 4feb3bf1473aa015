/*
 * Drives a main-menu screen: Escape-key navigation between panels, sound and graphics-quality
 * toggles, gun and land selection through slide animations, and purchases paid from Coins or
 * Apples balances kept in PlayerPrefs. The purchase methods save unlock flags, and Start reads the
 * same keys back so that each bought item shows its equip object instead of its lock and buy
 * objects. The selection methods write GunNumber and landNum on the GameManager singleton, and
 * Start resets both to 0. Purchase messages are shown and then hidden by Invoke 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Each option has a pair of objects: the "c" object is shown when that option is current, and
	/// the plain one when it can be chosen. The toggle methods switch both pairs together.
	/// </summary>
	public GameObject ONc;
	public GameObject ON;
	public GameObject OFFc;
	public GameObject OFF;

	public GameObject LOWc;
	public GameObject LOW;
	public GameObject MEDIUMc;
	public GameObject MEDIUM;
	public GameObject HIGHc;
	public GameObject HIGH;

	public GameObject Mainmnu;
	public GameObject levelpnel;
	public GameObject OPtpl;
	public GameObject quitpl;
	public GameObject M4clock;
	public GameObject dsr1lock;
	public GameObject MW3lock;
	public GameObject M4cEqui;
	public GameObject ds1Equi;
	public GameObject mw3Equi;
	public GameObject M4cbuy;
	public GameObject ds1buy;
	public GameObject mw3buy;
	public GameObject Nocoin;
	public GameObject Purchased;
	public Animation anim;
	public AudioSource clip;
	public GameObject landlock;
	public GameObject landmountain;
	public GameObject landbuy;
	public GameObject landequi;
	public GameObject moubuy;
	public GameObject mounequi;
	public AudioSource slidclip;
	/// <summary>
	/// Awake runs before Start, so anim is already set before any button can call the selection
	/// methods.
	/// </summary>
	void Awake(){
		anim = GetComponent<Animation>();
	}
	// Use this for initialization
	void Start () {
		// Resets the selections every time the menu loads, so choice starts at index 0 for both
		// gun and land.
		GameManager.Instance.GunNumber = 0;
		GameManager.Instance.landNum = 0;
		// GetInt returns 0 for a key that was never set, so items that were never bought stay
		// locked.
		if(PlayerPrefs.GetInt("GunUnlock1") == 1){
			M4clock.SetActive(false);
			M4cbuy.SetActive(false);
			M4cEqui.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("GunUnlock2") == 1) {
			dsr1lock.SetActive (false);
			ds1buy.SetActive (false);
			ds1Equi.SetActive (true);
		}
		if(PlayerPrefs.GetInt("GunUnlock3") == 1){
			MW3lock.SetActive(false);
			mw3buy.SetActive(false);
			mw3Equi.SetActive(true);
		}
		if (PlayerPrefs.GetInt ("Mountain") == 1) {
			landmountain.SetActive (false);
			moubuy.SetActive (false);
			mounequi.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("land") == 1) {
			landlock.SetActive (false);
			landbuy.SetActive (false);
			landequi.SetActive (true);
		}
		
	}
	void Update(){
		// Only one panel is handled per frame, checked in this order. Escape on the main menu
		// opens the quit panel, while Escape on the level or options panel returns to the main
		// menu.
		if (Mainmnu.activeSelf == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Mainmnu.SetActive (false);
				quitpl.SetActive (true);
				AdsManager.Instance.ShowUnityAdmobHeyzap ();
				
			}
		
		} 
		else if (levelpnel.activeSelf == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Mainmnu.SetActive (true);
				levelpnel.SetActive (false);
				
			} 
		} 
		else if (OPtpl.activeSelf == true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Mainmnu.SetActive (true);
				OPtpl.SetActive (false);
				
			} 
		}
	}
	/// <summary>
	/// Each selection method plays the slide sound and a named clip on anim, then stores an index.
	/// For example, AOR1 sets gun 1 and AOR2 sets gun 0.
	/// </summary>
	public void AOR1(){
		slidclip.Play ();
		anim.Play ("ar2");
		GameManager.Instance.GunNumber = 1;
	}
	public void AOR2(){
		slidclip.Play ();
		anim.Play ("wb1");
		GameManager.Instance.GunNumber = 0;
	}
	public void AOR3(){
		slidclip.Play ();
		anim.Play ("Ar3");
		GameManager.Instance.GunNumber = 2;
	}
	public void AOR4(){
		slidclip.Play ();
		anim.Play ("wb2");
		GameManager.Instance.GunNumber = 1;
	}
	public void AOR5(){
		slidclip.Play ();
		anim.Play ("Ar4");
		GameManager.Instance.GunNumber = 3;
	}
	public void AOR6(){
		slidclip.Play ();
		anim.Play ("wb3");
		GameManager.Instance.GunNumber = 2;
	}
	/// <summary>
	/// Works the same way as the gun methods, but writes landNum instead.
	/// </summary>
	public void er1(){
		slidclip.Play ();
		anim.Play ("e1");
		GameManager.Instance.landNum = 1;
	}
	public void er2(){
		slidclip.Play ();
		anim.Play ("e2");
		GameManager.Instance.landNum = 2;
	}
	public void er3(){
		slidclip.Play ();
		anim.Play ("u2");
		GameManager.Instance.landNum = 1;
	}
	public void er4(){
		slidclip.Play ();
		anim.Play ("u1");
		GameManager.Instance.landNum = 0;
	}
	public void SoundONcON(){
		clip.Play ();
	}
	public void SoundON(){

		clip.Play ();
		ONc.SetActive(true);
		ON.SetActive (false);
		OFFc.SetActive (false);
		OFF.SetActive (true);
		// AudioListener.pause pauses or resumes all audio heard through the listener, not just
		// clip.
		AudioListener.pause=false;
		
	}
	public void SoundOFFcON(){
		clip.Play ();
	}
	public void SoundOFFON(){
		clip.Play ();
		OFFc.SetActive(true);
		OFF.SetActive (false);
		ONc.SetActive (false);
		ON.SetActive (true);
		AudioListener.pause=true;
		
	}
	public void lOWcON(){
		clip.Play ();
	}
	public void lOWON(){
		clip.Play ();
		LOWc.SetActive(true);
		LOW.SetActive (false);
		MEDIUMc.SetActive (false);
		HIGHc.SetActive (false);
		MEDIUM.SetActive (true);
		HIGH.SetActive (true);
		// These arguments are indexes into the project's quality-level list; 0, 3 and 5 are used
		// here.
		QualitySettings.SetQualityLevel(0);
		
	}
	public void MEDIUMcON(){
		clip.Play ();
	}

	public void MEDIUMON(){
		clip.Play ();
		MEDIUMc.SetActive(true);
		MEDIUM.SetActive (false);
		LOWc.SetActive (false);
		HIGHc.SetActive (false);
		LOW.SetActive (true);
		HIGH.SetActive (true);
		QualitySettings.SetQualityLevel(3);
		
	}
	public void HIGHcON(){	
		clip.Play ();
	}
	public void HIGHON(){
		clip.Play ();
		HIGHc.SetActive(true);
		HIGH.SetActive (false);
		LOWc.SetActive (false);
		MEDIUMc.SetActive (false);
		MEDIUM.SetActive (true);
		LOW.SetActive (true);
		QualitySettings.SetQualityLevel(5);
		
	}

	public void Ulockland(){
		// Checks the balance, then subtracts. With 130 Apples the purchase leaves 30 and saves
		// "land" as 1. Below 100 nothing changes and no message is shown.
		if (PlayerPrefs.GetInt ("Apples") >= 100) {
			landlock.SetActive (false);
			PlayerPrefs.SetInt ("land", 1);
			landbuy.SetActive (false);
			landequi.SetActive (true);
			PlayerPrefs.SetInt ("Apples", PlayerPrefs.GetInt ("Apples") - 100);
			PlayerPrefs.Save ();
		}
	}
	public void Ulockmountain(){
		if (PlayerPrefs.GetInt ("Apples") >= 150) {
			landmountain.SetActive (false);
			PlayerPrefs.SetInt ("Mountain", 1);
			moubuy.SetActive (false);
			mounequi.SetActive (true);
			PlayerPrefs.SetInt ("Apples",PlayerPrefs.GetInt("Apples")- 150);
			PlayerPrefs.Save ();
		}
	}
	public void UnlocKm4c() {
		// With 1200 Coins the purchase leaves 200. With 900, the Nocoin message appears and NoCoin
		// hides it 1.5 seconds later.
		if (PlayerPrefs.GetInt ("Coins") >= 1000) {
			M4clock.SetActive (false);
			PlayerPrefs.SetInt ("GunUnlock1", 1);
			M4cbuy.SetActive (false);
			M4cEqui.SetActive (true);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 1000);
			Purchased.SetActive (true);
			// Invoke finds the method by its name string, so renaming Prchased or NoCoin stops the
			// message from being hidden.
			Invoke ("Prchased", 1.5f);
			// Save writes at once, so the unlock flag and the new balance persist even if the app
			// closes.
			PlayerPrefs.Save ();
		} else {
			Nocoin.SetActive (true);
			Invoke ("NoCoin", 1.5f);
		}
	}
	public void Unlockdsr1() {
		if (PlayerPrefs.GetInt ("Coins") >= 2500) {
			dsr1lock.SetActive (false);
			PlayerPrefs.SetInt ("GunUnlock2", 1);
			ds1buy.SetActive (false);
			ds1Equi.SetActive (true);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - 2500);
			Purchased.SetActive (true);
			Invoke ("Prchased", 1.5f);
			PlayerPrefs.Save ();
		}else {
			Nocoin.SetActive (true);
			Invoke ("NoCoin", 1.5f);
		}
	}
	public void Unlockmw3() {
		// This gun is paid from Apples rather than Coins, yet a failed purchase shows the same
		// Nocoin message.
		if (PlayerPrefs.GetInt ("Apples") >= 50) {
			MW3lock.SetActive (false);
			PlayerPrefs.SetInt ("GunUnlock3", 1);
			mw3buy.SetActive (false);
			mw3Equi.SetActive (true);
			PlayerPrefs.SetInt ("Apples", PlayerPrefs.GetInt ("Apples") - 50);
			Purchased.SetActive (true);
			Invoke ("Prchased", 1.5f);
			PlayerPrefs.Save ();
		}else {
			Nocoin.SetActive (true);
			Invoke ("NoCoin", 1.5f);
		}
	}
	void NoCoin () {
		Nocoin.SetActive (false);
	}
	void Prchased () {
		Purchased.SetActive (false);
	}
}
