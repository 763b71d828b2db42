/*
 * Builds a grid of selectable teams, each with two players picked at random, and starts a
 * 15-second countdown toward the match. When the countdown runs out or StartGame is called, the
 * chosen teams go to the selection manager and the match scene loads. An opponent team is
 * preselected, and if the player picks nothing a random team is used for them. In multiplayer the
 * random generator is seeded from the shared Nemesis seed before each shuffle, so the same seed
 * gives the same picks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
public class QuickTeamSelection : MonoBehaviour
{
	public GameObject	QuickTeamItemPrefab;
	public QuickTeamSelected	team1;
	public QuickTeamSelected	team2;

	private QuickTeamItem randomTeamItem;

	private List<QuickTeamItem>	teamItems;

	public Text selectText;

	public Text countdownText;

	public int seed;

	private float countdown = 15f;

	public bool hasBegan = false;

	public GameObject mainPanel;

	public GameObject startButton;

	// Use this for initialization
	void Start ()
	{
		Load();
	}

	public void Load()
	{
		hasBegan = true;
		mainPanel.SetActive(true);
		startButton.SetActive(false);
		TeamConfig	teamConfig = TeamConfig.LoadResources();
		PlayerConfig	playerConfig = PlayerConfig.LoadResources();

		List<BasketballTeam> teams = teamConfig.GetNormalCampaignTeam;
		teams.Sort( delegate(BasketballTeam a, BasketballTeam b)
		           	{
			return a.TeamID.CompareTo(b.TeamID);
		});

		teamItems = new List<QuickTeamItem>();
		for(int i = 0, imax = teams.Count; i < imax; i++)
		{
			GameObject go = Instantiate(QuickTeamItemPrefab);
			teamItems.Add(go.GetComponent<QuickTeamItem>());
			go.transform.SetParent(mainPanel.transform);
			go.transform.localScale = Vector3.one;

			// Six items per row, 140 apart horizontally and 120 apart vertically; for example i =
			// 7 gives row 1, column 1, at (-220, -120).
			float posX = -360 + 140 * (i % 6);
			float posY = 0 - 120 * (i / 6);
			go.GetComponent<RectTransform>().anchoredPosition = new Vector2(posX, posY);

			List<BasketPlayer>	players = playerConfig.GetPlayersOfTeamForNemesis(teams[i].TeamID);
			if(Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER && NemesisPHSlam.instance != null) {
				// Reseeding before each team's shuffle makes every shuffle start from the same
				// state, so the order depends only on the seed and the list.
				UnityEngine.Random.seed = Nemesis.Data.RandomSeed;
			}
			players.Shuffle();
			// Each team needs at least two players here, since the first two after the shuffle are
			// taken.
			teamItems[i].Load(teams[i], players[0], players[1]);
			teamItems[i].onClick = OnQuickTeamItemClick;
			go.SetActive(true);
		}
		if(Nemesis.Data.GameMode == Nemesis.Data.NemesisGameMode.MULTIPLAYER && NemesisPHSlam.instance != null) {
			UnityEngine.Random.seed = Nemesis.Data.RandomSeed;
		}
		// After the shuffle, the first item becomes the fallback team for team1 and the second is
		// loaded into team2 without a transition, so the two differ; the list is then sorted back
		// by TeamID.
		teamItems.Shuffle();
		randomTeamItem = teamItems[0];
		team1.gameObject.SetActive(false);
		LoadTeam(team2, teamItems[1], false);
		teamItems.Sort( delegate(QuickTeamItem a, QuickTeamItem b)
		                {
			return a.team.TeamID.CompareTo(b.team.TeamID);
		});

		Resources.UnloadAsset(teamConfig);
		Resources.UnloadAsset(playerConfig);
	}

	void Update()
	{
		if(!hasBegan) return;
		countdown -= Time.deltaTime;
		if(countdown > 0) {
			// Shows the whole seconds rounded up, so 14.3 shows 15 and 0.2 shows 1.
			countdownText.text = ((int)countdown + 1).ToString();	
		} else {
			countdownText.text = "0";
			StartGame();
		}
	}

	public void StartGame()
	{
		// Clearing hasBegan stops Update, so the countdown cannot start the game a second time.
		hasBegan = false;
		// If the player never clicked a team, the random fallback chosen in Load is used.
		if(team1.teamItem == null) {
			team1.teamItem = randomTeamItem;
		}
		TeamPlayerSelectionManager.Instance.SetTeam1(team1.teamItem.team, team1.teamItem.player1, team1.teamItem.player2);
		TeamPlayerSelectionManager.Instance.SetTeam2(team2.teamItem.team, team2.teamItem.player1, team2.teamItem.player2);
		if(NemesisPHSlam.IsActivated())
		{
			NemesisPHSlam.instance.SetTeamName(team1.teamItem.team.displayName);
		}
		BSGameplaySettings.difficulty_level = 1;
		BSGameplaySettings.game_time_index = 0;
		BSGameManager.Reset();
		SceneLoader.showAd = false;
		SceneLoader.tapToStart = false;
		SceneLoader.LoadScene("Test_101");
	}
	
	public void OnQuickTeamItemClick(QuickTeamItem teamItem)
	{
		// Team2's team cannot be picked, so the two sides never play the same team.
		if(teamItem == team2.teamItem) return;
		LoadTeam(team1, teamItem);
		startButton.SetActive(true);
	}

	public void LoadTeam(QuickTeamSelected teamSelected, QuickTeamItem teamItem, bool withTransition = true)
	{
		if(!teamSelected.gameObject.activeSelf) {
			teamSelected.gameObject.SetActive(true);
		}

		// The item held before is deselected first, so only the current choice stays marked.
		if(teamSelected.teamItem != null)
		{
			teamSelected.teamItem.WillSelect(false);
		}
		teamItem.WillSelect(true);
		teamSelected.Load(teamItem, withTransition);
	}
}
