/*
 * Checks the fish-tank scene end to end through the scene builder and the player loop, then checks
 * the saved-data rules on their own. The constructor resets the static state all tests share: the
 * prefs, the quit flag and both ad outcomes. Load builds the scene and runs five frames, so Awake
 * and Start have run before any assertion.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs through the host's scene and the player loop, then the rules they rest on. Each test starts
// from cleared prefs that no file holds.
public class FishTankTests
{
    UIHUD hud;

    public FishTankTests()
    {
        // A null path keeps prefs in memory only, so a quit during a test writes no file.
        PlayerPrefs.Open(null);
        PlayerLoop.quit = false;
        RewardBasedVideoAd.fill = true;
        Advertisement.result = ShowResult.Finished;
    }

    void Load()
    {
        hud = FishTankScene.Build();
        PlayerLoop.Run(0.1f);
    }

    static Text Label(GameObject offer) => offer.transform.Find("Bought").Find("Video").GetComponent<Text>();

    [Fact]
    public void StartShowsSavedProgressAndBackgroundWithNoAd()
    {
        GameData.AddHeartNum(70);
        GameData.AddLevelNum(1);
        // The level heart count starts at 1, so this makes 70; the expected bar of 0.1 is 70 over
        // the 700 that the level-up test expects at level 2.
        GameData.AddLevelHeartNum(69);
        GameData.SetGameSceneBackGroundIsBuy(3);
        GameData.SetCurrentGameSceneBackGround(GameData.GameSceneBackground.SceneC);
        Load();
        Assert.Equal(new[] { "100", "70", "2" }, new[] { hud.coinnum.text, hud.heartnum.text, hud.currentleveltext.text });
        Assert.Equal(0.1f, hud.levelbar.fillAmount, 3);
        Assert.Equal(new[] { false, false, true, false }, EnvironmenManager.instance.backgrounds.Select(b => b.activeSelf));
        Assert.Equal(hud.fishbuttonselect, hud.fishbutton[2].GetComponent<Image>().sprite);
        Assert.True(UnityEngine.Object.FindObjectOfType<SceneController>().interstitial.IsLoaded());
    }

    [Fact]
    public void CoinIsCreditedOnlyWhenItLands()
    {
        Load();
        CoinManager.instance.AddCoin(Vector3.zero, 30);
        Transform coin = CoinManager.instance.transform.Find("Coin");
        PlayerLoop.Run(0.9f);
        // 0.9 seconds after launch the coin is still 1 to 100 units short of the counter and
        // nothing is credited; by 1.3 seconds it has landed, paid 30 and been deactivated.
        Assert.InRange(Vector3.Distance(coin.position, hud.coinnum.transform.position), 1, 100);
        Assert.Equal("100", hud.coinnum.text);
        PlayerLoop.Run(0.4f);
        Assert.Equal("130", hud.coinnum.text);
        Assert.False(coin.gameObject.activeSelf);
    }

    [Fact]
    public void HeartsReachingTheMaximumRaiseTheLevelWithItsReward()
    {
        Load();
        // 199 plus the starting 1 triggers the rise to level 2; the bar then shows 1 of 700, so
        // the level's heart count restarts at 1 rather than carrying anything over.
        HeartManager.instance.AddHeart(Vector3.zero, 199, true);
        PlayerLoop.Run(1.1f);
        Assert.Equal(new[] { "2", "199" }, new[] { hud.currentleveltext.text, hud.heartnum.text });
        Assert.Equal(1f / 700, hud.levelbar.fillAmount, 5);
        Assert.True(hud.panelupgrade.activeSelf);
        Assert.Equal(new[] { "+100", "+20" }, new[] { hud.upgradeheart.text, hud.upgradecoin.text });
        // The +100 hearts and +20 coins shown on the panel are expected to be paid within the next
        // 4.5 seconds, after which the panel is hidden.
        PlayerLoop.Run(4.5f);
        Assert.Equal(new[] { "299", "120" }, new[] { hud.heartnum.text, hud.coinnum.text });
        Assert.Equal(1, GameData.GetLevelHeartNum());
        Assert.False(hud.panelupgrade.activeSelf);
    }

    [Fact]
    public void PromptRisesAndGoesBackToThePool()
    {
        Load();
        PromptManager.instance.AddPrompt("hello");
        Transform prompt = PromptManager.instance.transform.Find("Prompt");
        PlayerLoop.Run(1.4f);
        Assert.Equal("hello", prompt.Find("Text").GetComponent<Text>().text);
        // 1.4 seconds in, the prompt is near y 150, still short of promptend at y 300.
        Assert.InRange(prompt.position.y, 140, 160);
        PlayerLoop.Run(1.5f);
        Assert.False(prompt.gameObject.activeSelf);
        PromptManager.instance.AddPrompt("again");
        // The second prompt reuses the freed copy, so only one active Prompt exists; the inactive
        // prefab is not counted.
        Assert.Equal(new[] { prompt }, UnityEngine.Object.FindObjectsOfType<Prompt>().Select(p => p.transform));
    }

    [Fact]
    public void MenuSlidesTheButtonsOutAndBackAndIgnoresAQuickSecondClick()
    {
        GameData.SetGameSceneBackGroundIsBuy(2);
        Load();
        hud.ClickFishMenuButton();
        // The second click, on the same frame, is expected to be ignored while the slide runs.
        hud.ClickFishMenuButton();
        PlayerLoop.Run(0.7f);
        Assert.All(hud.fishbutton, b => Assert.Equal(400, b.localPosition.x));
        // The expected pattern has button 1 selected, the default background, and the Bought child
        // shown only for the unowned backgrounds 3 and 4.
        Assert.Equal(new[] { true, false, false, false }, hud.fishbutton.Select(b => b.GetComponent<Image>().sprite == hud.fishbuttonselect));
        Assert.Equal(new[] { false, false, true, true }, hud.fishbutton.Select(b => b.Find("Bought").gameObject.activeSelf));
        hud.ClickFishMenuButton();
        PlayerLoop.Run(0.7f);
        Assert.All(hud.fishbutton, b => Assert.Equal(700, b.localPosition.x));
    }

    [Fact]
    public void OwnedBackgroundShowsTheInterstitialAndIsSavedAndOneNotBoughtPrompts()
    {
        GameData.SetGameSceneBackGroundIsBuy(3);
        Load();
        InterstitialAd interstitial = UnityEngine.Object.FindObjectOfType<SceneController>().interstitial;
        hud.ChangeFishSceneBackgroud(3);
        // Choosing an owned background shows the interstitial, which clears its loaded flag.
        Assert.False(interstitial.IsLoaded());
        hud.ChangeFishSceneBackgroud(2);
        PlayerLoop.Run(0.1f);
        // An unowned pick raises a prompt with this text and changes neither the saved tag nor the
        // shown background.
        Assert.Equal("Not Purchased", PromptManager.instance.transform.Find("Prompt").Find("Text").GetComponent<Text>().text);
        Assert.Equal(3, GameData.GetCurrentGameSceneBackgroundTag());
        Assert.Equal(new[] { false, false, true, false }, EnvironmenManager.instance.backgrounds.Select(b => b.activeSelf));
    }

    [Fact]
    public void ShopFadesOutThenLoadsTheShopScene()
    {
        Load();
        hud.ButtonShop();
        PlayerLoop.Run(0.5f);
        // With the 1-second fade, the scene is unchanged half a second in; at 1.1 seconds the shop
        // has loaded and the HUD's instance reads as destroyed.
        Assert.Equal(GameData.SceneFishTank, SceneManager.GetActiveScene().name);
        PlayerLoop.Run(0.6f);
        Assert.Equal(GameData.SceneShop, SceneManager.GetActiveScene().name);
        Assert.False(UIHUD.instance);
    }

    [Fact]
    public void FreeCoinsPayWhatTheLabelSays()
    {
        GameData.AddAdsCoinNum(2);
        Load();
        // With two ads already watched the label offers 150; after the reward, 100 plus 150 gives
        // 250, and the next offer is 200, 50 more per view.
        Assert.Equal("Get 150", Label(hud.getcoin).text);
        hud.GetCoin();
        PlayerLoop.Run(2);
        Assert.Equal("250", hud.coinnum.text);
        Assert.Equal("Get 200", Label(hud.getcoin).text);
    }

    [Fact]
    public void FreeHeartsPayWhatTheLabelSays()
    {
        Load();
        Assert.Equal("Get 200", Label(hud.getheart).text);
        hud.GetHeart();
        PlayerLoop.Run(2);
        Assert.Equal("200", hud.heartnum.text);
        Assert.Equal("Get 400", Label(hud.getheart).text);
    }

    [Fact]
    public void AutoClickTapsForThirtySecondsThenOffersAgain()
    {
        Load();
        hud.ShowAutomaticClick();
        PlayerLoop.Run(15);
        Text countdown = hud.automaticclickobj.transform.Find("Num").GetComponent<Text>();
        // The countdown is checked as a string range, 14S to 15S, halfway through the 30 seconds;
        // hearts arrive at about five a second, lagging by their flight.
        Assert.InRange(countdown.text, "14S", "15S");
        Assert.InRange(hud.automaticclickbar.fillAmount, 0.45f, 0.55f);
        Assert.InRange(GameData.GetHeartNum(), 60, 75);
        PlayerLoop.Run(17);
        // After 32 seconds the taps have stopped near 150 hearts, the countdown shows 0S, and the
        // offer's Context is back while Num is hidden.
        Assert.InRange(GameData.GetHeartNum(), 145, 155);
        Assert.Equal("0S", countdown.text);
        Assert.True(hud.automaticclickobj.transform.Find("Context").gameObject.activeSelf);
        Assert.False(countdown.gameObject.activeSelf);
    }

    [Fact]
    public void BackQuitsAndSavesForTheNextStart()
    {
        string file = Path.GetTempFileName();
        PlayerPrefs.Open(file);
        Load();
        GameData.AddCoinNum(23);
        GameData.AddHeartNum(7);
        GameData.AddLevelNum(1);
        Input.Press(KeyCode.Escape);
        // Escape is seen on the next frame; the quit saves prefs to the temp file, which the
        // second Open reads back before the file is deleted.
        PlayerLoop.Run(0.1f);
        Assert.True(PlayerLoop.quit);
        PlayerPrefs.Open(file);
        File.Delete(file);
        PlayerLoop.quit = false;
        Load();
        Assert.Equal(new[] { "123", "7", "2" }, new[] { hud.coinnum.text, hud.heartnum.text, hud.currentleveltext.text });
    }

    [Fact]
    public void BackgroundIdsMapBothWaysAndUnknownTagsGiveSceneA()
    {
        for (int tag = 1; tag <= 4; tag++)
        {
            GameData.SetCurrentGameSceneBackGround(GameData.GetGameSceneBackground(tag));
            Assert.Equal(tag, GameData.GetCurrentGameSceneBackgroundTag());
        }
        Assert.Equal(GameData.GameSceneBackground.SceneA, GameData.GetGameSceneBackground(0));
        Assert.Equal(GameData.GameSceneBackground.SceneA, GameData.GetGameSceneBackground(5));
    }

    [Fact]
    public void OnlyBackgroundOneIsOwnedUntilBought()
    {
        Assert.Equal(new[] { true, false, false, false }, new[] { 1, 2, 3, 4 }.Select(GameData.GetGameSceneBackGroundIsBuy));
        GameData.SetGameSceneBackGroundIsBuy(4);
        Assert.Equal(new[] { false, true }, new[] { 3, 4 }.Select(GameData.GetGameSceneBackGroundIsBuy));
    }

    [Fact]
    public void LevelsStayAtLeastOneAndBalancesAtLeastZero()
    {
        Assert.Equal(100, GameData.GetCoinNum());
        GameData.AddLevelNum(-5);
        GameData.AddLevelHeartNum(-5);
        GameData.AddCoinNum(-500);
        GameData.AddHeartNum(-1);
        GameData.AddAdsCoinNum(-1);
        GameData.AddAdsHeartNum(-1);
        // Levels clamp at 1 and every balance at 0, however far below they are pushed.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0 }, new[] { GameData.GetLevelNum(), GameData.GetLevelHeartNum(), GameData.GetCoinNum(), GameData.GetHeartNum(), GameData.GetAdsCoinNum(), GameData.GetAdsHeartNum() });
    }

    [Fact]
    public void LevelRewardsGrowWithTheLevel()
    {
        GameData.AddLevelNum(2);
        Assert.Equal(new[] { 1200, 150, 30 }, new[] { GameData.GetLevelMaxHeartNum(), GameData.GetLevelAddHeartNum(), GameData.GetLevelAddCoinNum() });
    }

    [Fact]
    public void SoundAndMusicAreOnByDefaultOnlyOneMeansOnAndNoSoundPlaysWhileOff()
    {
        Assert.True(GameData.GetIsSound() && GameData.GetIsMusic());
        // Written straight to the key, 2 is neither 1 nor the default, so it reads as off.
        PlayerPrefs.SetInt("IsSound", 2);
        GameData.SaveIsMusic(false);
        Assert.False(GameData.GetIsSound() || GameData.GetIsMusic());
        Load();
        hud.ClickFishMenuButton();
        Assert.Null(AudioManager.instance.audiosource.lastplayed);
        GameData.SaveIsSound(true);
        hud.ClickFishMenuButton();
        Assert.Equal(AudioManager.instance.buttonclick, AudioManager.instance.audiosource.lastplayed);
    }

    [Fact]
    public void FishCountsAreKeptPerFishNameAndNeverBelowZero()
    {
        GameData.AddFishNum(0, 3);
        GameData.AddFishNum(1, -2);
        Assert.Equal(new[] { 3, 0 }, new[] { GameData.GetFishNum(0), GameData.GetFishNum(1) });
        Assert.Equal(3, PlayerPrefs.GetInt("StarfishNum", 0));
    }

    [Fact]
    public void UnityAdsStepInWhenNoVideoLoadedAndASkippedVideoGrantsNothing()
    {
        RewardBasedVideoAd.fill = false;
        Load();
        hud.GetCoin();
        PlayerLoop.Run(1.5f);
        // With no rewarded video loaded, the finished Unity Ads video pays 50 on top of the
        // starting 100.
        Assert.Equal(150, GameData.GetCoinNum());
        Advertisement.result = ShowResult.Skipped;
        hud.GetHeart();
        PlayerLoop.Run(1.5f);
        Assert.Equal(new[] { 0, 0 }, new[] { GameData.GetHeartNum(), GameData.GetAdsHeartNum() });
    }
}
