/*
 * Holds all UI text in one static table, keyed first by a lowercase text key and then by language,
 * and returns it in the player's chosen language. The first TextManager to run Awake fills the
 * table through InitTextContent, which calls the five-argument Add, which calls the per-language
 * Add once for each of the four languages; later instances skip that step. Each instance then
 * restores its language from CryptoPlayerPrefs, or takes it from the device language and stores
 * it. Get looks up a key for a given language, and its one-argument form reads the language from
 * the TextManager that Instance finds. SwitchLangTo changes the language, notifies subscribers
 * through EventLangChange and saves it, while the Lang setter only saves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A MonoBehaviour, so it must sit on a GameObject in the scene for Awake to run and for the
/// one-argument Get to find a language.
/// </summary>
public class TextManager : MonoBehaviour
{
    /// <summary>
    /// Handlers take no arguments; a subscriber learns the new language by reading Lang or by
    /// calling Get again.
    /// </summary>
    public delegate void EhdlLangChange();

    /// <summary>
    /// Raised only by SwitchLangTo, after the new language has been stored in lang, so handlers
    /// that call Get already receive the new text. Because the event is static, each subscriber
    /// stays referenced until it unsubscribes, even after its scene is unloaded.
    /// </summary>
    public static event EhdlLangChange EventLangChange;

    /// <summary>
    /// Cache for the Instance property. It is only ever set by the lookup in the Instance getter,
    /// never in Awake.
    /// </summary>
    private static TextManager instance;

    /// <summary>
    /// Shared by every instance, because it is static. It is filled by the first TextManager to
    /// wake up; a later one, after a scene load, finds it filled and keeps it.
    /// </summary>
    private static Dictionary<string, Dictionary<LangCode, string>> dictText = new Dictionary<string, Dictionary<LangCode, string>>();

    /// <summary>
    /// The language of this instance. The one-argument Get only reads the value held by the
    /// instance that Instance returns, so a second TextManager with a different value has no effect
    /// on those lookups.
    /// </summary>
    private LangCode lang;

    /// <summary>
    /// Key constants, all already lowercase, matching the form in which Add stores keys. Callers
    /// pass them to Get so the spelling is shared with InitTextContent.
    /// </summary>
    public const string GAME_OVER_HEADER             = "game_over_header";
    public const string GAME_OVER_STATE_NO_FUEL      = "game_over_state_no_fuel";
    public const string GAME_OVER_STATE_CRASH        = "game_over_state_crash";
    public const string GAME_OVER_STATE_ENGINE_DAMAGE = "game_over_state_engine_damage";

    public const string RATE_DIALOG_HEADER           = "rate_dialog_header";
    public const string RATE_DIALOG_MESSAGE          = "rate_dialog_message";
    public const string RATE_DIALOG_YES              = "rate_dialog_yes";
    public const string RATE_DIALOG_LATER            = "rate_dialog_later";
    public const string RATE_DIALOG_NO               = "rate_dialog_no";

    public const string SHARE_TEXT                   = "share_text";

    public const string EXIT_TITLE                   = "exit_title";
    public const string EXIT_MESSAGE                 = "exit_message";
    public const string EXIT_CONFIRM                 = "exit_confirm";
    public const string EXIT_CANCEL                  = "exit_cancel";

    public const string START_GAME                   = "button_start_game";

    /// <summary>
    /// Returns the first TextManager found in the loaded scenes and caches it. When none exists the
    /// result is null, and the one-argument Get then has no instance to read a language from.
    /// </summary>
    public static TextManager Instance
    {
        get
        {
            // Unity overloads == for destroyed objects, so a cached instance whose GameObject was
            // destroyed counts as null here and a fresh search is made.
            if (instance == null)
            {
                instance = FindObjectOfType<TextManager>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Changes the language without raising EventLangChange, so open screens keep their current
    /// text until they ask for it again; use SwitchLangTo when the screen should refresh.
    /// </summary>
    public LangCode Lang
    {
        get
        {
            return this.lang;
        }

        set
        {
            this.lang = value;
            // Each assignment is written to storage at once, so the choice survives a restart.
            this.Save();
        }
    }


    /// <summary>
    /// Order matters here: lang is set before the event fires so handlers read the new language,
    /// and saving comes last.
    /// </summary>
    public void SwitchLangTo( LangCode plangCode )
    {
        this.lang = plangCode;
        // Checking for null avoids an exception when nothing has subscribed.
        if (EventLangChange != null)
            EventLangChange();
        this.Save();
    }

    /// <summary>
    /// Registers one text for one language. The key is lowercased before it is stored, so
    /// "Button_Menu" and "button_menu" share one entry. Adding the same language twice for the same
    /// key makes Dictionary.Add throw an ArgumentException.
    /// </summary>
    private static void Add( LangCode plang, string pkey, string ptext )
    {
        pkey = pkey.ToLower ();

        Dictionary<LangCode, string> dict = new Dictionary<LangCode, string>();

        // On success, dict is replaced by the inner dictionary already stored for the key, so the
        // new language is added to that existing table.
        if( dictText.TryGetValue( pkey, out dict ) )
        {
            dict.Add( plang, ptext );

            // Removing the key and adding it again stores the same inner dictionary object back
            // under the same key.
            dictText.Remove( pkey );
            dictText.Add( pkey, dict );
        }
        else
        {
            // First language for this key: a new inner table is created holding just that one
            // entry.
            dictText.Add( pkey, new Dictionary<LangCode, string>() { {plang,ptext} } );
        }
    }

    /// <summary>
    /// Registers a key in all four languages. Any translation left null or empty falls back to the
    /// English text, so every key always has an entry for EN, DE, FR and IT.
    /// </summary>
    private static void Add( string pkey, string ptextEN, string ptextDE = "", string ptextFR = "", string ptextIT = "" )
    {
        pkey = pkey.ToLower ();

        // Example: RATE_DIALOG_HEADER passes string.Empty for DE, FR and IT, so all three receive
        // the English header text. If the English text is empty too, every language ends up with
        // an empty string.
        if( string.IsNullOrEmpty( ptextDE ) )
            ptextDE = ptextEN;

        if( string.IsNullOrEmpty( ptextFR ) )
            ptextFR = ptextEN;

        if( string.IsNullOrEmpty( ptextIT ) )
            ptextIT = ptextEN;

        // Each of the four calls lowercases the key again; the result is the same because the key
        // has already been lowercased.
        Add( LangCode.EN, pkey, ptextEN );
        Add( LangCode.DE, pkey, ptextDE );
        Add( LangCode.FR, pkey, ptextFR );
        Add( LangCode.IT, pkey, ptextIT );
    }

    /// <summary>
    /// Looks up the text for a key and language. A null or empty key returns "nokey". When the key
    /// is not registered at all, the key itself (lowercased) is returned, so the missing entry
    /// shows up on screen as its key name.
    /// </summary>
    public static string Get( string pkey, LangCode plang )
    {
        // This check runs before ToLower, so a null key never reaches it.
        if( string.IsNullOrEmpty( pkey ) )
            return "nokey";

        // Lookups ignore case, just as registration does: Get("EXIT_TITLE") finds the entry stored
        // as "exit_title".
        pkey = pkey.ToLower ();

        // Holds the fallback value that is returned when the key is not in the table.
        string rText = pkey;
        Dictionary<LangCode, string> dict = new Dictionary<LangCode, string>();

        if( dictText.TryGetValue( pkey, out dict ) )
        {
            // On success, rText holds the translated text.
            if( dict.TryGetValue( plang, out rText ) )
            {
            }
            else if( Debug.isDebugBuild )
            {
                // Logged only in development builds, and in the editor, which counts as a debug
                // build; release builds return without any message.
                Debug.LogError( "Cant find text with key [" + pkey + "] for lang [" + plang + "]" );
            }
        }
        else if( Debug.isDebugBuild )
        {
            // As above, this message appears only in development builds.
            Debug.LogError( "Cant find text dict with key [" + pkey + "]" );
        }

        return rText;
    }

    /// <summary>
    /// Uses the language of the scene's TextManager, so it needs one to be present; the static
    /// table itself can be read through the two-argument form without one.
    /// </summary>
    public static string Get( string pkey )
    {
        return Get( pkey, TextManager.Instance.lang );
    }

    /// <summary>
    /// The table is static and survives scene loads, so it is filled only while it is empty.
    /// Calling InitTextContent a second time would throw on the first repeated key.
    /// </summary>
    private void Awake()
    {
        if (dictText.Count == 0)
            this.InitTextContent();
        // Runs on every instance, so each one copies the stored language into its own lang field.
        this.Load();
    }

    /// <summary>
    /// The stored value wins over the device language. The system language is consulted only on the
    /// very first run, and that result is saved straight away so the choice stays fixed afterwards.
    /// </summary>
    private void Load()
    {
        if( CryptoPlayerPrefs.HasKey("lang_code" ) )
        {
            // The stored integer is cast straight back to LangCode, using the same numbering that
            // Save wrote; the default of 0 is only used when no value can be read.
            this.lang = (LangCode)CryptoPlayerPrefs.GetInt( "lang_code", 0 );
        }
        else
        {
            this.lang = this.ParseSystemLanguage();
            // Stores the detected language so that the next launch takes the branch above.
            this.Save();
        }
    }

    private void Save()
    {
        // The enum is stored as its integer value under "lang_code", the same key that Load checks
        // and reads.
        CryptoPlayerPrefs.SetInt( "lang_code", (int)lang );
    }

    /// <summary>
    /// Maps the device language onto the four supported languages. Any other language, for example
    /// Spanish, falls through to English.
    /// </summary>
    private LangCode ParseSystemLanguage()
    {
        // Application.systemLanguage reports the operating system's language, not a setting inside
        // the game.
        switch( Application.systemLanguage )
        {
            case SystemLanguage.English:
            {
                return LangCode.EN;
            }

            case SystemLanguage.German:
            {
                return LangCode.DE;
            }

            case SystemLanguage.French:
            {
                return LangCode.FR;
            }

            case SystemLanguage.Italian:
            {
                return LangCode.IT;
            }

            default:
                {
                    return LangCode.EN;
                }
        }
    }

    /// <summary>
    /// Called from Awake while no text is registered. Every key here must be unique, because Add
    /// throws on a repeated key and language.
    /// </summary>
    private void InitTextContent()
    {
        // Every argument here is empty, so the fallback in Add stores an empty string for all four
        // languages; Get then returns "" rather than the key.
        Add( "hint_eco_zone_begin",   string.Empty, string.Empty, string.Empty, string.Empty );

        // Each call lists the texts in a fixed order: English, German, French, Italian.
        Add( "hint_eco_zone_success", "Nice", "Super", "Super", "Super" );
        Add( "hint_eco_zone_failure", "Let it roll", "Rollen lassen", "Laisser rouler", "Lascia correre" );

        Add( "hint_shift",            "Shift", "Schalten", "Changer de vitesse", "Cambia" );        
        Add( "hint_shift_perfect",    "Perfect", "Perfekt", "Parfait", "Perfetto" );
        Add( "hint_shift_failed",     "Release throttle", "Gas ganz weg", "Plus de gaz du tout", "Togli del tutto il gas" );

        // Constant keys and literal keys go into the same table; both are lowercased before they
        // are stored.
        Add( GAME_OVER_HEADER,             "Game Over", "Game Over", "Game Over", "Il gioco è finito" );
        Add( GAME_OVER_STATE_NO_FUEL,      "Out of fuel", "Kein Most mehr", "Plus de jus", "Niente più carburante" );
        Add( GAME_OVER_STATE_CRASH,        "Crash", "Unfall", "Accident", "Incidente" );
        Add( GAME_OVER_STATE_ENGINE_DAMAGE, "Engine stalled", "Motor abgewürgt", "Le moteur a calé", "Arresto del motore"  );

        // Only English is given, so German, French and Italian show the same header.
        Add( RATE_DIALOG_HEADER,           "EcoDriver", string.Empty, string.Empty, string.Empty );
        Add( RATE_DIALOG_MESSAGE,          "If you enjoy playing EcoDriver, would you mind rating it? It won't take more than a minute. Thanks for your support!", "Wenn Dir EcoDriver gefällt, würdest du die App raten? Es dauert nur eine Minute. Besten Dank!", "Si tu apprécies EcoDriver, prendrais-tu un moment pour évaluer ce jeu? Ça ne durera qu'une minute. Merci de ton soutien!", "Se EcoDriver ti piace, ti andrebbe di prenderti un momento per valutarlo? Non durerà più di un minuto. Grazie per il tuo supporto!" );
        Add( RATE_DIALOG_YES,              "Rate", "Bewerten", "Evaluer", "Valutare" );
        Add( RATE_DIALOG_LATER,            "Later", "Später", "Plus tard", "Più tardi" );
        Add( RATE_DIALOG_NO,               "Never", "Nie", "Jamais", "Mai" );

        // Stored exactly as written, including the hashtag and the address, in every language.
        Add( SHARE_TEXT,                   "How far will you get before you run out of gas? #EcoDriver www.game-site.example", "Wie weit kommst du, bevor dir der Most ausgeht? #EcoDriver www.game-site.example", "Jusqu’où iras-tu avant de manquer de jus? #EcoDriver www.game-site.example", "Quanta strada riesci a fare, prima che ti finisca il carburante? #EcoDriver www.game-site.example" );

        Add( EXIT_TITLE,                   "Exit game", "Spiel verlassen", "Quitter le jeu", "Abbandonare il gioco" );
        Add( EXIT_MESSAGE,                 "Do you really want to exit the game?", "Spiel wirklich verlassen?", "Quitter le jeu vraiment?", "Vuoi davvero abbandonare il gioco?" );
        Add( EXIT_CONFIRM,                 "Yes", "Ja", "Oui", "Sì" );
        Add( EXIT_CANCEL,                  "Cancel", "Abbrechen", "Annuler", "Interrompere" );

        Add( START_GAME,                   "Start game", "Spiel starten", "Commencer le jeu", "Iniziare il gioco" );

        Add( "button_restart", "Restart", "Neustart", "Recommencer", "Nuova partenza" );
        Add( "button_quit", "Quit", "Beenden", "Terminer", "Terminare" );
        Add( "button_resume", "Resume", "Weiter", "Reprendre", "Avanti" );
        Add( "button_continue", "Continue", "Weiter", "Continuer", "Avanti" );
        Add( "button_menu", "Menu", "Menü", "Menu", "Menu" );
        Add( "button_select_car", "Select car", "Auto wählen", "Sélectionnez auto", "Seleziona auto" );
        // Some entries repeat the same text in all four languages; each one still needs its own
        // key, because Add fills every language in each call.
        Add( "button_power_up", "Power-Ups", "Power-Ups", "Power-Ups", "Power-Ups" );
        Add( "button_next_car", "Next", "Nächstes", "Prochaine", "Prossima" );

        Add( "your_distance", "Distance", "Distanz", "Distance", "Distanza" );
        Add( "your_reward", "Your reward", "Deine Belohnung", "Ta récompense", "Il tuo premio" );
        Add( "your_record", "Your record", "Dein Rekord", "Ton record", "Il tuo record" );

        Add( "new_record", "New record", "Neuer Rekord", "Nouveau record", "Nuovo record" );
        Add( "reward_distance", "Distance reward", "Belohnung Distanz", "Distance récompensée", "Distanza ricompensata" );
        Add( "unused_coins", "Unused coins", "Münzensaldo", "Pièces inutilisées", "Monetine inutilizzate" );
        Add( "subtotal", "Total this round", "Total dieser Runde", "Total de la partie", "Totale di questa corsa" );
        Add( "eco_score", "eco score", "eco score", "eco score", "eco score" );
        Add( "eco_bonus", "Eco Bonus", "Eco-Bonus", "Bonus Eco", "Eco bonus" );
        Add( "total", "Your credit", "Dein Kredit", "Ton crédit", "Il tuo credito" );

        Add( "menu_settings_language", "Language", "Sprache", "Langue", "Lingua" );
        Add( "menu_settings_music", "Music", "Musik", "Musique", "Musica" );
        Add( "menu_settings_audio_fx", "Effects", "Effekte", "Effets", "Effetti" );
        Add( "menu_settings_save_battery", "Save battery", "Batterie sparen", "Economiser batterie" ,"Risparmiare la batteria");
        Add( "menu_settings_tilt", "Tilt-steering", "Steuerung durch Kippen", "Conduite par basculement", "Guida tramite inclinazione" );

        Add( "toggle_switch_on", "On", "An", "On", "Acceso" );
        Add( "toggle_switch_off", "Off", "Aus", "Off", "Spento" );

        // Both this key and imprint_text must exist, because Get falls back to the key name when a
        // key is missing.
        Add( "imprint_header", "Imprint", "Impressum", "Impressum", "Impressum" );        

        // The long texts keep their \n line breaks and bracketed tags inside the string itself;
        // Get returns them unchanged, and how they are displayed is up to the code that shows
        // them.
        Add( "imprint_text", "The EcoDriver game is a campaign developed by the Green Motion Network (GMN). GMN’s objective is to teach car and truck drivers in Switzerland the economical and ecological EcoDrive method.\n\nMore information about EcoDrive:\n[url=http://www.campaign.example][e4422d]campaign.example[-][/url]\n\nSupport EcoDriver and follow us on:\n[url=http://facebook.com/ExampleGame][e4422d]Facebook[-][/url] and [url=http://twitter.com/ExampleGame][e4422d]Twitter[-][/url]\n\nFor questions or comments about the game:\n[url=mailto:contact@studio.example][e4422d]contact@studio.example[-][/url]\n\nGame design and development: [url=http://www.studio.example][e4422d]studio.example[-][/url]\nConsulting and project management: [url=http://www.consulting.example][e4422d]consulting.example[-][/url]", "Das EcoDriver-Spiel ist eine Aktion der Green Motion Network (GMN). Das Ziel der GMN ist es, Personen- und Lastwagenlenkern in der Schweiz die ökonomische und ökologische Fahrweise EcoDrive zu vermitteln.\n\nMehr Informationen zu EcoDrive:\n[url=http://www.campaign.example][e4422d]campaign.example[-][/url]\n\nUnterstütze EcoDriver und folge uns auf:\n[url=http://facebook.com/ExampleGame][e4422d]Facebook[-][/url] und [url=http://twitter.com/ExampleGame][e4422d]Twitter[-][/url]\n\nBei Fragen und Anregungen zum Spiel:\n[url=mailto:contact@studio.example][e4422d]contact@studio.example[-][/url]\n\nGame Design & Entwicklung: [url=http://www.studio.example][e4422d]studio.example[-][/url]\nBeratung und Projektleitung: [url=http://www.consulting.example][e4422d]consulting.example[-][/url]", "Le jeu EcoDriver est une action de la Green Motion Network (GMN). Le but du jeu de la GMN est d’enseigner la méthode de conduite économique et écologique EcoDrive aux automobilistes et chauffeurs poids lourds en Suisse.\n\nPlus d’informations sur EcoDrive:\n[url=http://www.campaign.example][e4422d]campaign.example[-][/url]\n\nSoutenez EcoDriver et suivez-nous sur:\n[url=http://facebook.com/ExampleGame][e4422d]Facebook[-][/url] et [url=http://twitter.com/ExampleGame][e4422d]Twitter[-][/url]\n\nPour toute question et suggestion sur le jeu:\n[url=mailto:contact@studio.example][e4422d]contact@studio.example[-][/url]\n\nDesign et développement du jeu: [url=http://www.studio.example][e4422d]studio.example[-][/url]\nConseil et direction du projet: [url=http://www.consulting.example][e4422d]consulting.example[-][/url]", "Il gioco EcoDriver è una campagna della Green Motion Network (GMN). L’obiettivo della GMN è di far conoscere ai conducenti di autovetture e di camion in Svizzera la modalità di guida economica ed ecologica EcoDrive.\n\nPiù informazioni su EcoDrive:\n[url=http://www.campaign.example][e4422d]campaign.example[-][/url]\n\nSostieni EcoDriver e seguici su:\n[url=http://facebook.com/ExampleGame][e4422d]Facebook[-][/url] e [url=http://twitter.com/ExampleGame][e4422d]Twitter[-][/url]\n\nIn caso di domande e suggerimenti sul gioco:\n[url=mailto:contact@studio.example][e4422d]contact@studio.example[-][/url]\n\nDesign del gioco e sviluppo: [url=http://www.studio.example][e4422d]studio.example[-][/url]\nConsulenza e direzione del progetto: [url=http://www.consulting.example][e4422d]consulting.example[-][/url]" );

        // The [b] tags and the \n line breaks are part of the stored text, so every translation
        // carries the same layout.
        Add( "hint_1", "[b]HINT 1[/b]\nAccelerate and change gears early, at low RPMs", "[b]TIPP 1[/b]\nGas geben und früh schalten", "[b]CONSEIL 1[/b]\nAccélérer et passer rapidement le rapport supérieur", "[b]CONSIGLIO 1[/b]\nDare gas e cambiare rapidamente marcia" );
        Add( "hint_2", "[b]HINT 2[/b]\nStay in the green zone", "[b]TIPP 2[/b]\nIm grünen Bereich bleiben", "[b]CONSEIL 2[/b]\nRester dans la zone verte", "[b]CONSIGLIO 2[/b]\nRestare nell'area verde" );
        Add( "hint_3", "[b]HINT 3[/b]\nCollect coins to refuel", "[b]TIPP 3[/b]\nMünzen sammeln um Tanken zu können", "[b]CONSEIL 3[/b]\nRécolter des pièces pour pouvoir faire le plein", "[b]CONSIGLIO 3[/b]\nRaccogliere le monete per poter fare rifornimento di carburante" );
        Add( "hint_4", "[b]HINT 4[/b]\nSwipe left or right to change lanes", "[b]TIPP 4[/b]\nSpur wechseln: Swipe nach Links oder Rechts", "[b]CONSEIL 4[/b]\nPour changer de piste: balayer vers la gauche ou la droite", "[b]CONSIGLIO 4[/b]\nCambiare corsia: striscia con un dito verso sinistra o verso destra" );
        Add( "hint_5", "[b]HINT 5[/b]\nLet the car roll when refuleling and to save gas", "[b]TIPP 5[/b]\nBeim Tanken und zum Most sparen: Rollen lassen", "[b]CONSEIL 5[/b]\nAu moment du plein et pour économiser du jus: laisser rouler", "[b]CONSIGLIO 5[/b]\nIn fase di rifornimento di carburante e per risparmiare carburante: far rollare" );
        Add( "hint_6", "[b]HINT 6[/b]\nMost importantly: drive as far as you possibly can!", "[b]TIPP 6[/b]\nDas Wichtigste: Fahr so weit wie möglich!", "[b]CONSEIL 6[/b]\nLe principe: roule autant et aussi loin que possible!", "[b]CONSIGLIO 6[/b]\nLa cosa più importante: guida il più lontano possibile!" );

        // Key names are internal identifiers only; just the text values are shown to the player.
        Add( "hint_porsche", "[b]UNLOCKED[/b]\nSports car", "[b]FREIGESCHALTET[/b]\nSportwagen", "[b]DÉBLOQUÉ[/b]\nVoiture de sport", "[b]ATTIVATO[/b]\nAuto sportiva" );
        Add( "hint_truck", "[b]UNLOCKED[/b]\nLorry", "[b]FREIGESCHALTET[/b]\nLastwagen", "[b]DÉBLOQUÉ[/b]\nCamion", "[b]ATTIVATO[/b]\nCamion" );

        Add( "tutorial_title_1", "Accelerate and change gears", "Beschleunigen und Schalten", "Accélérer et changer de vitesse", "Accelerare a cambiare marcia" );
        Add( "tutorial_title_2", "Collect coins", "Münzen sammeln", "Collecter des pièces", "Collezionare monetine" );
        Add( "tutorial_title_3", "Swerve", "Ausweichen ", "Faire une embardée", "Scansare gli ostacoli" );
        Add( "tutorial_title_4", "Think ahead", "Vorausschauend fahren", "Conduire en anticipant", "Guidare in modo previdente" );
        Add( "tutorial_title_5", "Refuel", "Tanken", "Prendre de l’essence", "Fare rifornimento" );
        Add( "tutorial_title_6", "Power-ups", "Power-ups", "Power-ups", "Power-ups" );
        Add( "tutorial_title_7", "Power-ups", "Power-ups", "Power-ups", "Power-ups" );
        Add( "tutorial_title_8", "Shop", "Shop", "Shop", "Shop" );
        Add( "tutorial_title_9", "Get ahead", "Weiterkommen", "Avancer", "Andare avanti" );

        // A language may hold a longer or different text than the English one. Add only checks
        // whether a text is empty, not whether the translations match.
        Add( "tutorial_text_1", "Accelerate quickly («pedal» upwards).\nRelease the accelerator in the green zone and shift into a higher gear with the arrow.", "Gib zügig Gas («Pedal» nach oben).\nSchalte im grünen Bereich ohne Gas hoch und fahre so weiter. Bist du nicht im grünen Bereich, brauchst du mehr Sprit und kommst weniger weit.", "Accélère rapidement («pédale» vers le haut).\nLâche l’accélérateur dans la zone verte et passe à la vitesse supérieure à l’aide de la flèche.", "Premere veloce sull’acceleratore («pedale» verso l’alto).\nUna volta raggiunta la zona verde, rilasciare l’acceleratore e cambiare con la freccia verso l’alto." );
        Add( "tutorial_text_2", "Drive over coins to collect them. You need coins to buy fuel.", "Sammle Münzen, indem du drüberfährst. Du kannst dann unterwegs tanken.", "Collecte des pièces en roulant dessus. Elles te permettront de faire le plein de carburant en route.", "Colleziona monetine correndoci sopra. Potrai fare benzina lungo il percorso." );
        Add( "tutorial_text_3", "To overtake, slide the car onto the other side of the road with your finger.", "Schiebe zum Überholen das Fahrzeug mit dem Finger auf die andere Strassenseite.", "Pour doubler, glisse le véhicule avec ton doigt de l’autre côté de la route.", "Per sorpassare sposta con il dito il veicolo sull’altro lato della carreggiata." );
        Add( "tutorial_text_4", "Release the accelerator at red eco-zones, traffic lights, stops and obstacles and let the car roll.", "Geh vor den roten Eco-Zonen, Ampeln, Stopps und Hindernissen vom Gas und lass das Auto rollen.", "A l’approche des zones Eco rouges, des feux, des stops et des obstacles, lève le pied et laisse la voiture rouler.", "Decelera davanti alle eco-zone rosse, ai semafori, ai segnali di stop e ostacoli e fai andare l’auto." );
        Add( "tutorial_text_5", "Release the accelerator at the red markers. Now you'll get fuel for your coins.", "Geh bei den roten Markierungen vom Gas. Für deine Münzen kriegst du nun Benzin.", "Aux marquages rouges, lève le pied de l’accélérateur. Tu obtiens alors de l’essence en échange de tes pièces.", "Decelera davanti alle zone contrassegnate in rosso Puoi fare benzina con le monetine raccolte." );
        Add( "tutorial_text_6", "Drive through the eco-boxes to collect power-ups, which you can use by clicking the power-up icon.", "Fahre durch die EcoKisten, um Power-ups aufzusammeln, welche du mit einer Berührung auf das Power-up-Icon einsetzen kannst.", "Passe entre les EcoBoîtes pour obtenir des bonus que tu peux utiliser en appuyant sur l’icône Bonus.", "Destreggiati tra le EcoCasse collezionando bonus Power-up che puoi utilizzare premendo l’icona Power-up." );
        Add( "tutorial_text_7", "Power-ups increase speed, value of coins, jump power and amount of fuel.", "Die Power-ups erhöhen die Geschwindigkeit, Wert der Münzen, Sprungkraft und Menge an Benzin.", "Les bonus permettent d’augmenter la vitesse, la valeur des pièces, la puissance de saut et la quantité de carburant. ", "I bonus aumentano la velocità, il valore delle monetine, la potenza del salto e la quantità di benzina." );
        Add( "tutorial_text_8", "Power-ups can be improved in the main menu of the shop. Use the coins you have collected to activate the next level of the respective power-up. The higher the level, the stronger the effect.", "Die Power-ups lassen sich im Shop, via Hauptmenü, verbessern. Setze deine gesammelten Münzen ein und schalt das nächste Level des jeweiligen Power-ups auf.  Je höher das Level, desto krafvoller die Wirkung.", "Les bonus peuvent être améliorés dans la boutique, dans le menu principal. Utilise les pièces que tu as collectées pour activer le niveau suivant d’un bonus. Plus le niveau est élevé, plus l’effet du bonus est important.", "È possibile migliorare i bonus nello shop all’interno del menu principale. Utilizza le monetine che hai raccolto e accedi al livello successivo del rispettivo bonus.  Più elevato è il livello e maggiore sarà l’effetto." );
        Add( "tutorial_text_9", "Use these tips and drive as far as possible!", "Nutz die Tipps und fahr soweit wie möglich!", "Suis les conseils donnés et conduis aussi loin que possible!", "Segui i consigli e vai più lontano che puoi!" );

        Add( "vehicle_selection_header", "Locked", "Gesperrt", "Bloqué", "Bloccato" );
        // The leading and trailing spaces in these parts are part of the stored text and are kept
        // exactly as written.
        Add( "porsche_unlock_instruction_pt1", "Collect ", "Sammle ", "Collecte ", "Raccogli " );
        Add( "porsche_unlock_instruction_pt2", " coins.\nYou have ", " Münzen.\nDu hast ", " pièces.\nTu as collecté ", " monete.\nHai raccolto " );
        Add( "porsche_unlock_instruction_pt3", " coins collected", " Münzen gesammelt", " pièces", " monete" );

        // Only two parts are registered for this instruction; the unit appears inside the Italian
        // second part but not in the other languages.
        Add( "truck_unlock_instruction_pt1", "Drive ", "Fahre ", "Roule ", "Guida per " );
        Add( "truck_unlock_instruction_pt2", " without switching lanes.\nYour record is ", " ohne die Spur zu wechseln.\nDein Rekord ist ", " sans changer de voie.\nTon record est de ", " m senza cambiare corsia.\nIl tuo record è di " );

        // The "_keyboard" entries are separate keys next to the touch texts; callers choose which
        // key to pass to Get.
        Add( "hint_4_keyboard", "[b]HINT 4[/b]\nUse the left and right arrow keys to change lanes.", "[b]TIPP 4[/b]\nDrücke die linke oder die rechte Pfeiltaste um die Spur zu wechseln.", "[b]CONSEIL 4[/b]\nUtilise la flèche de gauche ou de droite pour changer de voie.", "[b]CONSIGLIO 4[/b]\nPer cambiare corsia premi i tasti freccia di destra o sinistra." );
        Add( "tutorial_text_1_keyboard", "Accelerate by holding down the up key.\nWhen in the green area, you can switch to a higher gear using the «M» key without consuming fuel. If you are not in the green area, you will consume more fuel and won't be able to go so far.", "Gib zügig Gas mit der Pfeiltaste nach oben.\nSchalte im grünen Bereich ohne Gas hoch «M» und fahre so weiter. Bist du nicht im grünen Bereich, brauchst du mehr Sprit und kommst weniger weit.", "Pour accélérer, appuie sur la flèche du haut.\nUne fois dans la zone verte, passe la vitesse supérieure sans remettre les gaz à l’aide de la touche «M» et continue à rouler. Si tu n'es pas dans la zone verte, tu consommeras plus de carburant et tu pourras rouler moins longtemps.", "Dai sempre gas con il tasto freccia verso l’alto.\nQuando sei nella zona verde, passa alla marcia più alta senza dare gas premendo «M». Se non sei nella zona verde, ti serve più carburante e non fai tanta strada." );
        Add( "tutorial_text_3_keyboard", "Switch sides of the road with the right and left arrow keys to avoid obstacles, and brake with the down key.", "Wechsle die Strassenseiten mit der rechten und der linken Pfeiltaste, um Hindernissen auszuweichen oder bremse mit der Pfeiltaste nach unten.", "Pour éviter les obstacles, déplace-toi des deux côtés de la route à l'aide des flèches de gauche et de droite; pour freiner, utilise la flèche du bas.", "Per aggirare gli ostacoli cambia lato della strada con i tasti freccia di destra o sinistra, oppure frena con il tasto freccia verso il basso." );
        Add( "tutorial_text_6_keyboard", "Drive through the eco-boxes to collect power-ups, which you can use by pressing the space bar.", "Fahre durch die EcoKisten um Power-ups zu aufzusammeln, welche du mit der Leertaste einsetzen kannst.", "Passe entre les EcoBoîtes pour obtenir des bonus que tu peux utiliser en appuyant sur la barre d’espace du clavier.", "Destreggiati tra le EcoCasse collezionando dei bonus che puoi utilizzare premendo sulla barra spaziatrice." );

        // Each power-up description is a complete sentence, stored under its own key.
        Add( "tutorial_text_powerup_speedboost", "Take the lead with this speed boost.", "Mit dem Geschwindigkeitsschub überholst du alle.", "Grâce à ce coup d’accélération, tu les doubles tous.", "Con un’accelerazione del genere supererai tutti." );
        Add( "tutorial_text_powerup_coinmultiplier", "Triple the amount of coins you've collected for a short period of time.", "Verdreifache alle gesammelten Münzen für eine kurze Zeitdauer.", "Triple le montant de pièces récupérées pendant une durée limitée.", "Triplica il numero delle monetine raccolte per un breve periodo di tempo." );
        Add( "tutorial_text_powerup_jump", "Leap over any obstacles in your way.", "Damit springst du locker über Hindernisse, die dir im Weg stehen.", "Ce bonus te permet de sauter facilement par-dessus les obstacles qui se trouvent sur ton chemin.", "Con il suo aiuto potrai saltare gli ostacoli che incontrerai sulla tua strada." );
        Add( "tutorial_text_powerup_fillfuel", "Get a free can of petrol for your journey.", "Erhalte extra Benzin für deine Fahrt, ohne dafür zu bezahlen.", "Obtiens plus de carburant sans avoir à le payer.", "Fai rifornimento gratis." );

        // Numbered keys 1 to 4; the powerup_info keys below use the same numbers.
        Add( "powerup_titel_1", "Turbo", "Turbo", "Turbo", "Turbo" );
        Add( "powerup_titel_2", "Bank", "Bank", "Banque", "Banca" );
        Add( "powerup_titel_3", "Coil spring", "Sprungfedern", "Ressort en spirale", "Molla elastica" );
        Add( "powerup_titel_4", "Petrol can", "Tankkanister", "Réservoir d’essence", "Tanica di rifornimento" );

        // These "_pt1" texts end in a space or an "x " and are stored as given, so whatever text
        // is placed after them follows with no extra spacing.
        Add( "powerup_info_1_pt1",  "Boosts your thrust to ", "Verstärkt den Schub auf ", "Augmente l’accélération à ", "Potenzia l’accelerazione e arriva al " );
        Add( "powerup_info_2_pt1",  "Temporarily multiplies the value of your coins by ", "Vervielfacht den Wert der Münzen für kurze Zeit um ", "Multiplie la valeur des pièces par ", "Moltiplica per breve tempo il valore delle monetine per " );
        Add( "powerup_info_3_pt1",  "Increase jump height to ", "Steigere die Höhe des Sprunges auf x ", "Augmente la hauteur de saut à ", "Aumenta l’altezza del salto di " );
        Add( "powerup_info_4_pt1",  "Increases the amount of fuel received to ", "Erhöhe die Menge an erhaltenem Benzin auf ", "Augmente la quantité de carburant reçu à ", "Aumenta la quantità di benzina del " );

        // "_pt2" texts are the endings that pair with the "_pt1" texts of the same number.
        Add( "powerup_info_1_pt2",  "% of the maximum speed", "% der Maximalgeschwindigkeit", "% de la vitesse maximale", "% della velocità massima" );
        // English is empty, so German falls back to that empty English text and stays empty, and
        // so does Italian; only French holds a non-empty ending.
        Add( "powerup_info_2_pt2",  "", "", " pour une courte durée", "" );
        Add( "powerup_info_3_pt2",  " metres",  " Meter.", " mètres", " metri" );
        Add( "powerup_info_4_pt2",  "% of the entire tank",  "% des gesamten Tanks", "% du plein complet", "% dell'intero serbatoio" );

        // The last registration. Adding a new key means adding a new line in this method, with a
        // key that no earlier call has used.
        Add( "powerup_buy", "Buy level", "Level Kaufen", "Achetez le niveau", "Acquista livello" );
    }
}
