/*
 * Keeps the game's persistent player state in Unity PlayerPrefs, behind static methods keyed by
 * the string constants below. Each counter has a Get that supplies a default when the key is
 * missing, and an Add that reads the value, adds to it, clamps it to a floor and writes it back.
 * The chosen background is stored as an id from 1 to 4 and mapped to and from the enum.
 * Level-based reward amounts are computed from the stored level, and per-fish counts use keys
 * built from FishNamer. The static tables at the end hold fixed data indexed by row and column.
 */
using UnityEngine;

public class GameData {

    public enum GameSceneBackground
    {
        SceneA,
        SceneB,
        SceneC,
        SceneD,

    };

    /// <summary>
    /// Only SetCurrentGameSceneBackGround assigns this. GetCurrentGameSceneBackground reads
    /// PlayerPrefs and leaves it alone, so until Set is called in a session it holds the enum
    /// default, SceneA.
    /// </summary>
    public static GameSceneBackground currentgamescene;
    public const string SceneFishTank = "SceneFishTank";
    public const string SceneShop = "SceneShop";

    public const string GameSceneBackGroundName = "SetGameSceneBackGround";
    public const string GameCurrentLevel = "GameCurrentLevel";
    public const string GameCurrentLevelHeart = "GameCurrentLevelHeart";
    public const string GameSceneBackGroundIsBuy = "GameSceneBackGroundIsBuy";

    public const string AdsCoinName = "AdsFISHCOINNAME";
    public const string AdsHeartName = "AdsFISHHEARTNAME";
    public const string CoinName = "FISHCOINNAME";
    public const string HeartName = "FISHHEARTNAME";


    // save current game scene
    public static void SetCurrentGameSceneBackGround(GameSceneBackground gamescene)
    {
        // Stored ids start at 1, not at the enum's 0-based values. The getters below use 1 as
        // their default, so SceneA and a missing key read back the same.
        int sceneid = 0;
        switch (gamescene)
        {
            case GameSceneBackground.SceneA:
                sceneid = 1;
                break;
            case GameSceneBackground.SceneB:
                sceneid = 2;
                break;
            case GameSceneBackground.SceneC:
                sceneid = 3;
                break;
            case GameSceneBackground.SceneD:
                sceneid = 4;
                break;
            // Reached only by an int cast to the enum outside its four members; such a value is
            // saved as SceneA's id 1.
            default:
                sceneid = 1;
                break;
        }
        // The static field gets the enum value as passed, even when the default branch stored 1.
        currentgamescene = gamescene;
        PlayerPrefs.SetInt(GameSceneBackGroundName, sceneid);
    }

    // get current game scene
    public static GameSceneBackground GetCurrentGameSceneBackground()
    {
        // With no saved key, id 1 is used, so a fresh install reads SceneA.
        int sceneid = PlayerPrefs.GetInt(GameSceneBackGroundName, 1);
        return GetGameSceneBackground(sceneid);
    }

    /// <summary>
    /// Returns the raw stored id without mapping it to the enum.
    /// </summary>
    public static int GetCurrentGameSceneBackgroundTag()
    {
        return PlayerPrefs.GetInt(GameSceneBackGroundName, 1);
    }

    /// <summary>
    /// Reverses the id mapping above. Any unknown tag, such as 0 or 7, falls back to SceneA rather
    /// than failing.
    /// </summary>
    public static GameSceneBackground GetGameSceneBackground(int scenetag)
    {
        switch (scenetag)
        {
            case 1:
                return GameSceneBackground.SceneA;
            case 2:
                return GameSceneBackground.SceneB;
            case 3:
                return GameSceneBackground.SceneC;
            case 4:
                return GameSceneBackground.SceneD;
            default:
                return GameSceneBackground.SceneA;
        }
    }

    //level set
    public static int GetLevelNum()
    {
        return PlayerPrefs.GetInt(GameCurrentLevel, 1);
    }

    /// <summary>
    /// A negative _num lowers the level, but never below 1. For example, level 2 with
    /// AddLevelNum(-5) gives -3, which is stored as 1.
    /// </summary>
    public static void AddLevelNum(int _num)
    {
        int current = GetLevelNum() + _num;
        if (current < 1)
        {
            current = 1;
        }

        PlayerPrefs.SetInt(GameCurrentLevel, current);
    }

    // level add heart
    public static int GetLevelHeartNum()
    {
        return PlayerPrefs.GetInt(GameCurrentLevelHeart, 1);
    }

