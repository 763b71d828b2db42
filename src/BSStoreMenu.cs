/*
 * Drives the in-game store screen, reached through a lazily found scene singleton. Show opens the
 * panel, loads the category menu and drops in the logo with a tween. Back first leaves the item
 * menu for the category menu, and on a second call closes the store and clears both menus'
 * contents and caches. The same component shows a loading label scaled by progress, animates two
 * decorative shine sprites, forwards purchases, and offers test actions that fake campaign
 * results, grant gems or jump to the championship scene.
 */
using UnityEngine;
using System;
using CompleteProject;
using UnityEngine.UI;

public class BSStoreMenu : MonoBehaviour {
	private static BSStoreMenu _instance;
	public GameObject storePanel;
	public GameObject logoImageObject;
	public BSStoreCategoryMenu categoryMenu;
	public BSStoreItemMenu itemMenu;
	public GameObject infoPanel;

	public Text loadingText;
	private float maxLoading;
	private float currentLoading;

    public RectTransform infoShineTop;
    public RectTransform infoShineBottom;

    public string storeIdentifier = "com.renrivik.pbaslam";
    private float shineInterval = 10f;

    /// <summary>
    /// Searches the scene only while the cached reference is missing, so later calls are cheap; if
    /// none exists it logs and returns null.
    /// </summary>
    public static BSStoreMenu Instance (){
        if (!_instance) {
            _instance = FindObjectOfType (typeof(BSStoreMenu)) as BSStoreMenu;
            if (!_instance)
                BSDebugger.Log ("There needs to be one active BSStoreMenu script on a GameObject in your scene.");
        }
        return _instance;
    }

    /// <summary>
    /// Returns false when no instance exists, letting callers react instead of failing on a null
    /// reference.
    /// </summary>
    public static bool Show(){
    	if(Instance() != null){
    		Instance().Display();
    		return true;
    	}
    	
    	return false;
    }

    void Awake(){
    	storeIdentifier = "com.renrivik.phslam";
        // Picks a random value from 7 to 14.
        shineInterval = UnityEngine.Random.value * 7f + 7f;
    }

    void OnDestroy(){
        // Clears the cache so the next Instance call searches the scene again instead of holding a
        // destroyed object.
        _instance = null;
    }

    public void Display(){
    	storePanel.SetActive(true);
    	categoryMenu.Load();
    	// Update switches this back off on the next frame, so enabling here lets Update run only
    	// once per Display.
    	enabled = true;
    	ShakeLogo();
    }

    void ShakeLogo(){
    	RectTransform logoImageRect = logoImageObject.GetComponent<RectTransform>();
    	// setIsFrom makes the logo start 400 units up at (0, 400) and spring back to its current
    	// anchored position over one second.
    	Tween logoTween = new Tween(logoImageRect, 1, new TweenConfig()
            .vector2Prop("anchoredPosition", new Vector2(0, 400)).setIsFrom().setEaseType(EaseType.ElasticOut));
    	Go.addTween(logoTween);
    }

    void Update(){
    	enabled = false;
    }

    void PlayInfoShineTween()
    {
    }

    void PlayShineTweenTop(float height)
    {
        // Stops any earlier run on this sprite so restarting does not stack tweens.
        Go.killAllTweensWithTarget(infoShineTop);

        // Dividing by 2 and multiplying by 2 gives back the height, so a height of 100 places the
        // shine at y = 100.
        float startPosY = height / 2 * 2;
        infoShineTop.anchoredPosition = new Vector2(-440, startPosY);
        infoShineTop.localScale = Vector3.zero;

        var positionTween = new Tween(infoShineTop, 4, new TweenConfig().vector2Prop("anchoredPosition", new Vector2(440, startPosY)).setEaseType(EaseType.SineOut));
        var scaleUpTween = new Tween(infoShineTop, 3f, new TweenConfig().scale(0.6f));
        var scaleDownTween = new Tween(infoShineTop, 1f, new TweenConfig().scale(0f));
        var rotationTween = new Tween(infoShineTop, 4, new TweenConfig().localEulerAngles(Vector3.forward * 900).setEaseType(EaseType.SineOut));

        TweenFlow flow = new TweenFlow();
        flow.autoRemoveOnComplete = true;
        // Timeline: from 0.5 s the sprite slides across and spins 900 degrees (two and a half
        // turns) until 4.5 s, grows to 0.6 until 3.5 s, and shrinks to zero from 3 s to 4 s.
        flow.insert(0.5f, positionTween).insert(0.5f, rotationTween).insert(0.5f, scaleUpTween).insert(3f, scaleDownTween);
        flow.play();
    }

    void PlayShineTweenBottom(float height)
    {
        Go.killAllTweensWithTarget(infoShineBottom);

        // Mirrors the top shine below center with a 5 unit lift, so a height of 100 gives y = -95,
        // and it travels right to left.
        float startPosY = -height / 2 * 2 + 5;
        infoShineBottom.anchoredPosition = new Vector2(440, startPosY);
        infoShineBottom.localScale = Vector3.zero;

        var positionTween = new Tween(infoShineBottom, 4f, new TweenConfig().vector2Prop("anchoredPosition", new Vector2(-440  , startPosY)).setEaseType(EaseType.SineOut));
        var scaleUpTween = new Tween(infoShineBottom, 3f, new TweenConfig().scale(0.6f));
        var scaleDownTween = new Tween(infoShineBottom, 1f, new TweenConfig().scale(0f));
        var rotationTween = new Tween(infoShineBottom, 4, new TweenConfig().localEulerAngles(Vector3.forward * -900).setEaseType(EaseType.SineOut));

        TweenFlow flow = new TweenFlow();
        flow.autoRemoveOnComplete = true;
        flow.insert(0.5f, positionTween).insert(0.5f, rotationTween).insert(0.5f, scaleUpTween).insert(3f, scaleDownTween);
        flow.play();
    }
    /// <summary>
    /// Clears the user data and the item config and its cache, then reloads the categories.
    /// </summary>
    public void Reset()
    {
        UserModel.instance.Reset();
        itemMenu.Hide();
        categoryMenu.itemConfig = null;
        ItemConfig.ClearCache();
        categoryMenu.Load();
    }

