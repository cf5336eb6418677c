/*
 * Loads every language-specific sprite from Resources into one array indexed by
 * MultilanguageSpriteType and hands them to display objects. Awake makes the first loader the
 * shared instance and keeps it across scenes. It then takes the language from the god object's
 * user data when that component exists, or uses English, and calls LoadLanguageGraphics. Each
 * object that calls GetSharedSprites is remembered. LoadLanguageGraphics then refills the array
 * and tells each remembered object to fetch its sprites again. File names get a language suffix
 * from AddLanguageFilenameSuffix.
 */
using UnityEngine;
using System.Collections.Generic;

public class ALDAREXMultilanguageSpriteLoader : MonoBehaviour {

    /// <summary>
    /// Resources path of the prefab that ALDAREXMultilanguageSprite instantiates when no loader
    /// instance exists yet.
    /// </summary>
    public static string ALDAREXMultilanguagePrefabPath = "ALDAREX_MultiLanguageTextures";

    public LanguageID language;
    public static ALDAREXMultilanguageSpriteLoader instance;

    ud_god _godde;

    /// <summary>
    /// Each member's integer value is its slot in _sprites, and MAX is the member count that sizes
    /// the array. Loops fill CircleLogo_01..03, Title_GameNameAnim01..03,
    /// Title_Difficulty_Easy/Hard/Death and BossSubtitle_01..10. They add an offset to the first
    /// member of each run, so each run must stay consecutive.
    /// </summary>
    public enum MultilanguageSpriteType
    {
        Stage2_Lungs,
        Stage2_InfoDesk,
        Stage2_ClosedSign,
        Boss_NotHere,
        CircleLogo_01,
        CircleLogo_02,
        CircleLogo_03,
        BossSubtitle_01,
        BossSubtitle_02,
        BossSubtitle_03,
        BossSubtitle_04,
        BossSubtitle_05,
        BossSubtitle_06,
        BossSubtitle_07,
        BossSubtitle_08,
        BossSubtitle_09,
        BossSubtitle_10,
        Title_CircleName,
        Title_GameName,
        Title_GameNameAnim01,
        Title_GameNameAnim02,
        Title_GameNameAnim03,
        Title_Difficulty_FullGameOnly,
        Title_Difficulty_Easy,
        Title_Difficulty_Hard,
        Title_Difficulty_Death,
        Title_Difficulty_Easy_Icon,
        Title_NewFighterUnlocked,
        Title_CreditGet,
        MAX
    }