    /// <summary>
    /// Works the same way as AddLevelNum, with its own key and the same floor of 1.
    /// </summary>
    public static void AddLevelHeartNum(int _num)
    {
        int current = GetLevelHeartNum() + _num;
        if (current < 1)
        {
            current = 1;
        }

        PlayerPrefs.SetInt(GameCurrentLevelHeart, current);
    }

    public static int GetLevelMaxHeartNum()
    {
        // Grows by 500 per level above 1. Level 1 gives 200, and level 3 gives 200 + 2 * 500 =
        // 1200.
        return 200 + (GetLevelNum() - 1) * 500;
    }

    public static int GetLevelAddHeartNum()
    {
        // Level 1 gives 50, and level 3 gives 50 + 2 * 50 = 150.
        return 50 + (GetLevelNum() - 1) * 50;
    }

    public static int GetLevelAddCoinNum()
    {
        // Level 1 gives 10, and level 3 gives 10 + 2 * 10 = 30.
        return 10 + (GetLevelNum() - 1) * 10;
    }

    // save scene coust
    public static void SetGameSceneBackGroundIsBuy(int bgid)
    {
        // Each background has its own key, made by appending the id to the constant. For example,
        // id 2 writes "GameSceneBackGroundIsBuy2". Only 1 is ever written, so nothing here clears
        // a purchase.
        PlayerPrefs.SetInt(GameSceneBackGroundIsBuy + bgid, 1);
    }

    public static bool GetGameSceneBackGroundIsBuy(int bgid)
    {
        bool isbuy = false;
        // Background 1 counts as owned without any stored flag, which matches SceneA being the
        // default background.
        if (bgid == 1)
        {
            return true;
        }

        // Any stored value other than 1, or a missing key, counts as not bought.
        if (PlayerPrefs.GetInt(GameSceneBackGroundIsBuy + bgid, 0) == 1)
        {
            isbuy = true;
        }
        else
        {
            isbuy = false;
        }

        return isbuy;
    }

    // fish count
    public static int GetFishNum(int fishtag)
    {
        // fishtag indexes FishNamer, so a tag outside 0 to 20 throws. Tag 0 reads the key
        // "StarfishNum", and spaces in a name are kept in its key.
        return PlayerPrefs.GetInt(FishNamer[fishtag] + "Num", 0);
    }

    public static void AddFishNum(int fishtag, int _num)
    {
        // Fish counts, ad counters, coins and hearts are all clamped at 0, while level values are
        // clamped at 1.
        int current = GetFishNum(fishtag) + _num;
        if (current < 0)
        {
            current = 0;
        }

        PlayerPrefs.SetInt(FishNamer[fishtag] + "Num", current);
    }

    // ads coin
    public static int GetAdsCoinNum()
    {
        return PlayerPrefs.GetInt(AdsCoinName, 0);
    }

    public static void AddAdsCoinNum(int _num)
    {
        int current = GetAdsCoinNum() + _num;
        if (current < 0)
        {
            current = 0;
        }

        PlayerPrefs.SetInt(AdsCoinName, current);
    }

    // ads heart
    public static int GetAdsHeartNum()
    {
        return PlayerPrefs.GetInt(AdsHeartName, 0);
    }

    public static void AddAdsHeartNum(int _num)
    {
        int current = GetAdsHeartNum() + _num;
        if (current < 0)
        {
            current = 0;
        }

        PlayerPrefs.SetInt(AdsHeartName, current);
    }

    // coin
    public static int GetCoinNum()
    {
        // Coins default to 100 when the key is missing. A first AddCoinNum(10) therefore stores
        // 110, not 10.
        return PlayerPrefs.GetInt(CoinName, 100);
    }

    public static void AddCoinNum(int _num)
    {
        int current = GetCoinNum() + _num;
        if (current < 0)
        {
            current = 0;
        }

        PlayerPrefs.SetInt(CoinName, current);
    }

    // heart
    public static int GetHeartNum()
    {
        // Hearts start at 0, unlike coins.
        return PlayerPrefs.GetInt(HeartName, 0);
    }

    public static void AddHeartNum(int _num)
    {
        int current = GetHeartNum() + _num;
        if (current < 0)
        {
            current = 0;
        }

        PlayerPrefs.SetInt(HeartName, current);
    }

