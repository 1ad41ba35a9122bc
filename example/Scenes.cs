/*
 * Builds scenes from code rather than from loaded assets. Register creates two prefabs and adds
 * the Intro, MainMenu and Level builders in that order. Each builder creates GameObjects, adds
 * components and assigns fields directly, in place of serialized inspector values. The order of
 * AddComponent calls matters where one component finds or reads another at start-up. Positions are
 * chosen to fit a 1920×1080 screen in the menu and a 20-unit-tall view in the level.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Builds the game's scenes in code as the engine would load them: objects, components, inspector fields.
public static class Scenes
{
    /// <summary>
    /// Replaces LocalManger's default of 120 s when the level is built.
    /// </summary>
    public const float RoundLength = 60;
    /// <summary>
    /// The index is the part number passed to nextItem and prevItem: 0 hat, 1 face, 2 body, 3 legs.
    /// It also names the menu rows.
    /// </summary>
    public static readonly string[] Parts = { "Hat", "Face", "Body", "Legs" };

    // Kept across loads; Register makes them again (EngineHost.Reset drops them).
    public static SelectArrow ArrowPrefab { get; private set; }
    public static SplitCamControl SplitCameraPrefab { get; private set; }

    // Build order: GlobalGameManager loads the menu by name and level 0 as build index 2.
    public static void Register()
    {
        ArrowPrefab = EngineHost.Prefab("Arrow", root =>
        {
            root.AddComponent<Image>();
            root.AddComponent<SelectArrow>();
        }).GetComponent<SelectArrow>();
        SplitCameraPrefab = EngineHost.Prefab("Split Camera", root =>
        {
            // z -10 keeps the camera in front of objects at z 0. Orthographic size is half the
            // view height, so the camera sees 20 world units vertically.
            root.transform.localPosition = new Vector3(0, 0, -10);
            root.AddComponent<Camera>().orthographicSize = 10;
            root.AddComponent<SplitCamControl>();
        }).GetComponent<SplitCamControl>();

        // These calls give the build order that the comment above Register relies on, with Intro
        // added first.
        EngineHost.AddScene("Intro", Intro);
        EngineHost.AddScene("MainMenu", MainMenu);
        EngineHost.AddScene("Level", Level);
    }

    public static void Intro()
    {
        new GameObject("GlobalGameManager").AddComponent<GlobalGameManager>();

        CharacterCreaterManager creator = new GameObject("CharacterCreaterManager").AddComponent<CharacterCreaterManager>();
        // One entry per body sprite, in body order.
        creator.faceAndHatPos = new List<CharacterCreaterManager.FaceAndHatPositions>
        {
            FaceAndHat(0, 0.5f, 0, 1), FaceAndHat(0.05f, 0.55f, 0.05f, 1.1f), FaceAndHat(-0.05f, 0.45f, -0.05f, 0.9f),
        };

        AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // The mixer exposes three parameters: Master, Music and SFX.
        AudioMixer mixer = new AudioMixer("Master", "Music", "SFX");
        audio.Mixer = mixer;
        // Program.Show's music line matches sources whose group is named "Music", as named here.
        audio.groups = new List<AudioManager.AudioChannels> { Channel(mixer, "Music"), Channel(mixer, "SFX") };
        // Each clip is mono at 44100 Hz. "Theme A" has 4 × 44100 = 176400 samples, which reads
        // back as a length of 4 s.
        audio.BackGroundMusic = new List<AudioClip> { Clip("Theme A", 4), Clip("Theme B", 5) };
        audio.BGfadeOutAndInTime = 1;

        GameObject logo = new GameObject("Logo");
        PlayVid vid = logo.AddComponent<PlayVid>();
        Make(logo, "Logo Sound").AddComponent<AudioSource>().clip = Clip("Logo Jingle", 1.5f);
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        // (960, 540) is the centre of a 1920×1080 screen.
        GameObject image = Make(canvas, "Logo Image", new Vector3(960, 540, 0));
        vid.logo = image.AddComponent<Image>();
        // The image starts inactive, so Show prints "logo hidden" for as long as it stays that
        // way.
        image.SetActive(false);
    }

    public static void MainMenu()
    {
        // Centred on the screen with one unit per pixel, so canvas positions are screen positions.
        MainCamera(null, new Vector3(960, 540, -10), 540);
        MenuManager menu = new GameObject("MenuManager").AddComponent<MenuManager>();

        CharacterEditorController[] editors = new CharacterEditorController[2];
        for (int p = 0; p < 2; p++)
        {
            // The two characters stand at the screen edges, x 160 and x 1760, both at height 600.
            GameObject character = Make(null, "P" + p + " Character", new Vector3(p == 0 ? 160 : 1760, 600, 0));
            editors[p] = character.AddComponent<CharacterEditorController>();
            editors[p].playerNum = p;
            editors[p].cc = Clothes(character);
        }

        GameObject canvasObject = new GameObject("Menu Canvas");
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        for (int p = 0; p < 2; p++)
        {
            // These per-iteration copies matter because a for loop shares one variable across
            // iterations. The click lambdas capture editor and item; capturing part directly would
            // make every button see 4 after the loop.
            CharacterEditorController editor = editors[p];
            for (int part = 0; part < 4; part++)
            {
                // Named like "P0 Hat next"; player 0 on the left, player 1 on the right.
                string row = "P" + p + " " + Parts[part];
                // Next buttons sit at x 660 (P0) or 1560 (P1), and prev buttons 300 to the left.
                // Rows step down 140 from y 900: hat 900, face 760, body 620, legs 480.
                float x = p == 0 ? 660 : 1560, y = 900 - 140 * part;
                int item = part;
                Button next = MenuButton(canvasObject, row + " next", x, y, () => editor.nextItem(item));
                Button prev = MenuButton(canvasObject, row + " prev", x - 300, y, () => editor.prevItem(item));
                // A row's NavHelper sits on its next button and links the prev button, so each row
                // is one stop for its player.
                NavHelper nav = next.gameObject.AddComponent<NavHelper>();
                nav.playerNum = p;
                nav.connectedButton = prev;
            }
        }
        // Start and Quit carry playerNum -1 rather than a player number, unlike the part rows.
        MenuButton(canvasObject, "Start", 960, 300, menu.onStartPressed).gameObject.AddComponent<NavHelper>().playerNum = -1;
        MenuButton(canvasObject, "Quit", 960, 160, menu.onQuitPressed).gameObject.AddComponent<NavHelper>().playerNum = -1;

        for (int p = 0; p < 2; p++)
        {
            // Score displays sit near the top edge (y 1020), on the same side as their player.
            GameObject score = Make(canvasObject, "P" + p + " Score", new Vector3(p == 0 ? 260 : 1660, 1020, 0));
            ScoreDisplayControl display = score.AddComponent<ScoreDisplayControl>();
            display.playerNum = p;
            display.scoreNum = score.AddComponent<TextMeshProUGUI>();
        }

        // After the buttons: its Start reads their hover positions, set in their own Start.
        menuNavigator navigator = Make(canvasObject, "Menu Navigator").AddComponent<menuNavigator>();
        navigator.playerArrows = new List<Sprite> { new Sprite { name = "arrow P0" }, new Sprite { name = "arrow P1" } };
        navigator.ArrowPrefab = ArrowPrefab;
        navigator.ArrowSpawn = canvas;
    }

    public static void Level()
    {
        GameObject rig = new GameObject("Camera Rig");
        cameraControlller cameras = rig.AddComponent<cameraControlller>();
        cameras.splitZone = 50;
        cameras.splitPrefab = SplitCameraPrefab;
        // The main camera is a child of the rig at local z -10 and sees 20 units vertically.
        MainCamera(rig, new Vector3(0, 0, -10), 10);

        new GameObject("LocalManger").AddComponent<LocalManger>().RoundLength = RoundLength;
        new GameObject("GlobalTemperatureController").AddComponent<GlobalTemperatureController>();

        Player(0, new Vector3(-3, -2, 0));
        Player(1, new Vector3(3, -2, 0));

        // Npc 2 and Npc 3 start next to the players.
        Vector3[] spots = { new Vector3(-10, 5, 0), new Vector3(-3, 0, 0), new Vector3(3, 0, 0),
            new Vector3(10, 4, 0), new Vector3(-10, -6, 0), new Vector3(9, -6, 0) };
        // Numbering starts at 1, so the six npcs are named Npc 1 to Npc 6.
        for (int i = 0; i < spots.Length; i++)
        {
            Npc(i + 1, spots[i]);
        }

        GameObject fire = Make(null, "Fire", new Vector3(-6, -5, 0));
        // FireSource first, so it is the Temperature that SimpleTemperatureSource requires and uses.
        FireSource heat = fire.AddComponent<FireSource>();
        heat.IsTemeratureSource = true;
        // 1000 is far above GlobalTemperatureController's default of 80.
        heat.CurrentTemperature = 1000;
        fire.AddComponent<SimpleTemperatureSource>();
        BoxCollider box = fire.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(3, 3, 3);
    }

    static void Player(int number, Vector3 position)
    {
        GameObject go = Make(null, "Player " + number, position);
        TopDownCharControl control = go.AddComponent<TopDownCharControl>();
        control.playerNumber = number;
        control.speed = 5;
        // Zero gravity keeps the top-down body from falling.
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        // A trigger circle of radius 1.5, larger than an npc's radius of 1.
        Trigger2D(go, 1.5f);
        Clothes(go);
    }

    static void Npc(int number, Vector3 position)
    {
        GameObject go = Make(null, "Npc " + number, position);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        // npc brings Force and Temperature (RequireComponent on WorldInteraction).
        npc body = go.AddComponent<npc>();
        body.MoveSpeed = 3;
        body.RandomMod = 1;
        body.WanderDistance = 6;
        go.AddComponent<MovementController2D>();
        Trigger2D(go, 1);
        go.AddComponent<SphereCollider>().radius = 0.5f;
        // The stub Animator ignores layer weights at or beyond layerCount, so 4 lets layers 0 to 3
        // be set.
        Make(go, "Animator").AddComponent<Animator>().layerCount = 4;
        for (int p = 0; p < 2; p++)
        {
            // Make places the mask before RaiseMask is added, so Awake records this offset as the
            // start. With Height 1, setPercent(0.5) moves a mask from y 0.5 to y 1.0.
            RaiseMask mask = Make(go, "Mask P" + p, new Vector3(p == 0 ? -0.3f : 0.3f, 0.5f, 0)).AddComponent<RaiseMask>();
            mask.player = p;
            mask.Height = 1;
        }
    }

    // Legs, body, face and hat renderers on children; the legs carry the Animator.
    static ClothesController Clothes(GameObject owner)
    {
        ClothesController clothes = owner.AddComponent<ClothesController>();
        clothes.legs = Make(owner, "Legs").AddComponent<SpriteRenderer>();
        clothes.legs.gameObject.AddComponent<Animator>();
        clothes.body = Make(owner, "Body").AddComponent<SpriteRenderer>();
        clothes.face = Make(owner, "Face").AddComponent<SpriteRenderer>();
        clothes.hat = Make(owner, "Hat").AddComponent<SpriteRenderer>();
        return clothes;
    }

    static Button MenuButton(GameObject canvas, string name, float x, float y, UnityEngine.Events.UnityAction onClick)
    {
        Button button = Make(canvas, name, new Vector3(x, y, 0)).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static void MainCamera(GameObject parent, Vector3 position, float size)
    {
        GameObject go = Make(parent, "Main Camera", position);
        // The stub Camera.main finds only enabled cameras on objects tagged "MainCamera".
        go.tag = "MainCamera";
        go.AddComponent<Camera>().orthographicSize = size;
    }

    static void Trigger2D(GameObject go, float radius)
    {
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = radius;
    }

    // A new object, under parent (if any) at that local position.
    static GameObject Make(GameObject parent, string name, Vector3 localPosition = default)
    {
        GameObject go = new GameObject(name);
        if (parent)
        {
            // Parenting happens before the position is set, so localPosition is relative to the
            // parent. For a root object it equals the world position.
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = localPosition;
        return go;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Seconds are truncated to whole samples: 1.5 s gives 66150 samples, which reads back as
        // 1.5 s.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AudioManager.AudioChannels Channel(AudioMixer mixer, string name)
    {
        // The group takes the channel's name and shares the given mixer.
        return new AudioManager.AudioChannels { name = name, group = new AudioMixerGroup(mixer, name) };
    }

    static CharacterCreaterManager.FaceAndHatPositions FaceAndHat(float faceX, float faceY, float hatX, float hatY)
    {
        return new CharacterCreaterManager.FaceAndHatPositions { faceX = faceX, faceY = faceY, HatX = hatX, HatY = hatY };
    }
}