    /// <summary>
    /// An entry stays null when Resources.Load finds no sprite at the built path, and
    /// GetSharedSprites passes that null on.
    /// </summary>
    Sprite[] _sprites;
    /// <summary>
    /// Objects that have asked for sprites; LoadLanguageGraphics calls UpdateSharedSprites on each
    /// after reloading.
    /// </summary>
    List<IFBFMultilanguageSprite> _multilanguageSprites;
    // Use this for initialization
    void Awake () {
        // The first loader to wake becomes the shared instance; a later copy destroys its own
        // object.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        _godde = GameObject.Find("god").GetComponent<ud_god>();

        if (_godde != null)
        {
            // The language comes from the stored user setting, so a loader created mid-game starts
            // in the user's language.
            language = _godde.myData._iUser.FBFlanguage;
        }
        else
        {
            language = LanguageID.English;
        }

        _sprites = new Sprite[(int)MultilanguageSpriteType.MAX];
        _multilanguageSprites = new List<IFBFMultilanguageSprite>();

        LoadLanguageGraphics();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private string _suffixEnglish = "_EN";
    private string _suffixChinese = "_CN";
    private string _suffixKorean = "_KR";

    /// <summary>
    /// The Contains check registers obj only once, even when it asks again. The result holds one
    /// sprite per id, in the order GetSpriteIDs lists them. An id whose sprite failed to load gives
    /// a null entry.
    /// </summary>
    public List<Sprite> GetSharedSprites(IFBFMultilanguageSprite obj)
    {
        if (!_multilanguageSprites.Contains(obj))
        {
            _multilanguageSprites.Add(obj);
        }

        List<Sprite> temp = new List<Sprite>();
        foreach(MultilanguageSpriteType id in obj.GetSpriteIDs())
        {
            temp.Add(_sprites[(int)id]);
        }
        return temp;
    }

    public void RemoveMultilanguageSpriteReference(IFBFMultilanguageSprite obj)
    {
        _multilanguageSprites.Remove(obj);
    }

    /// <summary>
    /// Reloads all sprites for the current value of language and then refreshes every registered
    /// object. Setting language and calling this switches what is displayed.
    /// </summary>
    public void LoadLanguageGraphics()
    {
        LoadEnemyGraphics();
        LoadStage2Textures();
        LoadSystemGraphics();
        
        for (int i = 0; i < _multilanguageSprites.Count; i++)
        {
            _multilanguageSprites[i].UpdateSharedSprites();
        }
    }

    /// <summary>
    /// English gets _EN, Chinese _CN, Korean _KR and Japanese no suffix; any other language gets
    /// _EN. With onlyJPAndEng set, Chinese and Korean also get _EN. When _godde is null the suffix
    /// is _EN whatever language holds. Example: "title" under Korean becomes "title_KR", but
    /// "dif_1" with onlyJPAndEng under Korean becomes "dif_1_EN".
    /// </summary>
    string AddLanguageFilenameSuffix(string filename, bool onlyJPAndEng = false)
    {
        if (_godde != null)
        {
            if (language == LanguageID.English ||
                ((language == LanguageID.Chinese || language == LanguageID.Korean) && onlyJPAndEng))
            {
                filename += _suffixEnglish;
            }
            else if (language == LanguageID.Chinese)
            {
                filename += _suffixChinese;
            }
            else if (language == LanguageID.Korean)
            {
                filename += _suffixKorean;
            }
            else if (language == LanguageID.Japanese)
            {
                //No suffix. 
            }
            else
            {
                filename += _suffixEnglish;
            }
        }
        else
        {
            filename += _suffixEnglish;
        }
        return filename;
    }

    private void LoadStage2Textures()
    {
        string path = "stage2/";

        // The suffix goes on the bare name and the folder is prefixed afterwards, e.g.
        // "stage2/kagu_00003_EN" for English.
        string filename = path + AddLanguageFilenameSuffix("kagu_00003");
        string filename2 = path + AddLanguageFilenameSuffix("kagu_00007");
        string filename3 = path + AddLanguageFilenameSuffix("kyuusin");

        _sprites[(int)MultilanguageSpriteType.Stage2_Lungs] = Resources.Load(filename, typeof(Sprite)) as Sprite;
        _sprites[(int)MultilanguageSpriteType.Stage2_InfoDesk] = Resources.Load(filename2, typeof(Sprite)) as Sprite;
        _sprites[(int)MultilanguageSpriteType.Stage2_ClosedSign] = Resources.Load(filename3, typeof(Sprite)) as Sprite;
    }

    void LoadEnemyGraphics()
    {
        string filename = AddLanguageFilenameSuffix("boss/imasen");
        _sprites[(int)MultilanguageSpriteType.Boss_NotHere] = Resources.Load(filename, typeof(Sprite)) as Sprite;
    }

    void LoadSystemGraphics()
    {
        string path = "system/title/";
        string filename;

        // i from 0 to 2 loads circlelogo_00000 to circlelogo_00002 into CircleLogo_01..03. These
        // only have Japanese and English versions.
        for (int i = 0; i < 3; ++i)
        {
            filename = path + AddLanguageFilenameSuffix("circlelogo_0000" + string.Empty + i, true);
            _sprites[(int)MultilanguageSpriteType.CircleLogo_01 + i] = Resources.Load(filename, typeof(Sprite)) as Sprite;
        }
        
        filename = path + AddLanguageFilenameSuffix("circle_title_00000", true);
        _sprites[(int)MultilanguageSpriteType.Title_CircleName] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        filename = path + AddLanguageFilenameSuffix("title");
        _sprites[(int)MultilanguageSpriteType.Title_GameName] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        for (int i = 0; i < 3; i++)
        {
            filename = path + AddLanguageFilenameSuffix("titlelogo_0000" + string.Empty + i);
            _sprites[(int)MultilanguageSpriteType.Title_GameNameAnim01 + i] = Resources.Load(filename, typeof(Sprite)) as Sprite;
        }

        filename = path + AddLanguageFilenameSuffix("difficulty_00004");
        _sprites[(int)MultilanguageSpriteType.Title_Difficulty_FullGameOnly] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        for (int i = 0; i < 3; i++)
        {
            // i + 2 shifts the file number, so mongon_00002 to mongon_00004 fill
            // Title_Difficulty_Easy, _Hard and _Death.
            filename = path + AddLanguageFilenameSuffix("mongon_0000" + string.Empty + (i + 2));
            _sprites[(int)MultilanguageSpriteType.Title_Difficulty_Easy + i] = Resources.Load(filename, typeof(Sprite)) as Sprite;
        }

        filename = path + AddLanguageFilenameSuffix("dif_1", true);
        _sprites[(int)MultilanguageSpriteType.Title_Difficulty_Easy_Icon] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        filename = path + AddLanguageFilenameSuffix("newneko_00000", true);
        _sprites[(int)MultilanguageSpriteType.Title_NewFighterUnlocked] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        filename = path + AddLanguageFilenameSuffix("newneko_00001", true);
        _sprites[(int)MultilanguageSpriteType.Title_CreditGet] = Resources.Load(filename, typeof(Sprite)) as Sprite;

        path = "system/subtitle/";

        // boss_telop_00000 to boss_telop_00009 under system/subtitle/ fill BossSubtitle_01 to
        // BossSubtitle_10.
        for (int i = 0; i < 10; i++)
        {
            filename = path + AddLanguageFilenameSuffix("boss_telop_0000" + string.Empty + i);
            _sprites[(int)MultilanguageSpriteType.BossSubtitle_01 + i] = Resources.Load(filename, typeof(Sprite)) as Sprite;
        }
    }
}
