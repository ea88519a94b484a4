/*
 * Runs the in-level HUD: a timed loading card with the level goal, the Escape pause menu and the
 * way back to the main menu. It controls the bowl component on the player object directly,
 * disabling it to stop throws and result checks during loading and pause, then enabling it again.
 * Audio follows the same "playsound" preference that bowl reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class guiscript : MonoBehaviour
{

    public AudioSource a;
    public GameObject pausebutton;
    public GameObject pausepanel;
    public GameObject player;
    public GameObject loading;
    public Text leveltext;
    public Text levelnum;
    public GameObject hud2;
    /// <summary>
    /// Local pause state, mirrored into the static bowl.ispause by pausee and resumee.
    /// </summary>
    bool ispause;
    /// <summary>
    /// Seconds the loading screen stays up; once it reaches zero, the HUD and ball input are
    /// re-enabled, once.
    /// </summary>
    float timer = 3;
    /// <summary>
    /// True while the loading card is up; it blocks Escape and marks the countdown as still
    /// pending.
    /// </summary>
    bool isload;
    // Use this for initialization
    void Start()
    {
        pausepanel.SetActive(false);
        loading.SetActive(false);
        // Loading card and goal text apply only in one-player mode, and the card shows only on a
        // level's first frame, not after each frame reload.
        if (player.GetComponent<bowl>().oneplayer)
        {
            if (bowl.frame == 1)
            {
                // Levels 14 to 18 start without the loading card, so bowl stays enabled and the
                // HUD visible from their first frame.
                if (player.GetComponent<bowl>().level == 1 || player.GetComponent<bowl>().level == 2 || player.GetComponent<bowl>().level == 3 || player.GetComponent<bowl>().level == 4 || player.GetComponent<bowl>().level == 5 || player.GetComponent<bowl>().level == 6 || player.GetComponent<bowl>().level == 7 || player.GetComponent<bowl>().level == 8 || player.GetComponent<bowl>().level == 9 || player.GetComponent<bowl>().level == 10 || player.GetComponent<bowl>().level == 11 || player.GetComponent<bowl>().level == 12 || player.GetComponent<bowl>().level == 13)
                {
                    isload = true;
                    loading.SetActive(true);
                    hud2.SetActive(false);
                    player.GetComponent<bowl>().enabled = false;
                }


            }
            // Goal text repeats the targets bowl checks; e.g. level 5 reads 33 pins in 4 frames,
            // matching bowl's end at frame 5 with counttotal ≥ 33, so changing a target means
            // editing both.
            if (player.GetComponent<bowl>().level == 1)
            {
                levelnum.text = "1";
                leveltext.text = "Drop 14 Pins in 2 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 2)
            {
                levelnum.text = "2";
                leveltext.text = "Drop 18 Pins in 2 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 3)
            {
                levelnum.text = "3";
                leveltext.text = "Drop 24 Pins in 3 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 4)
            {
                levelnum.text = "4";
                leveltext.text = "Drop 28 Pins in 3 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 5)
            {
                levelnum.text = "5";
                leveltext.text = "Drop 33 Pins in 4 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 6)
            {
                levelnum.text = "6";
                leveltext.text = "Drop 37 Pins in 4 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 7)
            {
                levelnum.text = "7";
                leveltext.text = "Drop 45 Pins in 5 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 8)
            {
                levelnum.text = "8";
                leveltext.text = "Drop 48 Pins in 5 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 9)
            {
                levelnum.text = "9";
                leveltext.text = "Drop 54 Pins in 6 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 10)
            {
                levelnum.text = "10";
                leveltext.text = "Drop 58 Pins in 6 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 11)
            {
                levelnum.text = "11";
                leveltext.text = "Drop 64 Pins in 7 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 12)
            {
                levelnum.text = "12";
                leveltext.text = "Drop 68 Pins in 7 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 13)
            {
                levelnum.text = "13";
                leveltext.text = "Drop 74 Pins in 8 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 14)
            {
                levelnum.text = "14";
                leveltext.text = "Drop 78 Pins in 8 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 15)
            {
                levelnum.text = "15";
                leveltext.text = "Drop 84 Pins in 9 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 16)
            {
                levelnum.text = "16";
                leveltext.text = "Drop 88 Pins in 9 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 17)
            {
                levelnum.text = "17";
                leveltext.text = "Drop 94 Pins in 10 \n Frames";

            }
            if (player.GetComponent<bowl>().level == 18)
            {
                levelnum.text = "18";
                leveltext.text = "Drop 98 Pins in 10 \n Frames";

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        // Same preference check as bowl, applied to this script's own audio source.
        if (PlayerPrefs.GetInt("playsound") == (int)SoundStatus.MUTE)
        {
            a.enabled = false;
        }

        if (PlayerPrefs.GetInt("playsound") == (int)SoundStatus.UNMUTE)
        {
            a.enabled = true;
        }
       


        // Escape pauses only when not already paused, not loading and not blocked by bowl.notpause
        // from a result panel; while paused, Escape resumes.
        if (Input.GetKeyDown(KeyCode.Escape) && ispause == false && isload == false && player.GetComponent<bowl>().notpause == false)
        {

            pausee();
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && ispause == true)
        {

            resumee();
        }
        // Time.deltaTime is scaled, so the countdown stops while time is frozen; after the card
        // closes it keeps falling, but isload being false stops any further effect.
        timer -= Time.deltaTime;
        if (timer <= 0 && isload)
        {
            loading.SetActive(false);
            isload = false;
            hud2.SetActive(true);
            player.GetComponent<bowl>().enabled = true;
        }
    }

    /// <summary>
    /// Disables bowl so its Update ignores input and result checks, shows an ad through AdsManager,
    /// freezes time and pauses this script's audio.
    /// </summary>
    public void pausee()
    {
        hud2.SetActive(false);
        player.GetComponent<bowl>().aud.enabled = false;
        ispause = true;
        player.GetComponent<bowl>().enabled = false;
        bowl.ispause = true;
        pausepanel.SetActive(true);
        AdsManager.Instance.ShowUnityAddAndHeyzapp();
        Time.timeScale = 0;
        a.Pause();
    }

    /// <summary>
    /// Undoes pausee but restores time scale 1 rather than the previous value, so a ball paused
    /// mid-roll resumes at normal speed instead of triple.
    /// </summary>
    public void resumee()
    {
        hud2.SetActive(true);
        player.GetComponent<bowl>().aud.enabled = true;
        ispause = false;
        player.GetComponent<bowl>().enabled = true;
        bowl.ispause = false;

        Time.timeScale = 1;
        pausepanel.SetActive(false);
        a.Play();
    }

    /// <summary>
    /// Restores time scale 1 before loading build index 0, since the scale is global and would
    /// otherwise stay frozen after a pause or result screen.
    /// </summary>
    public void mainmenu()
    {
        player.GetComponent<bowl>().notpause = false;
        Application.LoadLevel(0);
        menusript.notquit = false;
        Time.timeScale = 1;
    }
}
