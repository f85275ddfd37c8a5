// Helpers of the tests: a fresh save and player for each test, finding what is on screen, and a
// player that keeps shooting at the nearest enemy. The engine stand-in is static, so tests run one
// at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");

    /// <summary>Starts the player on a save holding these key and value pairs (ints or floats).</summary>
    protected static Game Start(params object[] prefs)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        File.Delete(prefsFile);
        EngineHost.Reset();
        for (int i = 0; i < prefs.Length; i += 2)
            if (prefs[i + 1] is float f) PlayerPrefs.SetFloat((string)prefs[i], f);
            else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        return new Game();
    }

    /// <summary>Starts the level saved in prefs from the menu's Play button.</summary>
    protected static Game Level(params object[] prefs)
    {
        Game game = Start(prefs);
        Assert.True(game.Click("Play"));
        return game;
    }

    /// <summary>No script threw and nothing logged an error.</summary>
    public void Dispose() => Assert.Equal(0, EngineHost.Errors);

    protected static GameObject Obj(string name) => EngineHost.Scene.FirstOrDefault(o => o.name == name);
    protected static bool Shown(string name) => EngineHost.Scene.Any(o => o.name == name && o.activeInHierarchy);
    protected static string Text(string name) => Obj(name).GetComponent<Text>().text;
    protected static string Picture(string name) => Obj(name).GetComponent<Image>().sprite.name;
    protected static bool Playing(string name) => Obj(name).GetComponent<AudioSource>().isPlaying;
    protected static int Count(string name) => EngineHost.Scene.Count(o => o.name == name);
    protected static int Saved(string key) => PlayerPrefs.GetInt(key, 0);

    protected static Vector3 Screen(Vector3 world) =>
        new Vector3((world.x / (5f * 16 / 9) + 1) * 960, (world.y / 5 + 1) * 540);

    /// <summary>Holds a touch on the nearest visible enemy for that many seconds, then lifts it.</summary>
    protected static void Fight(Game game, float seconds)
    {
        for (int frame = 0; frame < seconds / 0.1f; frame++)
        {
            Collider2D target = UnityEngine.Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
                .Where(c => c.tag == "Enemy" && c.transform.position.x < 8.6f).OrderBy(c => c.transform.position.x).FirstOrDefault();
            if (target == null) game.Release();
            else
            {
                Vector3 aim = Screen(target.transform.position - new Vector3(0.6f, 0.2f));
                game.Touch(aim.x, aim.y);
            }
            game.Wait(0.08f);
        }
        game.Release();
    }
}
