/*
 * Drives one bowling ball through a level or a two-player match. A press on the "stop" layer
 * releases the ball's rigidbody, and the release turns the swipe into an impulse. Every second
 * throw schedules a scene reload that banks the frame's pins and advances a frame counter. Static
 * fields (frame, frame1, frame2, checkthrow, countplayer1, countplayer2) and pinscript's static
 * counts carry progress across those reloads, while Start resets the per-frame throw state. Each
 * Update compares level and frame against a pin target, shows the complete or game-over panel, and
 * lets _gameStatus allow one ad call per scene; retry, retrytwoplay and loadnext reset the statics
 * before reloading.
 */
using UnityEngine;
using UnityEngine.UI;

public class bowl : MonoBehaviour
{
    /// <summary>
    /// Play-mode flags, set in Start from the loaded scene name; the tournament flags also choose
    /// which reload method a finished frame calls and which player's total grows.
    /// </summary>
    public bool oneplayer;
    public bool tournamentplayer1;
    public bool tournamentplayer2;
    
    /// <summary>
    /// Set by the first result branch that runs, so each ad call happens at most once per scene;
    /// Start clears it on every load.
    /// </summary>
    public bool _gameStatus;
    public GameObject CurrentPlayer;
    /// <summary>
    /// Screen positions of the press and release; only their difference steers the throw in
    /// DoInput.
    /// </summary>
    Vector3 touchStart;
    Vector3 touchEnd;
    /// <summary>
    /// Set only when the press ray hits the stop layer and never cleared here, so a release without
    /// such a press earlier in this scene throws nothing.
    /// </summary>
    bool touched;
    public AudioSource aud;
    public AudioSource aud4;
    public AudioClip throwsound;
    public AudioClip pinsound;
    RaycastHit hit;
    /// <summary>
    /// Layer mask for the "stop" layer, resolved in Start; presses whose ray hits nothing on that
    /// layer do not arm a throw.
    /// </summary>
    private int stopmask;
    public bool thrown;
    public Renderer rend;
    public int level;
    public static bool ispause;
    /// <summary>
    /// Throws made in the current frame; static, but Start zeroes it on each load. The second throw
    /// schedules the reload, and DoInput ignores releases once it reaches 2.
    /// </summary>
    public static int checkthrow;
    public GameObject levelcomplete;
    public Text countcomplete;
    public Text countover;
    public GameObject gameover;
    public GameObject hud1;
    /// <summary>
    /// Unused.
    /// </summary>
    static int i = 2;
    /// <summary>
    /// One-player frame number, starting at 1 and raised by reload after each two-throw frame;
    /// Update ends a level once it passes the level's frame count, e.g. level 1 finishes at frame
    /// 3, after two frames.
    /// </summary>
    public static int frame = 1;
    bool swapeturn;
    public bool notpause;
    /// <summary>
    /// Running two-player totals, added to by reload1 and reload2; static so they survive the scene
    /// loads between turns.
    /// </summary>
    public static int countplayer1;
    public static int countplayer2;
    public int highscores;
    int hs1;
    public Text player1text;
    public GameObject playeronewin;
    public GameObject playertwowin;
    /// <summary>
    /// Per-player frame counters for two-player mode; frame2 reaching 11 triggers the winner check
    /// in Update.
    /// </summary>
    public static int frame1 = 1;
    public static int frame2 = 1;
    /// <summary>
    /// Raised by loadnext just before its reload and cleared again by Start in the loaded scene.
    /// </summary>
    public static bool isnext;
    Vector3 p1 = new Vector3();
    Vector3 p2 = new Vector3();
    /// <summary>
    /// Multiplier for the throw impulse; faster sets it to 350 when the ball hits that object,
    /// which affects throws made after that hit until the scene reloads.
    /// </summary>
    public int speed = 200;

    // Use this for initialization
    void Start()
    {
        isnext = false;
        rend = GetComponent<Renderer>();
        _gameStatus = false;

        // The scene name selects the mode; a scene matching none of these names keeps whatever
        // flag values the component already has.
        if (Application.loadedLevelName == "level2")
        {
            tournamentplayer1 = true;
        }

        if (Application.loadedLevelName == "level3")
        {
            tournamentplayer2 = true;
        }
        if (Application.loadedLevelName == "level1")
        {
            oneplayer = true;
        }
        // Seeds the best score from PlayerPrefs, defaulting to 0; Update raises it as the running
        // total grows.
        highscores = PlayerPrefs.GetInt("highscore", 0);
        levelcomplete.SetActive(false);
        ispause = false;
        // Time.timeScale is global and survives scene loads, so this clears the 3 left by a roll
        // or the 0 left by a pause or result panel.
        Time.timeScale = 1;
        thrown = false;
        // Zeroing the static throw counter here is what starts each reloaded frame on its first
        // throw.
        checkthrow = 0;
        stopmask = LayerMask.GetMask("stop");
        // The level number comes from levelscript's static selection, which loadnext increments.
        level = levelscript.levelselected;

        // In two-player scenes the label names whose turn it is; the press handler hides it once
        // the ball is thrown.
        if (tournamentplayer1)
        {
            player1text.text = "Player One";
        }

        if (tournamentplayer2)
        {
            player1text.text = "Player Two";
        }

    }

