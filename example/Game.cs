// Stands in for the Unity player: it registers the scenes, loads "Menu" first, runs frames at a
// fixed step and delivers clicks, touches and waits; Show prints what the screen holds.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    /// <summary>Seconds of one frame.</summary>
    public const float Step = 0.02f;
    /// <summary>Every line logged since the game started.</summary>
    public readonly List<string> Log = new List<string>();

    public Game(int seed = 1)
    {
        EngineHost.Reset();
        BannerView.Banners.Clear();
        EngineHost.Output = line =>
        {
            Log.Add(line);
            System.Console.WriteLine(line);
        };
        Random.InitState(seed);
        EngineHost.SetScreen(1920, 1080);
        EngineHost.RegisterScene("Menu", MenuScene.Build);
        EngineHost.RegisterScene("Shop", MenuScene.Build);
        EngineHost.RegisterScene("GamePlay", GamePlayScene.Build);
        EngineHost.LoadScene("Menu");
        EngineHost.Frame(Step);
    }

    /// <summary>Clicks the button of that name when it is on screen, then runs a frame.</summary>
    public bool Click(string name)
    {
        Button button = EngineHost.Scene.Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null)
        {
            System.Console.WriteLine("No button \"" + name + "\" on screen");
            return false;
        }
        button.onClick.Invoke();
        Frame();
        return true;
    }

    /// <summary>Presses at screen pixel x, y on the touch area, then runs a frame.</summary>
    public bool Touch(float x, float y)
    {
        EngineHost.SetMouse(new Vector3(x, y));
        return Pointer(area => area.pointerDown.Invoke());
    }

    public bool Release() => Pointer(area => area.pointerUp.Invoke());

    bool Pointer(System.Action<TouchArea> deliver)
    {
        var area = (TouchArea)Object.FindObjectsOfType(typeof(TouchArea)).FirstOrDefault();
        if (area == null)
        {
            System.Console.WriteLine("No touch area on screen");
            return false;
        }
        deliver(area);
        Frame();
        return true;
    }

    /// <summary>Runs a frame, and the new scene's first one when that frame loaded a scene.</summary>
    static void Frame()
    {
        int loads = EngineHost.SceneLoads;
        EngineHost.Frame(Step);
        if (EngineHost.SceneLoads != loads) EngineHost.Frame(Step);
    }

    /// <summary>Runs frames for that many seconds at a fixed step.</summary>
    public void Wait(float seconds)
    {
        for (int i = (int)System.Math.Round(seconds / Step); i > 0; i--) EngineHost.Frame(Step);
    }

    /// <summary>The scene's name, then each active object that shows something: its words, picture,
    /// button or playing sound; then the banners on show.</summary>
    public string Show()
    {
        var screen = new StringBuilder("Scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject o in EngineHost.Scene.Where(o => o.activeInHierarchy))
        {
            var parts = new List<string>();
            if (o.GetComponent<Text>() is Text text) parts.Add("\"" + text.text.Replace("\n", " ") + "\"");
            if (o.GetComponent<Image>() is Image image) parts.Add("image " + image.sprite?.name
                + (image.color.a < 1 ? " alpha " + image.color.a.ToString("0.##") : "")
                + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.##") : ""));
            if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.sprite != null)
                parts.Add("sprite " + sprite.sprite.name + " at " + (Vector2)o.transform.position
                    + (o.transform.localScale.x < 1 ? " bar " + o.transform.localScale.x.ToString("0.##") : ""));
            if (o.GetComponent<Button>() != null) parts.Add("[button]");
            if (o.GetComponent<AudioSource>() is AudioSource source && source.isPlaying) parts.Add("playing");
            if (parts.Count > 0) screen.Append(o.name + ": " + string.Join(", ", parts) + "\n");
        }
        foreach (BannerView banner in BannerView.Banners.Where(b => b.IsShown))
            screen.Append("Banner ad at the " + banner.Position.ToString().ToLower() + "\n");
        return screen.ToString();
    }
}
