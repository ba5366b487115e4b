/*
 * Picks a game language and culture from the device's system language and loads that language's
 * JSON string table from Resources. It then serves strings, ordinals and title-screen images from
 * that table. The singleton getter creates a persistent object on first use and runs Setup, so
 * every static lookup loads lazily through it. Facebook and leaderboard support are off for
 * Simplified Chinese.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

#pragma warning disable CS0618
public class Localisation : MonoBehaviour {

    private static Localisation _singleton;
    public static Localisation singleton {
        get {
            if (_singleton == null) {
                var localisationObject = new GameObject("Localisation");
                DontDestroyOnLoad(localisationObject);
                _singleton = localisationObject.AddComponent<Localisation>();
                _singleton.Setup();
            }
            return _singleton;
        }
    }

    private Dictionary<string, object> localisation;
    private string[] ordinalStrings;

    public CultureInfo culture;
    private Languages language;

    public Languages publicLanguage {
        get {
            return language;
        }
    }

    public bool SupportsFacebook {
        get {
            // Simplified Chinese includes the generic Chinese system language, which Setup maps to
            // it.
            if (language == Languages.ChineseSimplified) return false;
            return true;
        }
    }

    public bool SupportsLeaderboards {
        get {
            if (language == Languages.ChineseSimplified) return false;
            return true;
        }
    }

    /// <summary>
    /// Each name is also the JSON file name under Localisation, and for some languages the
    /// title-screen image name.
    /// </summary>
    public enum Languages {
        English,
        German,
        Spanish,
        French,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        ChineseSimplified,
        ChineseTraditional
    }

    void Setup() {
        SystemLanguage systemLang = Application.systemLanguage;

        // Unmatched system languages leave language at its default, English, with culture en-US.
        // The nested defaults just continue the search through German, French, Traditional Chinese
        // and then Spanish.
        switch (systemLang) {
            case SystemLanguage.Italian:
                language = Languages.Italian;
                culture = new CultureInfo("it-IT");
                break;
            case SystemLanguage.Japanese:
                language = Languages.Japanese;
                culture = new CultureInfo("ja-JP");
                break;
            case SystemLanguage.Korean:
                language = Languages.Korean;
                culture = new CultureInfo("ko-KR");
                break;
            case SystemLanguage.Portuguese:
                language = Languages.Portuguese;
                culture = new CultureInfo("pt-PT");
                break;
            case SystemLanguage.Russian:
                language = Languages.Russian;
                culture = new CultureInfo("ru-RU");
                break;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
                language = Languages.ChineseSimplified;
                culture = new CultureInfo("zh-CN");
                break;
            default:
                switch (systemLang) {
                    case SystemLanguage.German:
                        language = Languages.German;
                        culture = new CultureInfo("de-DE");
                        break;
                    case SystemLanguage.French:
                        language = Languages.French;
                        culture = new CultureInfo("fr-FR");
                        break;
                    case SystemLanguage.ChineseTraditional:
                        language = Languages.ChineseTraditional;
                        culture = new CultureInfo("zh-CN"); // This is intentional
                        break;
                    default:
                        switch (systemLang) {
                            case SystemLanguage.Spanish:
                                language = Languages.Spanish;
                                culture = new CultureInfo("es-ES");
                                break;
                            default:
                                culture = new CultureInfo("en-US"); 
                                break;
                        }
                        break;
                }
                break;
        }

        // For example, Russian loads the text asset Localisation/Russian. The asset must exist,
        // because jsonFile.text is read directly.
        var path = string.Format("Localisation/{0}", language);
        var jsonFile = Resources.Load(path) as TextAsset;
        localisation = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonFile.text);

        // The getter has already assigned singleton before calling Setup, so this reads the table
        // just loaded instead of creating another instance.
        ordinalStrings = ((JArray)singleton.localisation[LocaleKey.PositionNumbers.ToString()]).ToObject<string[]>();
    }

    public static Sprite TitleScreenSprite() {
        // Only the five listed languages have their own image; every other language, the European
        // ones included, uses the English image.
        switch (singleton.language) {
            case Languages.Japanese:
            case Languages.Korean:
            case Languages.Russian:
            case Languages.ChineseSimplified:
            case Languages.ChineseTraditional:
                return Resources.Load<Sprite>(string.Format("Localisation/TitleScreens/{0}", singleton.language));
            default:
                return Resources.Load<Sprite>("Localisation/TitleScreens/English");
        }
    }

    public static string StringForKey(LocaleKey key) {
        var keyName = key.ToString();
        // An absent key yields the literal placeholder "missing" instead of an exception.
        if (singleton.localisation.ContainsKey(keyName)) {
            return (string)singleton.localisation[keyName];
        } else {
            return "missing";
        }
    }

    public static string OrdinalForNumber(int number) {
        // Ordinals are 1-based: number 1 reads index 0, so number must lie between 1 and the array
        // length.
        if (singleton.ordinalStrings == null) {
            return "missingst";
        } else {
            return singleton.ordinalStrings[number - 1];
        }
    }

    /// <summary>
    /// Joins every table value and strips ASCII letters, digits and markup symbols. It then removes
    /// a second set of characters by pattern and appends the remaining distinct characters to a
    /// text file in the project's Resources folder.
    /// </summary>
    private static void PoopOutRequiredCharacters() {

        string composite = string.Empty;
        string pattern = "[{}<>=#/A-Za-z0-9\"]+";

        foreach (var str in singleton.localisation.Values) {
            composite += str;
        }

        composite = Regex.Replace(composite, pattern, string.Empty);
        composite = Regex.Replace(composite, "[\u2700-\u27BF]|(?:\uD83C[\uDDE6-\uDDFF]){2}|[\uD800-\uDBFF][\uDC00-\uDFFF]|[\u0023-\u0039]\uFE0F?\u20E3|\u3299|\u3297|\u303D|\u3030|\u24C2|\uD83C[\uDD70-\uDD71]|\uD83C[\uDD7E-\uDD7F]|\uD83C\uDD8E|\uD83C[\uDD91-\uDD9A]|\uD83C[\uDDE6-\uDDFF]|[\uD83C[\uDE01-\uDE02]|\uD83C\uDE1A|\uD83C\uDE2F|[\uD83C[\uDE32-\uDE3A]|[\uD83C[\uDE50-\uDE51]|\u203C|\u2049|[\u25aa-\u25ab]|\u25b6|\u25c0|[\u25fb-\u25fe]|\u00a9|\u00ae|\u2122|\u2139|\uD83C\uDC04|[\u2600-\u26FF]|\u2b05|\u2b06|\u2b07|\u2b1b|\u2b1c|\u2b50|\u2b55|\u231a|\u231b|\u2328|\u23cf|[\u23e9-\u23f3]|[\u23f8-\u23fa]|\uD83C\uDCCF|\u2934|\u2935|[\u2190-\u21ff]", string.Empty);
        // Distinct keeps the first occurrence of each character in order, so each character
        // appears once.
        string distinct = new string(composite.ToCharArray().Distinct().ToArray());

        string path = "Assets/Resources/test.txt";
        StreamWriter writer = new StreamWriter(path, true);
        writer.WriteLine(distinct);
        writer.Close();
    }
}
#pragma warning restore CS0618
