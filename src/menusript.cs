/*
 * Drives the main menu by switching which panels are active. Start opens on the level list when
 * bowl.isnext is set, and on the home HUD otherwise. Every frame, Update re-reads the "playsound"
 * and "highscore" prefs, so a change made by mutesound or playsoundd shows on the next frame.
 * Update also lets Escape open and close the quit dialog. play resets the static scores and frame
 * counters in bowl and pinscript before a mode is chosen; loaddlevel and twoplayer then show the
 * loading panel, ask AdsManager for an interstitial and load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class menusript : MonoBehaviour {

	public GameObject hud;
	public GameObject levelspanel;
	public GameObject mode;
	public GameObject highscorepanel;
	public GameObject cross;
	public Text highscore;
	public GameObject quitepanel;
	/// <summary>
	/// True while the quit dialog is open; the next Escape, or no, closes it.
	/// </summary>
	bool isquite;
	/// <summary>
	/// Set by play and cleared by backk and Start; while true, Escape cannot open the quit dialog.
	/// </summary>
	public static bool notquit=false;
	public GameObject soundbutton;
	public GameObject mutebutton;
	public int hs2;
	public int soundplay;
	public AudioSource audio1;
	public GameObject helppanel;
	public GameObject bg2;
	[SerializeField]
	private GameObject LoadingPanel; //Panel Loading
	// Use this for initialization
	void Start () {
		// bowl.isnext sends the player straight back to the level list; back clears it.
		if(bowl.isnext==true)
		{
			LoadingPanel.SetActive(false);
			levelspanel.SetActive(true);
			mode.SetActive(false);
			highscorepanel.SetActive(false);
			cross.SetActive(false);
			hud.SetActive(false);
			helppanel.SetActive(false);
		}
		else{
		LoadingPanel.SetActive(false);
		levelspanel.SetActive(false);
		mode.SetActive(false);
		highscorepanel.SetActive(false);
		cross.SetActive(false);
		hud.SetActive(true);
			helppanel.SetActive(false);
		}
		notquit = false;

		soundplay=PlayerPrefs.GetInt("playsound"); 
	}
	
	// Update is called once per frame
	void Update () {
		print("soundplay" + soundplay);
		// These are two separate checks, so a stored value that is neither MUTE nor 0 leaves the
		// audio and buttons as they were.
		if(PlayerPrefs.GetInt("playsound")==(int)SoundStatus.MUTE)
		{
			audio1.enabled=false;
			soundbutton.SetActive(false);
			mutebutton.SetActive(true);
		}
		if(PlayerPrefs.GetInt("playsound")==0)
		{
			audio1.enabled=true;
			soundbutton.SetActive(true);
			mutebutton.SetActive(false);
		}
		
		hs2=PlayerPrefs.GetInt("highscore",0);
		highscore.text=hs2.ToString();

		// Because of the else, one Escape press opens the dialog without also closing it in the
		// same frame. The dialog opens only while the HUD is active.
		if(Input.GetKeyDown(KeyCode.Escape) && !isquite && !notquit && hud.activeSelf)
		{
			hud.SetActive(false);
			quitepanel.SetActive(true);
			AdsManager.Instance.ShowStartApp();
			audio1.Pause();
			bg2.SetActive(true);
			isquite=true;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && isquite)
		{
			hud.SetActive(true);
			quitepanel.SetActive(false);
			bg2.SetActive(false);
			isquite=false;
			audio1.Play();
		}
		
	}
	public void play()
	{
		notquit=true;
		hud.SetActive(false);
		mode.SetActive(true);
		// Resetting here means both one-player and two-player games start at frame 1 with zero
		// scores.
		bowl.countplayer1=0;
		bowl.countplayer2=0;
		pinscript.counttotal=0;
		bowl.frame=1;
		bowl.frame1=1;
		bowl.frame2=1;

	}
	public void oneplayer()
	{
		mode.SetActive(false);
		levelspanel.SetActive(true);

	}
	public void back()
	{
		bowl.isnext=false;
		levelspanel.SetActive(false);
		mode.SetActive(true);
	}
	public void backk()
	{
		mode.SetActive (false);
		hud.SetActive (true);
		notquit = false;

	}
	public void loaddlevel()
	{
		LoadingPanel.SetActive(true);

		AdsManager.Instance.ShowInterstitial();
		// One-player loads a scene by name, while twoplayer loads build index 3.
		Application.LoadLevel("level1");


	}
	public void highscoree()
	{
		highscorepanel.SetActive(true);
		cross.SetActive(true);
	}
	public void crosss()
	{
		highscorepanel.SetActive(false);
		cross.SetActive(false);
	}
	public void moree()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void mutesound()
	{
		

		PlayerPrefs.SetInt("playsound", (int)SoundStatus.MUTE);
		
	}
	public void playsoundd()
	{


		PlayerPrefs.SetInt("playsound", 0);
	}


	public void yes()
	{

				Application.Quit ();

	}
	public void no()
	{

		// Does the same as the Escape branch that closes the quit dialog.
		hud.SetActive(true);
		quitepanel.SetActive(false);
		isquite=false;
		bg2.SetActive(false);
		audio1.Play();
	}
	public void twoplayer()
	{
		LoadingPanel.SetActive(true);

		AdsManager.Instance.ShowInterstitial();
		Application.LoadLevel(3);
	}
	public void backhelp()
	{
		mode.SetActive(true);
		helppanel.SetActive(false);
	}
	public void showhelp()
	{
		mode.SetActive(false);
		helppanel.SetActive(true);
	}
	public void game1()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegames.football.match");
	}
}
