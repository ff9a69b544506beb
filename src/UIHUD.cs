/*
 * Runs the main game HUD: it shows the level, coin and heart counts, slides the background-picker
 * menu in and out, plays the level-up reward panel, and offers three rewarded-video buttons (free
 * coins, free hearts, 30 seconds of automatic clicking). Rewarded videos come from Google Mobile
 * Ads when one is loaded, otherwise from Unity Ads. The ischeck flags let Update poll ad
 * readiness, and they are re-armed after each reward, close or automatic-click session. The
 * isgetCoin, isgetHeart and IsAutomaticVideoShow flags are set when a video starts, so the reward
 * callback knows what to grant.
 */
using UnityEngine;
using System.Collections;
using Lean.Localization;
using GoogleMobileAds.Api;
using  UnityEngine.Advertisements;
using UnityEngine.UI;
using DG.Tweening;

public class UIHUD : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts can reach the HUD. A later instance overwrites an earlier one.
    /// </summary>
    public static UIHUD instance;

    SceneController sceneController;


    /// <summary>
    /// Taken from RewardBasedVideoAd.Instance in Start. It stays null before then, so checks that
    /// run earlier fall back to Unity Ads alone.
    /// </summary>
    GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;

    public UnityEngine.UI.Text currentleveltext;//当前关卡
    public UnityEngine.UI.Text coinnum;//硬币
    public UnityEngine.UI.Text heartnum;//爱心
    public UnityEngine.UI.Image levelbar;//经验条

    public Transform[] fishbutton;//鱼菜单
    public Sprite fishbuttonnormal;//鱼菜单背景
    public Sprite fishbuttonselect;//鱼菜单选中背景
    public Transform startfishbuttonposition;//开始显示的位置
    public Transform movefishbuttonposition;//限制移动的位置
    public Transform fishmenubutton;//鱼菜单按钮
    bool IsShowFishButton;//是否显示鱼菜单

    bool IsFishMenuLocked;//是否锁定鱼菜单按钮

    public GameObject panelupgrade;//升级面板
    public Text upgradeheart;//升级奖励爱心
    public Text upgradecoin;//升级奖励硬币

    public GameObject getcoin;//看视频硬币获取按钮
    bool isgetCoin;
    /// <summary>
    /// Base coin reward for a video. The shown amount is VideoCoinNum + VideoCoinNumAdd * ads
    /// already watched for coins, e.g. 50 + 50 * 2 = 150 on the third video.
    /// </summary>
    int VideoCoinNum = 50;

    public GameObject getheart;//看视频爱心获取按钮
    bool isgetHeart;
    /// <summary>
    /// Base heart reward. It grows the same way: 200 + 200 * GameData.GetAdsHeartNum(), e.g. 600
    /// after two earlier heart videos.
    /// </summary>
    int VideoHeartNum = 200;

    public GameObject automaticclickobj;
    public Image automaticclickbar;//自动点击条
    bool IsAutomaticVideoShow;

    int VideoCoinNumAdd = 50;//看视频给硬币数量增加
    int VideoHeartNumAdd = 200;//看视频给爱心数量增加

    /// <summary>
    /// While true, the matching Check method queries ad readiness each frame. It goes false once
    /// the button is shown and is set back to true after a reward, an ad close or the end of an
    /// automatic-click session.
    /// </summary>
    bool ischeckcoin=true;
    bool ischeckheart = true;
    bool ischeckautimaticclick = true;

    /// <summary>
    /// Seconds elapsed in the current automatic-click session, advanced in 0.2 s steps by
    /// AutomaticClick30S.
    /// </summary>
    float timeadd;//自动点击的时间
    bool IsAutomaticClicking;
    void Awake()
    {
        // Found in Awake so it is ready before Start and before any button handler uses it for
        // interstitials or scene loading.
        sceneController = FindObjectOfType<SceneController>();
        instance = this;
    }
    void Start()
    {

        CheckGetCoinVisible();
        CheckGetHeartVisible();
        CheckAutimaticClcickVisible();

        ChangeCoinNum();
        ChangeHeartNum();
        // Passes true so the saved background is applied at startup without showing an
        // interstitial.
        ChangeFishSceneBackgroud(GameData.GetCurrentGameSceneBackgroundTag(),true);
        ChangeCurrentLevel();


        //激励广告
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Rewarded and closed are the only AdMob events this HUD listens to. OnDestroy removes
        // both handlers again.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        // Loads the first video. After that, each close in HandleRewardBasedVideoClosed requests
        // the next one.
        RequestRewardBasedVideo();

    }


    private void RequestRewardBasedVideo()
    {
        Debug.Log("============RequestRewardBasedVideo================");


        //正式发布广告
        string rewardUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";


       AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardUnitId);
    }



    void OnDestroy()
    {
        // The ad object comes from the shared Instance, so the handlers are removed here to stop
        // it calling into a destroyed HUD.
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
    }

    /// <summary>
    /// Called by AdMob when the user earns the reward. If the video was started from
    /// ShowAutomaticClick, it starts the click session; otherwise it grants the coin or heart
    /// reward.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

        //领取奖励

        if (IsAutomaticVideoShow)
        {
            IsAutomaticVideoShow = false;
            BeginAutomaticClick();
        }
        else
        {
            BeginReward();
        }

    }

    void BeginReward()
    {
        StartCoroutine(AddReaward());
    }

    /// <summary>
    /// Waits 0.5 s, then grants whichever of coins or hearts was requested, using the count before
    /// AddAdsCoinNum/AddAdsHeartNum raise it. For example, with 1 earlier coin video, 100 coins are
    /// given and the count becomes 2. The manager null checks only skip the visual add; the ad
    /// counter still rises.
    /// </summary>
    IEnumerator AddReaward()
    {
        yield return new WaitForSeconds(0.5f);

        if (isgetCoin)
        {
            isgetCoin = false;
            if (CoinManager.instance)
            {
                CoinManager.instance.AddCoin(Vector3.zero, VideoCoinNum + VideoCoinNumAdd * GameData.GetAdsCoinNum());
            }
            GameData.AddAdsCoinNum(1);
        }
        if (isgetHeart)
        {
            isgetHeart = false;
            if (HeartManager.instance)
            {
                HeartManager.instance.AddHeart(Vector3.zero, VideoHeartNum + VideoHeartNumAdd * GameData.GetAdsHeartNum(), true);
            }
            GameData.AddAdsHeartNum(1);
        }
        // Re-arms all three buttons so the next Update shows them again with the new reward
        // amounts.
        ischeckcoin = true;
        ischeckheart = true;
        ischeckautimaticclick = true;
    }
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {



        print("HandleRewardBasedVideoClosed event received");
        // Loads the next video, because a shown rewarded ad must be requested again before
        // IsLoaded becomes true.
        RequestRewardBasedVideo();
        if (IsAutomaticVideoShow)
        {
            IsAutomaticVideoShow = false;
        }

        ischeckcoin = true;
        ischeckheart = true;
        ischeckautimaticclick = true;
    }


    void Update()
    {
        CheckGetCoinVisible();
        CheckGetHeartVisible();
        CheckAutimaticClcickVisible();

        // On Android the back button arrives as Escape, so pressing it quits the app.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();

    }


    //改变当前关卡
    public void ChangeCurrentLevel()
    {
        currentleveltext.text = GameData.GetLevelNum().ToString();
    }
    //改变当前硬币
    public void ChangeCoinNum()
    {
        coinnum.text = GameData.GetCoinNum().ToString();
    }
    //改变当前爱心
    public void ChangeHeartNum()
    {
        heartnum.text = GameData.GetHeartNum().ToString();
        // The cast to float keeps the division from being integer division, e.g. 30 / 120 gives
        // 0.25 instead of 0.
        levelbar.fillAmount = (float)GameData.GetLevelHeartNum() / GameData.GetLevelMaxHeartNum();
       
    }


    public void ChangeBackGround(int scenenametag)
    {
        AudioManager.PlayButtonClick();
        // Saves the choice before refreshing the buttons, because ChangeFishTankBg reads the
        // current tag from GameData to pick the selected sprite.
        GameData.SetCurrentGameSceneBackGround(GameData.GetGameSceneBackground(scenenametag));
        EnvironmenManager.instance.ChangeBackGround(scenenametag);
        ChangeFishTankBg();
    }

    public void ChangeFishSceneBackgroud(int scenenametag)
    {
        ChangeFishSceneBackgroud(scenenametag,false);
    }
    public void ChangeFishSceneBackgroud(int scenenametag,bool is_firstload)
    {
        if (GameData.GetGameSceneBackGroundIsBuy(scenenametag))
        {
            if (is_firstload)
            {
                ChangeBackGround(scenenametag);
            }
            else
            {
                // When the background is changed from the menu, an AdMob interstitial is shown if
                // loaded; otherwise the default Unity Ads placement is shown if ready. The
                // background changes either way.
                if (sceneController.interstitial != null && sceneController.interstitial.IsLoaded())
                {
                    sceneController.interstitial.Show();
                }
                else
                {
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                        UnityEngine.Advertisements.Advertisement.Show();
                }
                ChangeBackGround(scenenametag);
            }
        }
        else
        {
            // Unpurchased backgrounds only show a localized prompt; nothing is saved or changed.
            PromptManager.instance.AddPrompt(LeanLocalization.GetTranslationText("Not Purchased"));
        }
    }

    public void ChangeFishTankBg()
    {
        // Button i stands for background tag i + 1. Its "Bought" child is shown only while that
        // background is not purchased, and only the current purchased one gets the selected
        // sprite.
        for (int i = 0; i < fishbutton.Length; i++)
        {
            if (GameData.GetGameSceneBackGroundIsBuy(i + 1))
            {
                fishbutton[i].transform.Find("Bought").gameObject.SetActive(false);

                if (GameData.GetCurrentGameSceneBackgroundTag() == i + 1)
                {
                    fishbutton[i].GetComponent<Image>().sprite = fishbuttonselect;
                }
                else
                {
                    fishbutton[i].GetComponent<Image>().sprite = fishbuttonnormal;
                }
            }
            else
            {
                fishbutton[i].transform.Find("Bought").gameObject.SetActive(true);
            }
           
        }

    }

    //点击鱼菜单
    public void ClickFishMenuButton()
    {
        AudioManager.PlayButtonClick();
        // While the lock is set, clicks are ignored until WaitToCanClickFishMenu clears it 0.4s
        // later. Invoke finds that method by its name string.
        if (IsFishMenuLocked)
            return;
        IsFishMenuLocked = true;
        if (IsShowFishButton)
        {
            HideFishButton();
        }
        else
        {
            ChangeFishTankBg();
            ShowFishButton();
        }

        // Clears the lock after 0.4 s, so rapid clicks cannot start a new slide while one is
        // running.
        Invoke("WaitToCanClickFishMenu",0.4f);
    }

    //防止外快速点击方法
    void WaitToCanClickFishMenu()
    {
        IsFishMenuLocked = false;
    }

    //执行显示菜单
    void ShowFishButton()
    {
        IsShowFishButton = true;
        for (int i = 0; i < fishbutton.Length; i++)
        {
            // Completes any running slide first, so a new slide starts from that slide's end
            // position instead of from the middle.
            fishbutton[i].DOKill(true);
            // Each button starts 0.1 s after the one before and takes 0.3 s, e.g. the fourth
            // button starts at 0.3 s and arrives at 0.6 s.
            fishbutton[i].DOLocalMoveX(movefishbuttonposition.transform.localPosition.x,0.3f).SetDelay( i * 0.1f);
        }
    }

    //执行隐藏菜单
    void HideFishButton()
    {
        IsShowFishButton = false;
        for (int i = 0; i < fishbutton.Length; i++)
        {
            fishbutton[i].DOKill(true);
            fishbutton[i].DOLocalMoveX(startfishbuttonposition.transform.localPosition.x, 0.3f).SetDelay( i * 0.1f);
        }
    }



    //升级
    //显示升级面板
    public void ShowPanelUpgrade()
    {
        panelupgrade.SetActive(true);
        // Starts from scale zero, so the 0.6 s DOScale grows the panel in. Rewards are added 0.8 s
        // later, the shrink starts 3 s after that, and the panel is turned off after a further 0.6
        // s, 4.4 s in total.
        panelupgrade.transform.Find("Main").localScale = Vector3.zero;
        upgradeheart.text = "+" + GameData.GetLevelAddHeartNum().ToString();
        upgradecoin.text = "+" + GameData.GetLevelAddCoinNum().ToString();
        panelupgrade.transform.Find("Main").DOScale(Vector3.one,0.6f);
        AudioManager.PlayShowUpgrde();
        Invoke("WaitToShowPanelAddEffect",0.8f);
    }
    //显示动画
    void WaitToShowPanelAddEffect()
    {
        // Adds the same level-up amounts that ShowPanelUpgrade printed on the panel.
        HeartManager.instance.AddHeart(Vector3.zero, GameData.GetLevelAddHeartNum(), false);
        CoinManager.instance.AddCoin(Vector3.zero, GameData.GetLevelAddCoinNum());
        Invoke("WaitToShowPanelUpgradeEffect",3f);
    }
    //关闭面板
    void WaitToShowPanelUpgradeEffect()
    {
        panelupgrade.transform.Find("Main").DOScale(Vector3.zero, 0.6f);
        Invoke("WaitToClosePanelUpgrade", 0.6f);
    }

    void WaitToClosePanelUpgrade()
    {
        panelupgrade.SetActive(false);
    }




        //点击商店
    public void ButtonShop()
    {
        AudioManager.PlayButtonClick();
        if (sceneController)
        {
            sceneController.FadeAndLoadScene(GameData.SceneShop);
        }
    }


   


   

    //免费硬币
    //检测是否有免费硬币
    public void CheckGetCoinVisible()
    {
        if (ischeckcoin)
        {
            // A button is offered if either network has a video ready. If none is ready, the
            // button stays hidden and the flag stays true, so the check repeats next frame.
            if ((rewardBasedVideo != null && rewardBasedVideo.IsLoaded())|| Advertisement.IsReady("rewardedVideo"))
            {
                ischeckcoin = false;
                //广告
                getcoin.SetActive(true);
                // The label shows the amount AddReaward or HandleShowResult will grant now, using
                // the current ad count.
                getcoin.transform.Find("Bought").Find("Video").GetComponent<Text>().text = LeanLocalization.GetTranslationText("Get") + " " + (VideoCoinNum + VideoCoinNumAdd * GameData.GetAdsCoinNum()).ToString();
            }
            else
            {
                getcoin.SetActive(false);
            }
        }
    }

    //获取硬币
    public void GetCoin()
    {
        // Uses AdMob first. Its reward arrives through HandleRewardBasedVideoRewarded, and
        // clearing IsAutomaticVideoShow there makes that handler grant coins, not a click session.
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            isgetHeart = false;
            isgetCoin = true;
            IsAutomaticVideoShow = false;
        }
        else
        {
            // The Unity Ads path reports back through HandleShowResult, which reads isgetCoin and
            // isgetHeart.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowRewardedVideo();
                isgetHeart = false;
                isgetCoin = true;
            }
        }
    }





    //免费爱心
    //检测是否有免费爱心
    public void CheckGetHeartVisible()
    {
        if (ischeckheart)
        {
            if ((rewardBasedVideo != null && rewardBasedVideo.IsLoaded()) || Advertisement.IsReady("rewardedVideo"))
            {
                ischeckheart = false;
                //广告
                getheart.SetActive(true);
                getheart.transform.Find("Bought").Find("Video").GetComponent<Text>().text = LeanLocalization.GetTranslationText("Get") + " " + (VideoHeartNum + VideoHeartNumAdd * GameData.GetAdsHeartNum()).ToString();
            }
            else
            {
                getheart.SetActive(false);
            }
        }
    }

    //获取爱心
    public void GetHeart()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            isgetHeart = true;
            isgetCoin = false;
            IsAutomaticVideoShow = false;
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowRewardedVideo();
                isgetHeart = true;
                isgetCoin = false;
            }
        }
    }

    void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Grants a reward only when the video finished; a skip or failure only logs. The reward
    /// formula and counter update match AddReaward, but here they are applied at once with no 0.5 s
    /// delay.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (isgetCoin)
            {
                ischeckcoin = true;
                ischeckheart = true;
                ischeckautimaticclick = true;
                isgetCoin = false;
                if (CoinManager.instance)
                {
                    CoinManager.instance.AddCoin(Vector3.zero, VideoCoinNum + VideoCoinNumAdd * GameData.GetAdsCoinNum());
                }
                GameData.AddAdsCoinNum(1);
            }
            if (isgetHeart)
            {
                ischeckcoin = true;
                ischeckheart = true;
                ischeckautimaticclick = true;
                isgetHeart = false;
                if (HeartManager.instance)
                {
                    HeartManager.instance.AddHeart(Vector3.zero, VideoHeartNum + VideoHeartNumAdd * GameData.GetAdsHeartNum(), true);
                }
                GameData.AddAdsHeartNum(1);
            }
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    

    //自动点击30秒 	
    public void CheckAutimaticClcickVisible()
    {
        // Skipped during a click session, so the countdown shown in "Num" is not replaced by the
        // offer text.
        if (ischeckautimaticclick && !IsAutomaticClicking)
        {
            if ((rewardBasedVideo != null && rewardBasedVideo.IsLoaded()) || Advertisement.IsReady("rewardedVideo"))
            {
                ischeckautimaticclick = false;
                automaticclickobj.SetActive(true);

                automaticclickobj.transform.Find("Num").gameObject.SetActive(false);
                automaticclickobj.transform.Find("Context").gameObject.SetActive(true);
            }
            else
            {
                automaticclickobj.SetActive(false);
            }
        }
    }

    public void ShowAutomaticClick()
    {
        // Prevents a second video or an overlapping session while one is running.
        if (IsAutomaticClicking)
            return;
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            // Set before Show, so the AdMob reward handler starts a click session instead of
            // granting coins or hearts.
            IsAutomaticVideoShow = true;
            isgetHeart = false;
            isgetCoin = false;
            rewardBasedVideo.Show();
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowRewardedVideoAutomaticClick();
            }
        }
    }

    void ShowRewardedVideoAutomaticClick()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResultAutomaticClick;

        Advertisement.Show("rewardedVideo", options);
    }
    /// <summary>
    /// Unity Ads counterpart of the AdMob automatic-click path: only a finished video starts the
    /// session.
    /// </summary>
    void HandleShowResultAutomaticClick(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            BeginAutomaticClick();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }



    void BeginAutomaticClick()
    {
        // Resets the timer and switches the widget from the offer text to the countdown before the
        // coroutine starts.
        timeadd = 0;
        IsAutomaticClicking = true;
        automaticclickobj.transform.Find("Num").gameObject.SetActive(true);
        automaticclickobj.transform.Find("Context").gameObject.SetActive(false);
        StartCoroutine(AutomaticClick30S());
    }


    IEnumerator AutomaticClick30S()
    {
       
        // Runs about 150 ticks of 0.2 s, one automatic click each. At timeadd = 6, for example,
        // the bar is 1 - 6 / 30 = 0.8 and the label reads "24S".
        while (timeadd <= 30)
        {
            yield return new WaitForSeconds(0.2f);
            timeadd += 0.2f;
            automaticclickbar.fillAmount = 1f - (timeadd / 30);
            automaticclickobj.transform.Find("Num").GetComponent<Text>().text = ((int)(30 - timeadd)).ToString()+"S";
            TouchManager.instance.BeginToAutimaticClcick();  

        }

        // Ending the session re-arms all three ad buttons and restores the offer text.
        IsAutomaticClicking = false;
        ischeckcoin = true;
        ischeckheart = true;
        ischeckautimaticclick = true;

        automaticclickobj.transform.Find("Num").gameObject.SetActive(false);
        automaticclickobj.transform.Find("Context").gameObject.SetActive(true);

    }

}
