/*
 * Maps lower-case sound keys to Resources paths of audio clips and loads each key's clip at most
 * once. All state is static and shared. Get runs Init on its first call, which fills the
 * key-to-path table from category folder prefixes. After that, every Get checks the clip cache
 * and, on a miss, resolves the path through GetPath, loads it with Resources.Load and caches the
 * result. Nothing here clears the tables, so they last for the whole process.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Audio clip manager.
/// Creates a valid path for a given key. Stores the path information and loaded clips for later use.
/// </summary>
public class AudioClipManager : MonoBehaviour
{
    /// <summary>
    /// Holds each key, stored lower-cased, and its path relative to a Resources folder; for
    /// example, "ui_ok" maps to "UI/" followed by its file name.
    /// </summary>
    protected static Dictionary<string, string> paths = new Dictionary<string, string>();
    protected static bool initialized = false;
    /// <summary>
    /// Holds clips under the key exactly as passed to Get. A failed load is stored as null, so
    /// later Gets for that key return null without loading again.
    /// </summary>
    protected static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Init clip paths for each clip based on categories.
    /// </summary>
    private static void Init()
    {
        initialized = true;
        // Each category sets this prefix before its Add calls, so a clip's path is the folder
        // prefix plus the file name.
        string _categoryRootPath = string.Empty;

		_categoryRootPath = "Challenges/";
		Add("eco_zone_begin", _categoryRootPath + "150929_ED_sfx_challenge_beginnt");
		Add("eco_zone_success", _categoryRootPath + "150929_ED_sfx_challenge_erfolgreich");
		Add("eco_zone_failure", _categoryRootPath + "150923_ED_sfx_challenge_verfehlt");

		_categoryRootPath = "Combi/";
		Add("shift_up", _categoryRootPath + "150929_ED_sfx_hochschalten");
		Add("shift_down", _categoryRootPath + "150929_ED_sfx_runterschalten");

		_categoryRootPath = "Feedback/";
		Add("switch_lane_left", _categoryRootPath + "150929_ED_sfx_strassenseite_wechsel_links");
		Add("switch_lane_right", _categoryRootPath + "150929_ED_sfx_strassenseite_wechsel_rechts");
		Add("shift_perfect", _categoryRootPath + "150929_ED_sfx_perfekt_hoch_geschaltet");
		Add("pickup_coin", _categoryRootPath + "150929_ED_sfx_muenze1");
		Add("spend_coin", _categoryRootPath + "150929_ED_sfx_tanken_muenze");
		Add("refuel", _categoryRootPath + "150929_ED_sfx_tanken_loop");
		Add("engine_dies", _categoryRootPath + "150923_ED_sfx_motor_stirbt");
		Add("engine_dies_short", _categoryRootPath + "150923_ED_sfx_motor_stirbt_short");
		Add("power_up", _categoryRootPath + "sfxPowerUp");
		Add("speed_boost", _categoryRootPath + "sfxSpeedBoost");
		Add("coin_multiplier", _categoryRootPath + "sfxCoinMultiplier");
		Add("refill_fuel", _categoryRootPath + "sfxFillFuel");
		Add("jump", _categoryRootPath + "sfxJump");
		Add("record", _categoryRootPath + "150923_ED_sfx_neuer_punkterekord");
		Add("applause", _categoryRootPath + "sfxNewRecord");
		Add("crash", _categoryRootPath + "150923_ED_sfx_crash");

		_categoryRootPath = "UI/";
		Add("ui_ok", _categoryRootPath + "150923_ED_sfx_bestaetigen");
		Add("ui_cancel", _categoryRootPath + "150923_ED_sfx_abbruch");
		Add("ui_start", _categoryRootPath + "150923_ED_sfx_start");
		Add("ui_popup", _categoryRootPath + "150923_ED_sfx_aufploppen");
	}

    /// <summary>
    /// Add the paths to the dictionary.
    /// </summary>
    /// <param name="pkey">Clip key.</param>
    /// <param name="ppath">Clip path.</param>
    protected static void Add(string pkey, string ppath)
    {
        // Only the stored key is lower-cased. Get and GetPath look the key up as passed, so
        // callers must use lower-case keys.
        string _clipKey = pkey.ToLower();
        string _clipPath = ppath;

        if (!paths.ContainsKey(pkey))
        {
			paths.Add(_clipKey, _clipPath);
		}
        else
        {
			// The first path is kept and the new one is dropped.
			Debug.LogError("Path with key [" + _clipKey + "] already defined");
		}
    }

    /// <summary>
    /// Gets the audio clip.
    /// </summary>
    /// <returns>The audio clip.</returns>
    /// <param name="pkey">P key.</param>
    public static AudioClip Get(string pkey)
    {
        if (!initialized)
            Init();

        AudioClip _clip = null;

        if (clips.ContainsKey(pkey))
        {
            clips.TryGetValue(pkey, out _clip);
        }
        else
        {
            // Resources.Load gives null when no asset is at the path, and the as cast gives null
            // for a non-clip asset; either null is cached below.
            _clip = Resources.Load(GetPath(pkey), typeof(AudioClip)) as AudioClip;
            clips.Add(pkey, _clip);
        }

        return _clip;
    }

    /// <summary>
    /// Path to resource from given key.
    /// </summary>
    /// <param name="pkey">Clip key.</param>
    protected static string GetPath(string pkey)
    {
        // For an unknown key this stays empty after the error is logged, and Get still hands it to
        // Resources.Load.
        string _clipPath = string.Empty;

        if (paths.ContainsKey(pkey))
        {
			paths.TryGetValue(pkey, out _clipPath);
		}
        else
        {
			Debug.LogError("Cannot find path with key [" + pkey + "]");
		}

        return _clipPath;
    }
}
