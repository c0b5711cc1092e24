// Stand-in for the hall app's `sc` facade: the host program that starts the fishing sub-game. The
// start fills in the player's identity; the sub-game's hand-backs are recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public static class sc
{
    public static string version = "1.0.0";

    public static HallGameManager gameManager = new HallGameManager();

    public static HallMusicManager musicManager = new HallMusicManager();

    // The marker file that an unpack of this hall version leaves behind.
    public static string GetForceUnpack()
    {
        return "unpack_" + version;
    }

    public static GameObject LoadPrefab(string name)
    {
        return GameObject.CreatePlaceholderAsset(name);
    }

    public class HallGameManager
    {
        public string fishUid = string.Empty;
        public string token = string.Empty;
        public string stones = "0";
        public string exchangeGolds = "0";

        public readonly List<string> calls = new List<string>();

        public void ReturnHallFromFish()
        {
            Record("ReturnHallFromFish");
        }

        public void ReturnHallFromFishAndPay()
        {
            Record("ReturnHallFromFishAndPay");
        }

        public void ReturnHallFromFishAndOffline()
        {
            Record("ReturnHallFromFishAndOffline");
        }

        public void ExchangeFishFailed()
        {
            Record("ExchangeFishFailed");
        }

        void Record(string call)
        {
            calls.Add(call);
            System.Console.WriteLine("hall: the sub-game handed back to the hall (" + call + ")");
        }
    }

    public class HallMusicManager
    {
        AudioSource source;

        public AudioSource PlaySound(AudioClip clip)
        {
            if (source == null)
            {
                source = new GameObject("HallMusicManager").AddComponent<AudioSource>();
            }
            source.clip = clip;
            source.Play();
            return source;
        }
    }
}
