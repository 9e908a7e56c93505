// The start: does the engine's part. It builds the game's scenes, loads MainMenu and runs the frames on
// standard input, one line a step: KeyCode names held during it and optionally the seconds it lasts.
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of one simulated frame; a step line's seconds are cut into frames of this size, so
    /// 0.5 s gives 30 frames.
    /// </summary>
    const float frame = 1f / 60;

    static void Main()
    {
        Start();
        string line;
        // Reading stops at the end of input, or once a frame has called Application.Quit, which
        // sets Engine.quit.
        while (!Engine.quit && (line = System.Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    public static void Start()
    {
        // The invariant culture makes float.TryParse read "0.5" with a dot, and makes the status
        // numbers print with dots on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset empties the objects, scenes, pending invokes and clock, so each call of Start, one
        // per test, begins from nothing.
        Engine.Reset();
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Creditos"] = () => new GameObject("Creditos").AddComponent<CreditsManager>();
        Engine.scenes["SampleScene"] = SampleScene;
        // The alley and the bar build no objects, so loading either only drops every object not
        // kept by DontDestroyOnLoad.
        Engine.scenes["Callejon"] = () => { };
        Engine.scenes["Bar"] = () => { };
        // MainMenu is built at once, before any frame, so its components get Start on the first
        // step.
        Engine.Load("MainMenu");
    }

    /// <summary>
    /// One step: the keys are held through it and count as pressed down in its first frame only.
    /// </summary>
    public static void Step(string line)
    {
        var keys = new List<KeyCode>();
        float seconds = frame;
        // A word that parses as a number sets the duration, and the last such word wins. Any other
        // word must name a KeyCode, matched without case, or Enum.Parse throws. An empty line
        // holds no key for one frame.
        foreach (string word in line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
        {
            if (float.TryParse(word, out float time))
            {
                seconds = time;
            }
            else
            {
                keys.Add(System.Enum.Parse<KeyCode>(word, true));
            }
        }
        // The frame count is seconds over frame, rounded, but at least one: "1" runs 60 frames and
        // "0.001" still runs one. A quit ends the step early.
        for (int i = 0; i < System.Math.Max(1, System.Math.Round(seconds / frame)) && !Engine.quit; i++)
        {
            // Only the first frame reports the keys as pressed down; the later frames see them as
            // held.
            Engine.Step(frame, keys, i == 0);
        }
        Engine.Print(Status());
    }

    static string Status()
    {
        // A part is added only while such a component is on an active object, since
        // FindObjectOfType skips inactive ones. A negative x scale reads as facing left.
        string status = $"t={Time.time:0.00} {Engine.scene}";
        var player = Object.FindObjectOfType<PlayerController>();
        if (player != null)
        {
            status += $" player x={player.transform.position.x:0.00} " + (player.transform.localScale.x < 0 ? "left" : "right");
        }
        var game = Object.FindObjectOfType<KnifeGame>();
        if (game != null)
        {
            status += $" knife {game.knife.transform.position} key '{game.KeyText.text}'";
        }
        var camera = Object.FindObjectOfType<CameraShake>();
        if (camera != null)
        {
            status += $" camera {camera.transform.position}";
        }
        var panel = Object.FindObjectOfType<Image>();
        if (panel != null)
        {
            status += $" alpha {panel.color.a:0.00}";
        }
        return status;
    }

    static void MainMenu()
    {
        var menu = new GameObject("Menu").AddComponent<MenuManager>();
        menu.options = new List<TextMeshProUGUI>();
        foreach (string name in new[] { "Jugar", "Creditos", "Salir" })
        {
            var option = new GameObject(name).AddComponent<TextMeshProUGUI>();
            option.text = name;
            // The first option starts white as the chosen one and the rest grey; the tests compare
            // against exactly this grey.
            option.color = menu.options.Count == 0 ? Color.white : new Color(0.21f, 0.21f, 0.21f);
            menu.options.Add(option);
        }
        AddMusic();
    }

    static void AddMusic()
    {
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        // The clip lengths, 30 and 45 seconds, set how long the AudioSource reports isPlaying
        // after each Play.
        music.AddComponent<Music>().music = new[] { Clip("Tema1", 30), Clip("Tema2", 45) };
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    /// <summary>
    /// Makes count empty transforms named name plus index, two units apart along x from x, at
    /// height y. Points("Hueco", 6, -1, 0) gives x = -1, 1, 3, 5, 7, 9, around the fingers at 0, 2,
    /// 4, 6, 8.
    /// </summary>
    static Transform[] Points(string name, int count, float x, float y)
    {
        var points = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            points[i] = new GameObject(name + i).transform;
            points[i].position = new Vector3(x + 2 * i, y, 0);
        }
        return points;
    }

    static void SampleScene()
    {
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // The GameManager's Awake marks its object kept, so it outlives the load of the alley when
        // the knife game ends.
        new GameObject("GameManager").AddComponent<GameManager>();
        AddMusic();
        var player = new GameObject("Player");
        player.AddComponent<Animator>();
        player.AddComponent<PlayerController>().movementSpeed = 5;
        var panel = new GameObject("Panel");
        panel.AddComponent<Image>().color = new Color(0, 0, 0);
        panel.AddComponent<AudioSource>();
        panel.AddComponent<SceneTransition>().fightClip = Clip("Pelea", 8);
        var esc = new GameObject("PressEsc").AddComponent<PressEsc>();
        esc.pressGUI = new GameObject("PulsaEscOtraVez");
        esc.pressGUI.SetActive(false);
        esc.waitTimer = 2;

        var juego = new GameObject("KnifeGame");
        juego.AddComponent<AudioSource>();
        var game = juego.AddComponent<KnifeGame>();
        game.camShake = camera.AddComponent<CameraShake>();
        game.mano = new GameObject("Mano").AddComponent<Animator>();
        // Each hand state ends after one second with the call given here, in place of the
        // animation's events; a state missing from clips ends with no call.
        game.mano.clips["CierraMano"] = (1, () => { game.DisableBlood(); game.Reinicia(); });
        game.mano.clips["AbreMano"] = (1, game.ActivateBlood);
        game.mano.clips["Final"] = (1, game.TerminaJuego);
        game.knifes = new[] { new Sprite { name = "Cuchillo" }, new Sprite { name = "CuchilloSucio" }, new Sprite { name = "CuchilloRojo" } };
        game.knife = new GameObject("Cuchillo");
        game.knife.AddComponent<SpriteRenderer>().sprite = game.knifes[0];
        game.shadowKnife = new GameObject("Sombra").transform;
        game.fingers = Points("Dedo", 5, 0, 0);
        game.gaps = Points("Hueco", 6, -1, 0);
        game.knifePos = Points("Inicio", 6, -1, 3);
        // One key per gap, in gap order; Z, the first gap's key, is the first key shown.
        game.keys = new[] { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.N };
        game.KeyText = new GameObject("KeyText").AddComponent<TextMeshProUGUI>();
        game.bloodPrefab = new GameObject("Sangre");
        game.good = Clip("Bien", 0.2f);
        game.bad = Clip("Mal", 0.5f);
        game.restart = Clip("Reinicio", 0.5f);
        game.knifeTimer = new List<float> { 2, 1.5f, 1 };
        game.waitTime = 0.3f;
        game.delayInicial = 1;
    }
}
