// The host's part (Unity's, in the real game): the seven scenes in build order, each built as Unity
// would load it, with the scripts' public fields wired as the editor would. Art is blank: names only.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's seven scenes in code and hands them to Host in build order, each as a name
/// paired with a builder. When Host opens a scene it clears the objects that are not kept, runs the
/// builder with waking held off, and then wakes the new roots. Because of that order, every public
/// field a builder sets after AddComponent is already in place before Awake runs. The builders
/// share helpers for plain objects, buttons, prefabs and the HUD, and all but Gameplay end with
/// LastScene. Prefabs pass through Host.Asset, so only their Instantiate copies wake and update.
/// </summary>
public static class Scenes
{
    public static void Boot(int? seed)
    {
        // A scene's position in this list is the index that Application.LoadLevel(int) takes and
        // that Boot queues as 0, so reordering it changes which scene opens first and where each
        // index leads.
        Host.Boot((cls_public._sc_main, MainMenu), (cls_public._sc_setting, Setting), (cls_public._sc_game_play, Gameplay),
            (cls_public._sc_level_up, LevelUp), (cls_public._sc_game_over, Gameover), (cls_public._sc_high_score, Highscore),
            (cls_public._sc_your_score, YourScore));
        // The seed replaces the generator that Random.Range draws from, so the same seed with the
        // same commands gives the same deal; without it the generator stays unseeded.
        if (seed != null) Random.InitState(seed.Value);
    }

    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        // A new object starts as a root; setting parent moves it into that parent's children and
        // keeps its local values.
        if (parent) go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Button Btn(string name, Transform parent = null)
    {
        var go = Obj(name, parent);
        // The Image comes first and stays on every button, because Player.Show reads each button's
        // Image colour.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    /// <summary>A prefab that shows text for a second and then destroys itself.</summary>
    static GameObject Effect(string name, string text = null, float time = 1)
    {
        // Asset runs before any component is added, so the AddComponent calls below find no root
        // in Host.roots and never wake the prefab.
        var go = Host.Asset(Obj(name));
        go.AddComponent<cls_destroy>()._time = time;
        if (text != null) go.AddComponent<Text>().text = text;
        return go;
    }

    static GameObject Popup(string name, string tag)
    {
        var go = Host.Asset(Obj(name));
        // The tag carries over to each Instantiate copy, since Copy copies the tag.
        go.tag = tag;
        go.AddComponent<Text>();
        return go;
    }

    /// <summary>cls_last_scene, with the sound prefab it makes once.</summary>
    static void LastScene()
    {
        var sound = Host.Asset(Obj("sound"));
        sound.tag = "sound_control";
        sound.AddComponent<AudioSource>();
        sound.AddComponent<cls_sound_ctrl>();
        Add<cls_last_scene>("last_scene")._sound = sound;
    }

    /// <summary>Stage and target texts, six digit images and the sprites "0" to "9".</summary>
    static ControlGUI Hud()
    {
        var gui = Add<ControlGUI>("ControlGUI");
        gui.txt_stage = Add<Text>("txt_stage");
        gui.txt_target = Add<Text>("txt_target");
        gui.trs_scores = Obj("scores").transform;
        // The score holder is a root at (1.5, 4.5); with the game scene's camera at x, y 0 it
        // lands at screen (450, 950) of the 600×1000 screen.
        gui.trs_scores.localPosition = new Vector3(1.5f, 4.5f);
        gui.img_scores = new Image[6];
        // The digits are children in index order, and Player.Show prints their sprite names in
        // that order as the score line.
        for (int i = 0; i < 6; i++) gui.img_scores[i] = Add<Image>("digit" + i, gui.trs_scores);
        gui.sprites = new Sprite[10];
        // Index i holds the sprite named i, so a digit's sprite name is the digit that Show
        // prints.
        for (int i = 0; i < 10; i++) gui.sprites[i] = new Sprite { name = i.ToString() };
        return gui;
    }

    static void MainMenu()
    {
        var menu = Add<MainMenuManager>("MainMenu");
        menu.btn_medium = Btn("btn_medium");
        menu.btn_hard = Btn("btn_hard");
        menu.btn_setting = Btn("btn_setting");
        menu.btn_highscore = Btn("btn_highscore");
        menu.Title = Add<Image>("Title");
        LastScene();
    }

    static void Setting()
    {
        var setting = Add<SettingManager>("Setting");
        setting.btn_main = Btn("btn_main");
        setting.btn_play = Btn("btn_play");
        setting.slider = Add<Slider>("slider");
        LastScene();
    }

    static void Gameplay()
    {
        var cam = Obj("Main Camera");
        // Camera.main finds the camera by this tag, and Player.Tap needs it to turn a tile into a
        // screen point.
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<cls_camera_ctrl>();
        var gui = Hud();
        Obj("ScorePlus", Add<ManagerPool>("ManagerPool").transform);

        var panel = Obj("panel_pause");
        var pause = panel.AddComponent<cls_pause_ctrl>();
        pause.btn_main = Btn("btn_main", panel.transform);
        pause.btn_replay = Btn("btn_replay", panel.transform);
        pause.btnresume = Btn("btnresume", panel.transform);
        // The panel is set inactive after its buttons are added, so Wake skips it when Open wakes
        // the roots; its behaviours wake only once SetActive(true) is called.
        panel.SetActive(false);

        var gm = Add<GameManager>("GameManager");
        gm.grid = Obj("grid");
        gm.grid.transform.localPosition = new Vector3(0, -2.6f);
        // GameManager gets the same object that holds the HUD's six digits, not a copy.
        gm.go_scores = gui.trs_scores.gameObject;
        gm.go_pause = panel;
        gm.btn_pause = Btn("btn_pause");
        gm.btn_music = Btn("btn_music");
        gm._go_bg = Host.Asset(Obj("bg"));
        gm.fruitItemPrefab = Host.Asset(Obj("fruit"));
        gm.fruitItemPrefab.AddComponent<cls_fruit_item>();
        // The mesh must be the fruit's first child, because Player.Tap takes GetChild(0) for a
        // tile's position. Its 0.6 box reaches 0.3 either side of the centre, scaled by the
        // object's world scale, for the raycast.
        var mesh = Obj("mesh", gm.fruitItemPrefab.transform);
        mesh.AddComponent<MeshRenderer>();
        mesh.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        gm.mat_fruits = new Material[5];
        // The materials are named fruit1 to fruit5 for indexes 0 to 4.
        for (int i = 0; i < 5; i++) gm.mat_fruits[i] = new Material { name = "fruit" + (i + 1) };
        gm._effect_destroy = Effect("effect_destroy");
        gm._effect_column = Effect("effect_column");
        gm._lighting_row = Effect("lighting_row");
        gm._lighting_column = Effect("lighting_column");
        gm._good = Effect("good", "Good");
        gm._excellent = Effect("excellent", "Excellent");
        gm._super = Effect("super", "Super");
        gm._go_score_plus = Popup("score_plus", "score_plus");
        gm._go_bonus = Popup("bonus", "bonus");
        gm._sound_items = new[] { new AudioClip { name = "pop" }, new AudioClip { name = "row" } };
    }

    static void LevelUp()
    {
        var levelup = Add<LevelUpManager>("LevelUp");
        levelup.btn_main = Btn("btn_main");
        levelup.btn_next = Btn("btn_next");
        levelup.btn_replay = Btn("btn_replay");
        // btn_save is not stored in a field; this listener to UpScore is its only wiring.
        Btn("btn_save").onClick.AddListener(levelup.UpScore);
        levelup.txt_score = Add<Text>("txt_score");
        levelup.txt_targetscore = Add<Text>("txt_targetscore");
        levelup.txt_nextlevel = Add<Text>("txt_nextlevel");
        levelup.title = Add<Image>("title");
        LastScene();
    }

    static void Gameover()
    {
        var gameover = Add<GameoverManager>("Gameover");
        gameover.btn_save = Btn("btn_save");
        gameover.btn_clear = Btn("btn_clear");
        gameover.btn_replay = Btn("btn_replay");
        gameover.txt_bestscore = Add<Text>("txt_bestscore");
        gameover.txt_level = Add<Text>("txt_level");
        gameover.txt_score = Add<Text>("txt_score");
        gameover.title = Add<Image>("title");
        LastScene();
    }

    static void Highscore()
    {
        Add<Text>("title").text = "High Scores";
        LastScene();
    }

    static void YourScore()
    {
        Hud();
        LastScene();
    }
}
