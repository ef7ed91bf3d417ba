/*
 * Supplies a display title for the current level in English or Russian. GetLevelName switches on
 * the static GameManager.level, so callers do not pass a level in. Titles exist for levels 0 to
 * 59, and any other value yields an empty string. Each case gives both language variants to
 * GetTranslatedText, which picks one from the device's system language. StartingText shows this
 * title next to the level number.
 */
using UnityEngine;

public class LevelsNameHolder : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake with no duplicate check, so the most recently woken holder is the one
    /// StartingText reads.
    /// </summary>
    public static LevelsNameHolder Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns the title for the level GameManager currently holds. Because it reads the shared
    /// static field instead of taking a parameter, GameManager.level must already be set when this
    /// is called. Otherwise the title will belong to whatever level was stored before.
    /// </summary>
    public string GetLevelName()
    {
        // Cases are zero-based: case 0 is the title shown beside "LEVEL 1", and case 59 beside
        // "LEVEL 60".
        switch (GameManager.level)
        {
            // The first level, and one of the levels where InGameHelpWindow may also show a help
            // panel.
            case 0:
                return GetTranslatedText("IT'S ONLY BEGINNING", "ЭТО ТОЛЬКО НАЧАЛО");
            case 1:
                return GetTranslatedText("THEY GETTING FASTER", "ОНИ СТАНОВЯТСЯ БЫСТРЕЕ");
            case 2:
                return GetTranslatedText("SOMETHING IN THE AIR", "ЧТО-ТО В НЕБЕСАХ");
            case 3:
                return GetTranslatedText("FAST VANGUARD", "СТРЕМИТЕЛЬНЫЙ АВАНГАРД");
            case 4:
                return GetTranslatedText("NO BEES, NO HONEY", "НЕТ ПЧЕЛ, НЕТ МЕДА");
            case 5:
                return GetTranslatedText("BOOM BANG", "БУМ БЭНГ");
            case 6:
                return GetTranslatedText("NEW BODIES", "НОВЫЕ ТЕЛА");
            case 7:
                return GetTranslatedText("STINGERS AMONG HORNS", "ЖАЛА СРЕДИ РОГОВ");
            case 8:
                return GetTranslatedText("LET THEM BLOW", "ДА БУДУТ ВЗРЫВЫ");
            case 9:
                return GetTranslatedText("LADDER", "СТУПЕНИ");
            case 10:
                return GetTranslatedText("WORMS? WORMS!", "ЧЕРВИ? ЧЕРВИ!");
            case 11:
                return GetTranslatedText("FASTER THEN LIGHT", "БЫСТРЕЕ СВЕТА");
            case 12:
                return GetTranslatedText("INSECTS INVASION", "НАШЕСТВИЕ НАСЕКОМЫХ");
            case 13:
                return GetTranslatedText("NO TIME TO SLEEP", "НЕТ ВРЕМЕНИ СПАТЬ");
            case 14:
                return GetTranslatedText("ALL AS ONE", "ВСЕ КАК ОДИН");
            // Level 15 is one of the help-panel levels in InGameHelpWindow, alongside 0, 20, 25,
            // 40 and 50.
            case 15:
                return GetTranslatedText("SHOOTERS ARE COMMING", "СТРЕЛКИ НАСТУПАЮТ");
            case 16:
                return GetTranslatedText("DEADLY ACCURACY", "СМЕРТЕЛЬНАЯ ТОЧНОСТЬ");
            case 17:
                return GetTranslatedText("WORMS EVERYWHERE", "ЧЕРВИ ВЕЗДЕ");
            case 18:
                return GetTranslatedText("BLOWS!!!", "ВЗРЫВЫ!!!");
            case 19:
                return GetTranslatedText("BULLETS STORM", "УРАГАН ПУЛЬ");
            case 20:
                return GetTranslatedText("CORRUPTED CARAPACES", "ВОНЮЧИЕ ПАНЦИРИ");
            case 21:
                return GetTranslatedText("HIDE AND SEEK", "ПРЯТКИ");
            case 22:
                return GetTranslatedText("WHAT A SMELL IN THE SKY?", "ЧЕМ ВОНЯЕТ В ВОЗДУХЕ?");
            case 23:
                return GetTranslatedText("UNITED ATTACK", "СОВМЕСТНАЯ АТТАКА");
            case 24:
                return GetTranslatedText("FAST AND SLOW", "БЫСТРЫЕ И МЕДЛЕННЫЕ");
            case 25:
                return GetTranslatedText("TANK ARMOR", "ТАНКОВАЯ БРОНЯ");
            case 26:
                return GetTranslatedText("COVERING TACTIC", "ПРИКРОЙ МЕНЯ");
            case 27:
                return GetTranslatedText("CARAPACE AND ARMOR", "ПАНЦИРЬ И БРОНЯ");
            case 28:
                return GetTranslatedText("AGAIN AND AGAIN", "СНОВА И СНОВА");
            case 29:
                return GetTranslatedText("BREAKTHROUGH", "ПРОРЫВ");
            case 30:
                return GetTranslatedText("BREAKING THE DISTANCE", "РАЗРЫВАЯ ДИСТАНЦИЮ");
            case 31:
                return GetTranslatedText("KEEP YOUR EYES OPEN", "СМОТРИ В ОБА");
            case 32:
                return GetTranslatedText("CHICKENS CAN'T GO BACK INTO EGGS", "ЦЫПЛЕНКУ НЕ ВЕРНУТЬСЯ В ЯЙЦО");
            case 33:
                return GetTranslatedText("JUMPING IS EVERYTHING", "ПРЫЖКИ НАШЕ ВСЁ");
            case 34:
                return GetTranslatedText("KANGOOFALL", "КЕНГУРОПАД");
            case 35:
                return GetTranslatedText("TELEPORTING SKILL", "ТЕЛЕПОРТИРУЕМСЯ?");
            case 36:
                return GetTranslatedText("EGGS,EGGS,EGGS", "ЯЙЦА,ЯЙЦА и ЯЙЦА");
              case 37:
                return GetTranslatedText("STRAIGHT LINES", "РОВНЫЕ РЯДЫ");
              case 38:
                return GetTranslatedText("JUMP AND TELEPORT", "ПРЫГ-ТЕЛЕПОРТ");
              case 39:
                return GetTranslatedText("ARE THEY DISSAPEAR? NO!!!", "ОНИ ИСЧЕЗАЮТ? НЕТ!!!");
              case 40:
                  return GetTranslatedText("DON'T DISTURB RHINO", "НЕ БЕСПОКОЙТЕ НОСОРОГА");
              case 41:
                  return GetTranslatedText("HELL ON THE EARTH", "АД СПУСТИЛСЯ НА ЗЕМЛЮ");
              case 42:
                  return GetTranslatedText("TO DIVE OR NOT TO DIVE", "ПИКИРУЮЩИЕ НЕБЕСА");
              case 43:
                  return GetTranslatedText("RAM POWER", "ТАРАННАЯ МОЩЬ");
              case 44:
                  return GetTranslatedText("WICKED SKYES", "ПРОКЛЯТЫЕ НЕБЕСА");
              case 45:
                  return GetTranslatedText("VENOM SPIT", "ЯДОВИТЫЙ ПЛЕВОК");
              case 46:
                  return GetTranslatedText("TURTLES,WORMS AND BEES", "ЧЕРЕПАХИ,ЧЕРВИ И ПЧЕЛЫ");
              case 47:
                  return GetTranslatedText("DISTANCE ATTACK", "ДИСТАНЦИОННАЯ АТАКА");
              case 48:
                  return GetTranslatedText("THEY ARE LEGION", "ИМЯ ИМ ЛЕГИОН");
              case 49:
                  return GetTranslatedText("WHO LET THE SNAKES OUT?", "КТО ВЫПУСТИЛ ЗМЕЙ?");
              case 50:
                  return GetTranslatedText("NEW LIFE", "НОВАЯ ЖИЗНЬ");
              case 51:
                  return GetTranslatedText("ALL ABOUT ARMOR", "ЭТО ВСЁ БРОНЯ");
              case 52:
                  return GetTranslatedText("AIRBORN TROOPS", "ВОЗДУШНЫЙ ДЕСАНТ");
              case 53:
                  return GetTranslatedText("BABY BOOM", "БЭБИ БУМ");
              case 54:
                  return GetTranslatedText("TRANSPORT HAVE ARRIVED", "ТРАНСПОРТ ПРИБЫЛ");
              case 55:
                  return GetTranslatedText("TWO OF EACH KIND OF ANIMAL", "КАЖДОЙ ТВАРИ ПО ПАРЕ");
              case 56:
                  return GetTranslatedText("LET THE THOUSANDS ZOMBIES BLOSSOM", "ДА РАСЦВЕТУТ ТЫСЯЧИ ЗОМБИ");
              case 57:
                  return GetTranslatedText("I'LL NEVER STOP THIS", "Я НИКОГДА ЭТО НЕ ОСТАНОВЛЮ");
              case 58:
                  return GetTranslatedText("LAST STEPS", "ПОСЛЕДНИЕ ШАГИ");
              // Last entry in the table. Adding a level means adding a case here with both
              // language strings, or its title will be blank.
              case 59:
                  return GetTranslatedText("IS THIS THE END?", "ЭТО КОНЕЦ?");
            // Levels beyond the table, or negative values, get an empty string, so the name label
            // is left blank instead of raising an error.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Chooses between the two given strings. The Russian string is returned only when the
    /// operating system language is Russian, and every other language falls back to English. No
    /// other translations exist, so new languages also get English.
    /// </summary>
    private string GetTranslatedText(string englishText, string russianText)
    {
        // Application.systemLanguage reflects the device setting, not an in-game option, so a
        // player cannot switch the language from inside the game.
        if (Application.systemLanguage == SystemLanguage.Russian)
            return russianText;
        return englishText;
    }
}
