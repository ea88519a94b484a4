/*
 * Reads the saved "unlock" progress from PlayerPrefs when the scene starts and hides the lock
 * overlay of each level up to that number, so levels open in order from 2 to 18. Each level button
 * calls one of the public methods, which only stores its number in the static levelselected for
 * other scripts to read. Because the field is static it keeps its value across scene loads. Level
 * 1 has no lock field, so it is always open.
 */
using UnityEngine;

public class levelscript : MonoBehaviour {
	
	/// <summary>
	/// Static, so the chosen level outlives Application.LoadLevel; it holds 0 at startup and keeps
	/// the last choice until another button method runs.
	/// </summary>
	public static int levelselected;
	public GameObject lock2;
	public GameObject lock3;
	public GameObject lock4;
	public GameObject lock5;
	public GameObject lock6;
	public GameObject lock7;
	public GameObject lock8;
	public GameObject lock9;
	public GameObject lock10;
	public GameObject lock11;
	public GameObject lock12;
	public GameObject lock13;
	public GameObject lock14;
	public GameObject lock15;
	public GameObject lock16;
	public GameObject lock17;
	public GameObject lock18;
	// Use this for initialization
	void Start () {
		// GetInt returns 0 when "unlock" was never saved, so on a first run no lock is hidden.
		// Example: a saved value of 5 hides lock2 to lock5 and leaves lock6 onward visible.
		if(PlayerPrefs.GetInt("unlock")>=2)
		{lock2.SetActive(false);}

		if(PlayerPrefs.GetInt("unlock")>=3)
		{lock3.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=4)
		{lock4.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=5)
		{lock5.SetActive(false);}

		if(PlayerPrefs.GetInt("unlock")>=6)
		{lock6.SetActive(false);}

		if(PlayerPrefs.GetInt("unlock")>=7)
		{lock7.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=8)
		{lock8.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=9)
		{lock9.SetActive(false);}

		if(PlayerPrefs.GetInt("unlock")>=10)
		{lock10.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=11)
		{lock11.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=12)
		{lock12.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=13)
		{lock13.SetActive(false);}
		if(PlayerPrefs.GetInt("unlock")>=14)
		{lock14.SetActive(false);}

		if(PlayerPrefs.GetInt("unlock")>=15)
		{lock15.SetActive(false);}
		
		if(PlayerPrefs.GetInt("unlock")>=16)
		{lock16.SetActive(false);}
		

		if(PlayerPrefs.GetInt("unlock")>=17)
		{lock17.SetActive(false);}
		
		// Any value of 18 or more hides every lock; nothing reads past 18.
		if(PlayerPrefs.GetInt("unlock")>=18)
		{lock18.SetActive(false);}
	}
	// Update is called once per frame
	void Update () {
	
		
	}

	/// <summary>
	/// Each of these methods only records a number and loads nothing; the scene change is done
	/// elsewhere, such as menusript.loaddlevel.
	/// </summary>
	public void levelone()
	{
		levelselected=1;
	}

	public void leveltwo()
	{
		levelselected=2;
	}

	public void levelthree()
	{
		levelselected=3;
	}
	public void levelfour()
	{
		levelselected=4;
	}

	public void levelfive()
	{
		levelselected=5;
	}

	public void levelsix()
	{
		levelselected=6;
	}
	public void levelseven()
	{
		levelselected=7;
	}

	public void leveleight()
	{
		levelselected=8;
	}
	
	public void levelnine()
	{
		levelselected=9;
	}

	public void levelten()
	{
		levelselected=10;
	}
	public void leveleleven()
	{
		levelselected=11;
	}
	
	public void leveltweleve()
	{
		levelselected=12;
	}
	
	public void levelthirteen()
	{
		levelselected=13;
	}

	public void levelfourteen()
	{
		levelselected=14;
	}

	public void levelfifteen()
	{
		levelselected=15;
	}
	
	public void levelsixteen()
	{
		levelselected=16;
	}
	public void levelseventeen()
	{
		levelselected=17;
	}
	
	public void leveleighteen()
	{
		levelselected=18;
	}
	}
