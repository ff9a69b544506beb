/*
 * Drives the fish-tank scene from standard input. It opens the prefs file, builds the scene, runs
 * two seconds of frames and prints the screen. Then, for each valid command, it presses the
 * matching HUD action, runs two more seconds and prints again. A bad command prints the usage and
 * runs no frames. The loop ends on a quit, a scene change or the end of input, and any exit but a
 * quit saves prefs through Application.Quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The console host: does Unity's part for SceneFishTank. It builds the scene, runs the player loop and
// presses the HUD's buttons from commands on standard input, one a line, then prints what the
// screen shows. The first argument is the prefs file (fishtank-prefs.txt by default).
public static class Program
{
    const string Usage = "usage: menu | bg N | shop | coin | heart | auto | back | wait S";

    public static void Main(string[] args)
    {
        // Prefs are read before Build, so the scene starts from the saved values.
        PlayerPrefs.Open(args.Length > 0 ? args[0] : "fishtank-prefs.txt");
        UIHUD hud = FishTankScene.Build();
        PlayerLoop.Run(2);
        Show(hud);
        string line;
        while (!PlayerLoop.quit && SceneManager.GetActiveScene().name == GameData.SceneFishTank && (line = Console.ReadLine()) != null)
        {
            if (!Press(hud, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine(Usage);
                continue;
            }
            PlayerLoop.Run(2);
            Show(hud);
        }
        if (!PlayerLoop.quit)
            Application.Quit();
    }

    static bool Press(UIHUD hud, string[] words)
    {
        float n = 0;
        bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out n) && n >= 0;
        // The switch key is the lone word, or the first word plus " N" when the second is a
        // non-negative number, or else a key no case matches; "bg 2" gives "bg N" with n 2, while
        // "bg -1" or "wait x" falls to default and prints the usage.
        switch (words.Length == 1 ? words[0] : number ? words[0] + " N" : "")
        {
            case "menu": hud.ClickFishMenuButton(); break;
            // "bg 2.5" fails this guard and falls to default.
            case "bg N" when n == (int)n: hud.ChangeFishSceneBackgroud((int)n); break;
            case "shop": hud.ButtonShop(); break;
            case "coin": hud.GetCoin(); break;
            case "heart": hud.GetHeart(); break;
            case "auto": hud.ShowAutomaticClick(); break;
            case "back": Input.Press(KeyCode.Escape); break;
            case "wait N": PlayerLoop.Run(n); break;
            default: return false;
        }
        return true;
    }

    static void Show(UIHUD hud)
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(Path(text.transform) + ": " + text.text);
        if (hud)
        {
            Console.WriteLine("level bar: " + hud.levelbar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            // Prints 0 when no background is active.
            Console.WriteLine("background: " + (Array.FindIndex(EnvironmenManager.instance.backgrounds, b => b.activeSelf) + 1));
            Console.WriteLine("menu buttons: " + string.Join(", ", hud.fishbutton.Select((b, i) => (i + 1)
                + (b.GetComponent<Image>().sprite == hud.fishbuttonselect ? " selected" : "")
                + (b.Find("Bought").gameObject.activeSelf ? " Bought" : ""))));
            Console.WriteLine("shown: " + string.Join(", ", new[] { hud.getcoin, hud.getheart, hud.automaticclickobj, hud.panelupgrade }.Where(o => o.activeSelf).Select(o => o.name)));
        }
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine();
    }

    static string Path(Transform t) => t.parent ? Path(t.parent) + "/" + t.gameObject.name : t.gameObject.name;
}
