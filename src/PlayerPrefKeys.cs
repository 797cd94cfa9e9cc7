/// <summary>
/// String keys for values kept in player preferences. Gathering them as constants gives every
/// reader and writer the same spelling. Some values also appear as literals elsewhere:
/// GameController reads "current_car" and GameSettings reads and writes "frame_rate" directly, so
/// changing a value here does not change those calls. Stored values include settings flags, play
/// counters, distance records and lifetime totals.
/// </summary>
public class PlayerPrefKeys {
    /// <summary> The currently used audio language code
    /// (e.g. en, fr, es, it, de) </summary>
    public const string PPKEY_LANG_CODE = "lang_code";

    /// <summary> flag if music is muted </summary>
    public const string MUSIC_MUTED = "music_muted";

    /// <summary> flag if fx are muted </summary>
    public const string FX_MUTED = "fx_muted";

    /// <summary> flag if steering is tilt </summary>
    public const string TILT_STEERING = "tilt_steering";

    /// <summary> flag fx settings </summary>
    public const string PPKEY_FRAME_RATE = "frame_rate";

    /// <summary>
    /// Index of the selected vehicle; GameController reads it with a default of 0 and uses it to
    /// index its vehicle array.
    /// </summary>
    public const string PPKEY_CURRENT_CAR = "current_car";

    /// <summary> The number of games played until the tutorial shows up, or the player has skipped it </summary>
    public const string PPKEY_TUTORIAL_PLAYED = "tutorial_played";

    /// <summary> The number of games played with showed hints. </summary>
    public const string PPKEY_HINTS_PLAYED = "hints_played";

    /// <summary> bool if the user has chosen to show the rate dialog next time </summary>
    public const string PPKEY_SHOW_RATE_DIALOG = "show_rate_dialog";

    /// <summary> The number of games that have been played with this player.
    /// used for when to show the rateUI. Only show it after 2 games played. (we need on a lower value at the beginning in adsense as
    /// we can not wait for at least 1-2 games played which is equal to 2-3 minutes since our users are not heavy users
    public const string PPKEY_GAMES_PLAYED = "games_played";

    /// <summary> The total number of coins the player has been fetched since he started playing ever. </summary>
    public const string PPKEY_COINS_PICKED_UP_TOTAL = "coins_picked_up_total";

    /// <summary> The record of this player in distance travelled with the car </summary>
    public const string PPKEY_DISTANCE_RECORD = "distance_record";

    /// <summary> The record of this player in distance travelled with the porsche </summary>
    public const string PPKEY_DISTANCE_RECORD_PORSCHE = "distance_record_porsche";

    /// <summary> The record of this player in distance travelled with the truck </summary>
    public const string PPKEY_DISTANCE_RECORD_TRUCK = "distance_record_truck";

    /// <summary> The record of the player driving in the one lane mode.. </summary>
    public const string PPKEY_DISTANCE_ONE_LANE_RECORD = "distance_one_lane_record";

    /// <summary> The best optimal distance between two eco zones. this key will exist in the optimal distance cup </summary>
    public const string PPKEY_OPTIMAL_DISTANCE_2 = "optimal_distance_2";

    /// <summary> The best optimal distance between two eco zones. this key will exist in the optimal distance cup </summary>
    public const string PPKEY_OPTIMAL_DISTANCE_1 = "optimal_distance_1";

    /// <summary>
    /// These three keys hold lifetime totals: coins, perfect shifts and eco zone successes.
    /// </summary>
    public const string PPKEY_TOTAL_COINS = "total_coins";
    public const string PPKEY_TOTAL_PERFECT_SHIFTS = "total_perfect_shifts";
    public const string PPKEY_TOTAL_ECO_ZONE_SUCCESSES = "total_eco_zone_successes";
}
