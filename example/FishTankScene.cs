/*
 * Builds the fish-tank scene in code and returns its HUD script for the console host and the tests
 * to drive. It loads the scene first, then adds a Managers object carrying the scene controller,
 * pool, touch, audio and background managers. After that it builds the HUD tree with the labels,
 * buttons, panels and offers that UIHUD's fields point at. The coin, heart and prompt managers
 * hang under the HUD, each given an inactive prefab and the HUD point its copies travel to. No
 * Awake or Start runs here: the static instances are set only on the first frame of
 * PlayerLoop.Run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scene SceneFishTank, built in code as its scene file would hold it. The HUD's origin is the
// screen's centre.
public static class FishTankScene
{
    public static UIHUD Build()
    {
        // Loading comes first because it destroys every existing object and drops pending timers
        // and tweens, so objects made before it would vanish, and a second Build starts clean.
        SceneManager.LoadScene(GameData.SceneFishTank);
        GameObject managers = new GameObject("Managers");
        SceneController scenecontroller = managers.AddComponent<SceneController>();
        scenecontroller.faderCanvasGroup = new GameObject("Fader").AddComponent<CanvasGroup>();
        // Starts transparent; FadeAndLoadScene later tweens this alpha from 0 up to 1.
        scenecontroller.faderCanvasGroup.alpha = 0;
        managers.AddComponent<ObjectPoolManager>();
        managers.AddComponent<TouchManager>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        audio.audiosource = managers.AddComponent<AudioSource>();
        audio.buttonclick = new AudioClip { name = "ButtonClick" };
        audio.buttongetcoin = new AudioClip { name = "ButtonGetCoin" };
        audio.buttongetheart = new AudioClip { name = "ButtonGetHeart" };
        audio.showprompt = new AudioClip { name = "ShowPrompt" };
        audio.showupgrade = new AudioClip { name = "ShowUpgrade" };
        EnvironmenManager environment = managers.AddComponent<EnvironmenManager>();
        environment.backgrounds = new GameObject[4];
        // Index i holds background tag i + 1, the mapping EnvironmenManager uses, so tag 3 is
        // Background3.
        for (int i = 0; i < 4; i++)
            environment.backgrounds[i] = new GameObject("Background" + (i + 1));

        Transform hud = new GameObject("HUD").transform;
        UIHUD ui = hud.gameObject.AddComponent<UIHUD>();
        ui.currentleveltext = Label("Level", hud, -250, 900);
        ui.coinnum = Label("Coin", hud, -400, 900);
        ui.heartnum = Label("Heart", hud, 0, 900);
        ui.levelbar = Make("LevelBar", hud, -250, 850).AddComponent<Image>();
        ui.fishbuttonnormal = new Sprite { name = "FishButtonNormal" };
        ui.fishbuttonselect = new Sprite { name = "FishButtonSelect" };
        ui.startfishbuttonposition = Make("FishButtonStart", hud, 700, 0).transform;
        ui.movefishbuttonposition = Make("FishButtonMove", hud, 400, 0).transform;
        ui.fishmenubutton = Make("FishMenuButton", hud, 450, -850).transform;
        ui.fishbutton = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Buttons stack upward in steps of 150: FishButton1 at y -700, FishButton4 at y -250,
            // all starting in the hidden column at x 700.
            GameObject button = Make("FishButton" + (i + 1), hud, 700, -700 + 150 * i);
            button.AddComponent<Image>().sprite = ui.fishbuttonnormal;
            // Program.Show and the tests find this child by its name.
            Make("Bought", button.transform, 0, 0);
            ui.fishbutton[i] = button.transform;
        }
        ui.panelupgrade = Make("PanelUpgrade", hud, 0, 0);
        Transform main = Make("Main", ui.panelupgrade.transform, 0, 0).transform;
        ui.upgradeheart = Label("UpgradeHeart", main, -100, 0);
        ui.upgradecoin = Label("UpgradeCoin", main, 100, 0);
        // Hidden at start; the level-up test expects it shown after a level rise and hidden again
        // later.
        ui.panelupgrade.SetActive(false);
        ui.getcoin = Offer("GetCoin", hud, -400, -850);
        ui.getheart = Offer("GetHeart", hud, -200, -850);
        ui.automaticclickobj = Make("AutomaticClick", hud, 0, -850);
        Label("Num", ui.automaticclickobj.transform, 0, 0);
        Make("Context", ui.automaticclickobj.transform, 0, 0);
        ui.automaticclickbar = Make("AutomaticClickBar", ui.automaticclickobj.transform, 0, -50).AddComponent<Image>();

        CoinManager coins = Make("CoinManager", hud, 0, 0).AddComponent<CoinManager>();
        coins.coinprefab = Prefab<CoinAdd>("Coin", "Num");
        coins.coinend = ui.coinnum.transform;
        HeartManager hearts = Make("HeartManager", hud, 0, 0).AddComponent<HeartManager>();
        hearts.heartprefab = Prefab<HeartAdd>("Heart", "Num");
        hearts.heartend = ui.heartnum.transform;
        PromptManager prompts = Make("PromptManager", hud, 0, 0).AddComponent<PromptManager>();
        prompts.promptprefab = Prefab<Prompt>("Prompt", "Text");
        prompts.promptend = Make("PromptEnd", hud, 0, 300).transform;
        // Returned before any component has woken, so callers must run frames before reading HUD
        // text.
        return ui;
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        // The parent is set before the local position, so with a null parent the position given is
        // the world position.
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static Text Label(string name, Transform parent, float x, float y) => Make(name, parent, x, y).AddComponent<Text>();

    static GameObject Offer(string name, Transform parent, float x, float y)
    {
        GameObject offer = Make(name, parent, x, y);
        Label("Video", Make("Bought", offer.transform, 0, 0).transform, 0, 0);
        return offer;
    }

    // A prefab is kept inactive, outside the HUD: only its copies from the pool run.
    static GameObject Prefab<T>(string name, string textname) where T : MonoBehaviour, new()
    {
        GameObject prefab = Make(name, null, 0, 0);
        prefab.AddComponent<CanvasGroup>();
        prefab.AddComponent<T>();
        Label(textname, prefab.transform, 0, 0);
        prefab.SetActive(false);
        return prefab;
    }
}