    /// <summary>
    /// Invoked 0.25 s after a result so the panel is already showing; it then freezes time at scale
    /// 0 until Start or loadnext sets it back to 1.
    /// </summary>
    void WinAdShow()
    {
        AdsManager.Instance.ShowUnityAddAndAdmob();
        Time.timeScale = 0;

    }

    /// <summary>
    /// Runs every frame in a fixed order: score text and audio state, high score, level or match
    /// result, then throw press and release. Result blocks run on every frame while their condition
    /// holds, so panels are re-shown each frame and only _gameStatus keeps ad calls to one.
    /// </summary>
    void Update()
    {
        if (oneplayer)
        {
            countcomplete.text = "Score: " + pinscript.counttotal;
            countover.text = "Score: " + pinscript.counttotal;
        }
        print("tournamentplayer1 " + tournamentplayer1 + "tournamentplayer2 " + tournamentplayer2);

       
        
            // Sound follows the "playsound" preference every frame; a value matching neither
            // SoundStatus entry leaves aud as it is.
            if (PlayerPrefs.GetInt("playsound") == (int)SoundStatus.MUTE)
            {
                aud.enabled = false;
            }

            if (PlayerPrefs.GetInt("playsound") == (int)SoundStatus.UNMUTE)
            {
                aud.enabled = true;
            }
       
       

        // The best score only ever grows, and it is written to PlayerPrefs every frame, not just
        // when it changes.
        if (highscores < pinscript.counttotal)
        {
            highscores = pinscript.counttotal;

        }
        PlayerPrefs.SetInt("highscore", highscores);
        hs1 = PlayerPrefs.GetInt("highscore", 0);
        // Level 1 ends when frame reaches 3, i.e. after two frames. Example: 15 pins over those
        // frames gives counttotal 15 ≥ 14, so the complete panel shows and the ad is queued; 12
        // pins shows game over and freezes time through levelfailed.
        if (level == 1 && frame == 3)
        {
            if (pinscript.counttotal >= 14)
            {
                if (!_gameStatus)
                {
                    Invoke("WinAdShow", 0.25f);
                    _gameStatus = true;
                }
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                // notpause blocks guiscript's Escape pause while a result panel is up.
                notpause = true;
            }
            else if (pinscript.counttotal < 14 && frame == 3)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                // levelfailed mutes the ball and freezes time; it is invoked again on each frame
                // while this branch holds.
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        // From level 2 on, the win ad is queued before the pin check, so on a miss _gameStatus is
        // already true and the failure-branch ad call is skipped.
        if (level == 2 && frame == 3)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 18)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 18 && frame == 3)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        // Later levels follow the same pattern in pairs: level n ends at frame ceil(n/2) + 2.
        // Example: level 7 ends at frame 6, after 5 frames, with a target of 45, matching
        // guiscript's goal text.
        if (level == 3 && frame == 4)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 24)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 24 && frame == 4)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 4 && frame == 4)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 28)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 28 && frame == 4)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 5 && frame == 5)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 33)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 33 && frame == 5)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 6 && frame == 5)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 37)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 37 && frame == 5)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 7 && frame == 6)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 45)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 45 && frame == 6)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 8 && frame == 6)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 48)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 48 && frame == 6)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 9 && frame == 7)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 54)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 54 && frame == 7)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 10 && frame == 7)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 58)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 58 && frame == 7)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }

        if (level == 11 && frame == 8)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 64)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 64 && frame == 8)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }

        if (level == 12 && frame == 8)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 68)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 68 && frame == 8)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }

        if (level == 13 && frame == 9)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 74)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 74 && frame == 9)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }

        if (level == 14 && frame == 9)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 78)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 78 && frame == 9)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        print(checkthrow);

        // Same test as the other levels written as nested ifs: level 15 ends at frame 10, after 9
        // frames, with a target of 84.
        if (level == 15)
        {
            if (frame == 10)
            {
                if (!_gameStatus)
                {
                    Invoke("WinAdShow", 0.25f);
                    _gameStatus = true;
                }
                if (pinscript.counttotal >= 84)
                {
                    levelcomplete.SetActive(true);
                    hud1.SetActive(false);
                    notpause = true;
                }
                else if (pinscript.counttotal < 84 && frame == 10)
                {

                    aud4.Pause();
                    gameover.SetActive(true);
                    if (!_gameStatus)
                    {
                        AdsManager.Instance.ShowHeyzappadd();
                        _gameStatus = true;
                    }
                    Invoke("levelfailed", 0f);
                    hud1.SetActive(false);
                }
            }
        }
        if (level == 16 && frame == 10)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 88)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 88 && frame == 10)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 17 && frame == 11)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 94)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 94 && frame == 11)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        if (level == 18 && frame == 11)
        {
            if (!_gameStatus)
            {
                Invoke("WinAdShow", 0.25f);
                _gameStatus = true;
            }
            if (pinscript.counttotal >= 98)
            {
                levelcomplete.SetActive(true);
                hud1.SetActive(false);
                notpause = true;
            }
            else if (pinscript.counttotal < 98 && frame == 11)
            {
                aud4.Pause();
                gameover.SetActive(true);
                if (!_gameStatus)
                {
                    AdsManager.Instance.ShowHeyzappadd();
                    _gameStatus = true;
                }
                Invoke("levelfailed", 0f);
                hud1.SetActive(false);
            }
        }
        // Two-player result is checked after player two's tenth frame pushes frame2 to 11. A tie
        // plays on, a frame each, until one player leads after player two's frame.
        if (tournamentplayer1 && frame2 >= 11)
        {
            // Decided from the static totals that reload1 and reload2 accumulate; both branches
            // share _gameStatus, so a single ad is queued per scene.
            if (countplayer1 > countplayer2)
            {
                if (!_gameStatus)
                {
                    Invoke("WinAdShow", 0.25f);
                    _gameStatus = true;
                }
                playeronewin.SetActive(true);
                hud1.SetActive(false);

            }
            else if (countplayer2 > countplayer1)
            {
                if (!_gameStatus)
                {
                    Invoke("WinAdShow", 0.25f);
                    _gameStatus = true;
                }
                playertwowin.SetActive(true);
                hud1.SetActive(false);
            }
        }

        // Press: it counts only if the ray hits something on the stop layer, and then the
        // rigidbody is released from its frozen, gravity-free hold so the ball can move.
        if (Input.GetButtonDown("Fire1"))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, stopmask))
            {

                // The throw sound needs the hit object tagged Player and time at scale 1, so it
                // stays silent during a triple-speed roll or on a frozen result screen.
                if (hit.collider.gameObject.tag == "Player" && Time.timeScale == 1)
                {
                    aud.PlayOneShot(throwsound, 1);
                    if (tournamentplayer1 || tournamentplayer2)
                    {
                        player1text.gameObject.SetActive(false);
                    }
               
                }
                // Records whatever stop-layer object was hit, even one not tagged Player.
                CurrentPlayer = hit.collider.gameObject;
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                touched = true;
            }

            // touchStart is recorded on every press, hit or not; only touched decides whether the
            // release throws.
            touchStart = Input.mousePosition;
        }

        // Release: the rigidbody is released again and the swipe goes to DoInput, which applies
        // force only when its throw checks pass.
        if (Input.GetButtonUp("Fire1"))
        {
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            touchEnd = Input.mousePosition;
            DoInput();
        }


    }

    /// <summary>
    /// Ends a one-player frame: adds this frame's pins (pinscript.count plus pinscript.counter) to
    /// counttotal, reloads the scene to reset pins and ball, and advances frame. Example: 6 and 3
    /// with counttotal 10 gives 19 going into the next frame.
    /// </summary>
    void reload()
    {
        pinscript.counttotal = pinscript.counttotal + pinscript.count + pinscript.counter;

        Application.LoadLevel(Application.loadedLevel);

        // frame is static, so the next scene's Update compares against the raised value.
        frame = frame + 1;

    }

    /// <summary>
    /// Two-player version for player one: adds the frame's pins to countplayer1, loads build index
    /// 4 and advances frame1.
    /// </summary>
    void reload1()
    {
        countplayer1 = countplayer1 + pinscript.count + pinscript.counter;

        Application.LoadLevel(4);

        frame1 = frame1 + 1;
    }

    /// <summary>
    /// Two-player version for player two: adds to countplayer2, loads build index 3 and advances
    /// frame2, which the winner check in Update watches.
    /// </summary>
    void reload2()
    {
        countplayer2 = countplayer2 + pinscript.count + pinscript.counter;

        Application.LoadLevel(3);

        frame2 = frame2 + 1;
    }

    /// <summary>
    /// Hides the ball; scheduled 1.5 s of scaled time before the reload.
    /// </summary>
    void rendoff()
    {
        rend.enabled = false;

    }

    /// <summary>
    /// Turns a finished swipe into a throw only when a stop-layer press armed it, no throw is in
    /// flight and fewer than two throws were made this frame.
    /// </summary>
    void DoInput()
    {

        if (touched == true)
        {
            if (thrown == false)
            {
                if (checkthrow != 2)
                {
                    checkthrow = checkthrow + 1;

                    // The second throw of a frame schedules the hide at 7 s and the mode's reload
                    // at 8.5 s; each mode flag that is set queues its own reload.
                    if (checkthrow >= 2)
                    {
                        if (oneplayer)
                        {
                            Invoke("reload", 8.5f);
                            Invoke("rendoff", 7f);
                        }

                        if (tournamentplayer1)
                        {
                            Invoke("rendoff", 7f);
                            Invoke("reload1", 8.5f);
                        }

                        if (tournamentplayer2)
                        {
                            Invoke("rendoff", 7f);
                            Invoke("reload2", 8.5f);
                        }
                    }

                    // Time runs at triple speed while the ball rolls, and because Invoke counts
                    // scaled time, the scheduled hide and reload also arrive sooner; the shield
                    // collision sets the scale back to 1.
                    Time.timeScale = 3;
                    // Projecting the press and release at fixed depths near the camera turns the
                    // screen swipe into a world-space offset.
                    touchStart.z = Camera.main.nearClipPlane - 0.1f;
                    touchEnd.z = Camera.main.nearClipPlane - 0.08f;
                    p1 = Camera.main.ScreenToWorldPoint(touchStart);
                    p2 = Camera.main.ScreenToWorldPoint(touchEnd);
                    Vector3 dir = p2 - p1;
                    // Only the sideways part of the swipe is kept: y is dropped and z is fixed, so
                    // every throw gets the same forward push and the swipe only steers. Example: a
                    // world x offset of 0.05 with speed 200 gives an impulse of (10, 0, 30).
                    dir.y = 0;
                    dir.z = 0.15f;
                    GetComponent<Rigidbody>().AddForce(dir * speed, ForceMode.Impulse);
                    // A fixed torque about the x axis spins the ball on every throw.
                    GetComponent<Rigidbody>().AddTorque(100, 0, 0);
                    // Set after each throw so further releases do nothing until the ball comes
                    // back: removethrow clears it for the second throw, Start for the next frame.
                    thrown = true;
                }
            }
        }
    }

    /// <summary>
    /// Hitting a shield-tagged object puts the ball back at a fixed start point, freezes it without
    /// gravity and restores normal time.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "shield")
        {
            gameObject.transform.position = new Vector3(9.78f, 1.29f, -29.66f);

            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Time.timeScale = 1;

        }
        if (col.gameObject.tag == "pin")
        {
            aud.PlayOneShot(pinsound, 0.5f);
        }

    }

    /// <summary>
    /// Restarts the current one-player level from frame 1 with every pin count cleared; the time
    /// scale is reset by Start in the reloaded scene.
    /// </summary>
    public void retry()
    {
        Application.LoadLevel(Application.loadedLevel);
        frame = 1;
        pinscript.counttotal = 0;
        aud.enabled = true;
        notpause = false;
        pinscript.count = 0;
        pinscript.counter = 0;


    }

    /// <summary>
    /// Restarts a two-player match from build index 3 with both frame counters at 1 and both totals
    /// cleared.
    /// </summary>
    public void retrytwoplay()
    {
        Application.LoadLevel(3);
        frame1 = 1;
        frame2 = 1;
        countplayer1 = 0;
        countplayer2 = 0;
        aud.enabled = true;
        notpause = false;
        pinscript.count = 0;
        pinscript.counter = 0;


    }

    /// <summary>
    /// Failure end state: silences the ball audio, freezes time and sets notpause so Escape cannot
    /// open the pause panel over the game-over screen.
    /// </summary>
    void levelfailed()
    {
        aud.enabled = false;

        Time.timeScale = 0;
        notpause = true;

    }

    /// <summary>
    /// Moves on to the next level in the same scene: clears all pin counts, restores time and the
    /// HUD, and raises the shared level selection that Start reads back into level.
    /// </summary>
    public void loadnext()
    {
        isnext = true;
        notpause = false;
        pinscript.counttotal = 0;
        pinscript.count = 0;
        pinscript.counter = 0;
        Time.timeScale = 1;
        hud1.SetActive(true);
        frame = 1;
        levelscript.levelselected = levelscript.levelselected + 1;
        Application.LoadLevel(Application.loadedLevel);
        // The saved unlock level only grows. Example: with unlock at 5, finishing level 2 makes
        // levelselected 3 and the saved 5 stays.
        if (PlayerPrefs.GetInt("unlock", 0) < levelscript.levelselected)
        {
            PlayerPrefs.SetInt("unlock", levelscript.levelselected);
        }

    }
}