    // sound setting
    public static void SaveIsSound(bool issound)
    {
        // Stored as 1 or 0 because PlayerPrefs has no bool type. GetIsSound treats only 1 as on.
        if (issound)
        {
            PlayerPrefs.SetInt("IsSound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsSound", 0);
        }
    }

    public static bool GetIsSound()
    {
        // Defaults to 1, so sound is on until it is saved as off.
        return PlayerPrefs.GetInt("IsSound", 1) == 1;
    }

    // music setting
    public static void SaveIsMusic(bool ismusic)
    {
        if (ismusic)
        {
            PlayerPrefs.SetInt("IsMusic", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsMusic", 0);
        }
    }

    public static bool GetIsMusic()
    {
        // Music, like sound, is on by default.
        return PlayerPrefs.GetInt("IsMusic", 1) == 1;
    }

    //for fishtank fish
    public static string[] FishNamer = new string[] 
    {
        "Starfish",
        "Color Fish",
        "Horse",
        "JellyFish",
        "Dragon",

        "Sea Bream",
        "Amberjack",
        "Moray Eel",
        "Squid",
        "Octopus",
        "Turtle",
        "Common Dolphin",
        "Striped Dolphin",
        "Risso Dolphin",
        "Bottlenose Dolphin",
        "Long Finned Whale",
        "Cuvier Beaked Whale",
        "Killer Whale",
        "Basking Shark",
        "Sperm Whale",
        "Fin Whale"
    };

    /*
        0 -- 购买的价格coin
        1 -- 每秒获得的心－－心广告
        2 -- 心奖励数量 增加
        3 -- 1倍增加心
        4 -- coin奖励数量 增加
        5 -- 1倍增加coin
        6 - 观看广告增加的数量 - 2-4倍coin

        7 -- 海水\淡水
        8 -- 成就奖励 解锁

    */
    public static int[,] FishData = new int[,]
    {
        //海星
        {100,100,1,16,1,0,4,1,1},
        //彩色热带鱼
        {150,150,1,50,1,0,5,1,1},
        //海马
        {200,200,1,10,1,0,2,2,2},
        //水母
        {100,100,2,12,2,0,3,10,10},
        //龙鱼
        {200,200,1,4,1,0,2,2,2},

        //真鲷
        {300,300,1,10,1,0,2,3,3},
        //鰤鱼
        {400,400,1,10,1,0,2,4,4},
        //海鳝
        {500,500,1,5,1,0,1,5,5},
        //鱿鱼
        {800,800,1,3,2,0,1,8,8},
        //章鱼
        {1000,1000,1,2,2,0,1,10,10},
        //海龟
        {2000,2000,1,2,2,0,1,20,20},
         //短吻海豚
        {3000,3000,1,3,1,0,1,30,30},
         //条纹海豚
        {200,200,2,3,1,0,1,20,20},
         //灰海豚
        {5000,5000,1,3,1,0,1,50,50},
         //宽吻海豚
        {8000,8000,1,3,1,0,1,80,80},
         //长鳍领航鲸
        {300,300,2,3,2,0,1,30,30},
         //柯氏喙鲸
        {10000,10000,1,2,2,0,1,100,100},
         //虎鲸
        {400,400,2,3,2,0,1,40,40},
         //姥鲨
        {500,500,2,2,2,0,1,50,50},
         //抹香鲸
        {800,800,2,2,2,0,1,80,80},
         //长须鲸
        {1000,1000,2,1,2,0,1,100,100}
        
    };

    /*
        //冒险奖励时间
        0 --价格
        1 --1次通关的时间 - 秒
        2 --1次通关的时间 - 金币
        3 --10次通关的时间 - 秒
        4 --10次通关的时间 - 金币
        5 --10次通关的时间 - 心
    */
    public static int[,] AdvantureData = new int[,]
    {
        {100,100,15,180,30,30},
        {200,100,30,360,60,60},
        {300,100,45,540,90,90}
    };

    /// <summary>
    /// This table has a single row, so row index 0 is the only valid one. Its six columns are read
    /// by position.
    /// </summary>
    public static int[,] AutoAddHeartData = new int[,]
    {
        //自动添加爱心的间隔时间和最大时间
        {3,6,120,1200,100,50}
    };

    //[此序列的成就所需的完成数量，需要完成的次数，奖励金币，奖励心]
    public static int[,] AchievementData = new int[,]
    {
        //[所有生物全部买齐]
        {500,500,2,2,100},
        //[进入所有冒险区域]
        {2,2,30,30,4}
    };
}
