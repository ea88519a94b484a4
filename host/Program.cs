/*
 * Runs the game as a text session: Run fills Engine's scene table and builder, loads scene 0 and
 * prints a screen, then turns each input line into Input flags, script calls or messages through
 * Command, and prints a screen again. Engine.Load calls Build for each scene it loads, and Build
 * creates the objects in code and sets the scripts' fields before their Start runs. All state
 * lives in the statics of Engine and Input, which Run, Command and Screen share. A command's
 * effects show only after Engine.Frame has run Update and any scene load it asked for.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the scripts. It builds each scene in code with the objects
/// the scripts' fields name, loads the menu, turns typed commands into the player's input and prints
/// the screen after each.
/// </summary>
public static class Program
{
    const string Commands = "commands: click NAME | escape | swipe X1 X2 | pins N | hit NAME | wait S";
    const float Step = 0.02f;

    static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        // Positions matter here: Application.LoadLevel takes these indices, LoadLevel(string)
        // finds a name by Array.IndexOf, and loadedLevelName reads the name printed at the head of
        // each screen.
        Engine.sceneNames = new[] { "menu", "level1", null, "level2", "level3" };
        Engine.build = Build;
        // Engine's fields are static and outlive a run, so a quit left by an earlier Run in the
        // same process would otherwise end this one before its first command.
        Engine.quit = false;
        Engine.Load(0);
        Screen(output);
        string line;
        // The loop stops at end of input or once a script sets Engine.quit through
        // Application.Quit; the screen for that last command is still printed, and later lines are
        // never read.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // Splitting drops empty entries, so extra spaces are harmless; a blank line gives no
            // words, matches no case, and prints the usage line before the screen.
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output)) output.WriteLine(Commands);
            Screen(output);
        }
    }

    /// <summary>
    /// Returns false only when the verb, the word count or a number fails to match a case; a
    /// matched case returns true even when it finds nothing to act on.
    /// </summary>
    static bool Command(string[] words, TextWriter output)
    {
        float x1 = 0, x2 = 0;
        // The invariant culture makes 3.1 parse with a dot whatever the machine's locale.
        bool Number(int i, out float value) => float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click" when words.Length == 2:
                // Collects every script in the scene that declares a public, parameterless
                // instance method named like the button; DeclaredOnly keeps inherited members such
                // as Invoke from matching, and the matches are called in the order their scripts
                // were added.
                var handlers = Engine.behaviours.ToArray()
                    .Select(script => (script, method: script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
                    .Where(h => h.method != null).ToList();
                if (handlers.Count == 0) output.WriteLine("no button " + words[1]);
                foreach (var h in handlers) h.method.Invoke(h.script, null);
                // Application.LoadLevel only records a pending scene, so this frame is what runs
                // Update and loads any scene the handler asked for.
                Engine.Frame(Step);
                return true;
            case "escape" when words.Length == 1:
                // Frame clears the flag at its end, so exactly one Update sees the key.
                Input.escape = true;
                Engine.Frame(Step);
                return true;
            case "swipe" when words.Length == 3 && Number(1, out x1) && Number(2, out x2):
                // A press at x1 for one frame and a release at x2 the next, both at y 100; with
                // the camera's hundred pixels per unit, swipe 500 520 spans 5 to 5.2 world units.
                Input.mousePosition = new Vector3(x1, 100, 0);
                Input.fire1Down = true;
                Engine.Frame(Step);
                Input.mousePosition = new Vector3(x2, 100, 0);
                Input.fire1Up = true;
                Engine.Frame(Step);
                return true;
            case "pins" when words.Length == 2 && int.TryParse(words[1], out var n):
                var pit = Engine.objects.Find(g => g.name == "pit");
                // Sends the first N enabled pin colliders, in creation order, to the pit's
                // OnTriggerEnter; the list is fixed first because the handler may change what the
                // query returns, and with no pit, as in the menu, nothing is sent.
                foreach (var pin in Engine.All<BoxCollider>().Where(c => c.gameObject.tag == "pin" && c.enabled).Take(n).ToList())
                    pit?.SendMessage("OnTriggerEnter", pin);
                Engine.Frame(Step);
                return true;
            case "hit" when words.Length == 2:
                // Finds the ball by its Player tag and the other object by name; the first match
                // of each is used.
                var ball = Engine.objects.Find(g => g.tag == "Player");
                var other = Engine.objects.Find(g => g.name == words[1]);
                if (ball == null || other == null)
                {
                    output.WriteLine("nothing to hit named " + words[1]);
                    return true;
                }
                // Both objects get both a collision and a trigger message, so whichever of the two
                // a script handles fires; scripts without that method are skipped, and an object
                // with no Collider passes null.
                ball.SendMessage("OnCollisionEnter", new Collision(other));
                ball.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                other.SendMessage("OnCollisionEnter", new Collision(ball));
                other.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
                Engine.Frame(Step);
                return true;
            case "wait" when words.Length == 2 && Number(1, out var seconds):
                // Runs whole frames of 0.02 real seconds: wait 3.1 gives 155 frames and wait 0
                // gives none, and a quit ends the loop early. Frame scales time by timeScale, so
                // at 0 Update still runs but no Invoke comes due.
                for (int i = 0; i < Math.Round(seconds / Step) && !Engine.quit; i++) Engine.Frame(Step);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Prints one screen: the scene and time scale, shown objects in creation order, each shown
    /// Text, each object's first AudioSource and the first Rigidbody's velocity. It then prints the
    /// lines queued in Engine.said and clears them, so each appears on one screen only.
    /// </summary>
    static void Screen(TextWriter output)
    {
        // A scene that was just loaded is shown as its first Update leaves it.
        if (Engine.loadedAt == Engine.frame) Engine.Frame(Step);
        // The invariant culture keeps the scale printed as x0 or x1, which the tests match.
        output.WriteLine($"== {Application.loadedLevelName}, time x{Time.timeScale.ToString(CultureInfo.InvariantCulture)}");
        output.WriteLine("shown: " + string.Join(" ", Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.name)));
        foreach (var text in Engine.All<Text>().Where(t => t.gameObject.activeInHierarchy))
            output.WriteLine($"{text.gameObject.name}: {string.Join(" ", text.text.Split('\n').Select(l => l.Trim()))}");
        // A disabled source prints off whatever its play state; an enabled one prints stopped,
        // playing or paused.
        output.WriteLine("sound: " + string.Join(", ", Engine.All<AudioSource>().Select(a => a.gameObject.name + " " + (a.enabled ? a.state : "off"))));
        // Only the first Rigidbody in creation order is printed, which is the ball in a level; the
        // menu has none, so the line is left out.
        var body = Engine.All<Rigidbody>().FirstOrDefault();
        if (body != null) output.WriteLine("ball velocity: " + body.velocity);
        foreach (var said in Engine.said) output.WriteLine(said);
        Engine.said.Clear();
    }

    /// <summary>
    /// Any name but menu, null included, builds a level.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "menu") BuildMenu();
        else BuildLevel(scene);
    }

    /// <summary>
    /// The GameObject constructor registers the object with Engine, so creation order here is the
    /// order the screen lists; hiding a parent also hides its children.
    /// </summary>
    static GameObject Create(string name, GameObject parent = null, bool shown = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.SetActive(shown);
        return gameObject;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Create(name, parent).AddComponent<T>();

    /// <summary>
    /// The source is already playing when the scripts' Start runs, so a script can pause or disable
    /// it from there.
    /// </summary>
    static AudioSource Music(string name)
    {
        var music = Add<AudioSource>(name);
        music.Play();
        return music;
    }

    /// <summary>
    /// menusript and levelscript share one object, and every panel and button is a root object
    /// except the locks and the high score text, which hide with their panels.
    /// </summary>
    static void BuildMenu()
    {
        var menuObject = Create("menu");
        var menu = menuObject.AddComponent<menusript>();
        var levels = menuObject.AddComponent<levelscript>();
        menu.hud = Create("hud");
        menu.mode = Create("mode");
        menu.levelspanel = Create("levelspanel");
        // The seventeen fields lock2 to lock18 are found by name and filled with children of
        // levelspanel, so each lock shows only while that panel does.
        for (int i = 2; i <= 18; i++) typeof(levelscript).GetField("lock" + i).SetValue(levels, Create("lock" + i, menu.levelspanel));
        menu.helppanel = Create("helppanel");
        menu.highscorepanel = Create("highscorepanel");
        menu.highscore = Add<Text>("highscore", menu.highscorepanel);
        menu.cross = Create("cross");
        menu.quitepanel = Create("quitepanel", shown: false);
        menu.bg2 = Create("bg2", shown: false);
        menu.soundbutton = Create("soundbutton");
        menu.mutebutton = Create("mutebutton");
        // LoadingPanel is not public, so it is set by reflection with NonPublic in the flags.
        typeof(menusript).GetField("LoadingPanel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, Create("LoadingPanel"));
        menu.audio1 = Music("audio1");
    }

    static void BuildLevel(string scene)
    {
        // The ball comes first, so that bowl.Start sets the mode and level before the others read them.
        var ball = Create("ball");
        // The Player tag is how the hit command finds the ball; the stop layer is 1 here, and as
        // the first object with a Collider the ball is what Physics.Raycast returns for a mask
        // that includes that layer.
        ball.tag = "Player";
        ball.layer = LayerMask.NameToLayer("stop");
        ball.AddComponent<Renderer>();
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        var ballScript = ball.AddComponent<bowl>();
        // Ten pins tagged pin with BoxColliders; the pins command counts these and nothing else.
        for (int i = 1; i <= 10; i++)
        {
            var pin = Create("pin" + i);
            pin.tag = "pin";
            pin.AddComponent<BoxCollider>();
        }
        // The pit carries pinscript, is found by name by the pins command, and has no Collider.
        var pit = Add<pinscript>("pit");
        pit.player1 = ball;
        // The shield has only a tag, so hit shield gives the ball's handlers its Collision and a
        // null Collider.
        Create("shield").tag = "shield";
        Add<removethrow>("return").playerscript = ball;
        Add<faster>("speedpad").playerr = ball;
        var camtrigger = Add<changecam>("camtrigger");
        camtrigger.cam1 = Add<Camera>("cam1").gameObject;
        camtrigger.cam2 = Add<Camera>("cam2").gameObject;
        var gui = Add<guiscript>("gui");
        gui.player = ball;
        // One hud object is given to both scripts, and the score texts below are its children, so
        // they hide with it.
        var hud = ballScript.hud1 = gui.hud2 = Create("hud");
        gui.pausebutton = Create("pausebutton", hud);
        pit.throw1 = Add<Text>("throw1", hud);
        pit.throw2 = Add<Text>("throw2", hud);
        pit.total = Add<Text>("total", hud);
        pit.frame = Add<Text>("frame", hud);
        pit.playeronescore = Add<Text>("playeronescore", hud);
        pit.playertwoscore = Add<Text>("playertwoscore", hud);
        ballScript.player1text = Add<Text>("player1text", hud);
        gui.levelnum = Add<Text>("levelnum", hud);
        gui.leveltext = Add<Text>("leveltext", hud);
        gui.pausepanel = Create("pausepanel");
        gui.loading = Create("loading");
        // Hidden at start; its count text is a child, so it shows only with this panel, as with
        // gameover below.
        ballScript.levelcomplete = Create("levelcomplete", shown: false);
        ballScript.countcomplete = Add<Text>("countcomplete", ballScript.levelcomplete);
        ballScript.gameover = Create("gameover", shown: false);
        ballScript.countover = Add<Text>("countover", ballScript.gameover);
        ballScript.playeronewin = Create("playeronewin", shown: false);
        ballScript.playertwowin = Create("playertwowin", shown: false);
        // The ball's own source is a child of the ball, and the single music source is shared by
        // bowl and guiscript.
        ballScript.aud = Add<AudioSource>("aud", ball);
        ballScript.aud4 = gui.a = Music("music");
        // Clips carry only a name, which PlayOneShot prints as a plays line when its source is
        // enabled.
        ballScript.throwsound = new AudioClip { name = "throwsound" };
        ballScript.pinsound = new AudioClip { name = "pinsound" };
        // Only level3 gets the playerchange script with its player and opponent objects.
        if (scene == "level3")
        {
            var change = Add<playerchange>("playerchange");
            change.player = Create("player");
            change.opponent = Create("opponent");
        }
    }
}