    public void Back()
    {
        // Stops coroutines started on this component before the menus are torn down.
        StopAllCoroutines();

    	// Two-level back: an open item menu returns to the category list, otherwise the whole
    	// store closes.
    	if(itemMenu.gameObject.activeSelf)
    	{
    		itemMenu.Hide();
            categoryMenu.Load();
            UserModel.instance.SaveLocal(null);
    	}
    	else
    	{
    		storePanel.SetActive(false);
    		categoryMenu.Hide();
    		categoryMenu.contentPanel.ClearContents();
    		categoryMenu.contentPanel.ClearCache();
    		itemMenu.contentPanel.ClearContents();
    		itemMenu.contentPanel.ClearCache();
    		GameObject.Destroy(categoryMenu.itemConfig);
            ItemConfig.ClearCache();
    		enabled = false;
            UserModel.instance.SaveLocal(null);
        }
    }

    public void TestCampaignWin()
    {
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            MatchInfo matchInfo = new MatchInfo();
            // Fakes a 99 to 0 result for the campaign flow before loading the result scene.
            matchInfo.teamAScore = 99;
            matchInfo.teamBScore = 0;
            CampaignManager.instance.matchInfo = matchInfo;

            SceneLoader.LoadScene("ScreenTest");
        }
        else
        {
            ModalPanel.Show("NOT CAMPAIGN MODE", null, null, null, null, "OKI", null, null, string.Empty, string.Empty);
        }
    }

    public void TestCampaignLose()
    {
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            MatchInfo matchInfo = new MatchInfo();
            // Fakes a 0 to 45 loss.
            matchInfo.teamAScore = 0;
            matchInfo.teamBScore = 45;
            CampaignManager.instance.matchInfo = matchInfo;

            SceneLoader.LoadScene("ScreenTest");
        }
        else
        {
            ModalPanel.Show("NOT CAMPAIGN MODE", null, null, null, null, "OKI", null, null, string.Empty, string.Empty);
        }
    }

    public void TestEarnGem()
    {
        UserModel.instance.gems.Earn(100);
        UserModel.instance.SaveLocal(null);
    }

    public void TestGameReward()
    {
        if (ScreenManagerSingleton.Instance.isOnCampaignMode)
        {
            var campaign = CampaignManager.instance;
            var team = campaign.CurrentTeam;
            var conference = campaign.GetInprogressConference(campaign.CurrentTeamData);

            // Stays NONE when the in-progress conference matches none of the branches below.
            var conference_reward = CupType.NONE;

            if (conference.conference == Conference.ASIA)
            {
                conference_reward = CupType.ALLFILIPINO_CUP;
            }
            else if (conference.conference == Conference.Commisioner)
            {
                conference_reward = CupType.COMMISSIONERS_CUP;
            }
            else if (conference.conference == Conference.Governors)
            {
                conference_reward = CupType.GOVERNORS_CUP;
            }
            else if (conference.conference == Conference.Renrivik)
            {
                conference_reward = CupType.RENRIVIK_CUP;
            }
            else if (conference.conference == Conference.Christmas)
            {
                conference_reward = CupType.CHRISTMAS_CUP;
            }

            int currentDifficultyLevel = BSGameplaySettings.campaign_difficulty_level;
            ChampionSceneController.Setup(conference_reward, currentDifficultyLevel, team);
            // The team's data is reset after ChampionSceneController.Setup has been given the
            // team.
            campaign.ResetTeamData(team);

            ScreenManagerSingleton.Instance.screenState = ScreenManagerSingleton.ScreenState.TitleScreen;
            SceneLoader.showAd = false;
            SceneLoader.tapToStart = false;
            // Loads the scene directly after clearing the ad and tap-to-start flags on
            // SceneLoader.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Championship_scene");
        }
        else
        {
            ModalPanel.Show("NOT CAMPAIGN MODE", null, null, null, null, "OKI", null, null, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Must be called with a positive maximum before ShowLoading or IncreaseLoading, since the
    /// ratio divides by it; it also restarts progress at zero.
    /// </summary>
    public void SetMaxLoading(float max)
    {
        maxLoading = max;
        currentLoading = 0;
    }

    public void ShowLoading()
    {
        loadingText.gameObject.SetActive(true);
        UpdateLoadingText();
    }

    public void IncreaseLoading(float amount)
    {
        currentLoading += amount;
        UpdateLoadingText();
    }

    public void HideLoading()
    {
        loadingText.gameObject.SetActive(false);
    }

    void UpdateLoadingText()
    {
        // For example max 4 and current 1 give ratio 0.25, text "Loading" over "25", and a label
        // at quarter scale.
        float ratio = currentLoading / maxLoading;

        loadingText.text = "Loading\n" + Mathf.RoundToInt((ratio * 100));
        loadingText.rectTransform.localScale = Vector3.one * ratio;
    }

    public void BuyItemByCode(ShopProductID shopProductID)
    {
        Purchaser.Instance.BuyConsumable(shopProductID);
    }
}
