/*
 * Shows a random player's portrait, picked on Awake and again each time the object is enabled. The
 * pick is redrawn while it equals the paired other component's index, its portrait sprite fails to
 * load, or the player is not a starter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RandomPlayer : MonoBehaviour {
    PlayerConfig playerConfig;
    List<BasketPlayer> players;
    public RandomPlayer other;
    public int currentIndex;

    void Awake() {
        this.playerConfig = Resources.Load("Players/Players") as PlayerConfig;
        this.players = playerConfig.basketplayers;
        GenerateRandomplayerPortrait();
    }

    void OnEnable() {
        GenerateRandomplayerPortrait();
    }

    public void GenerateRandomplayerPortrait(){
		int randomCharIndex = UnityEngine.Random.Range (0, players.Count);
		// Integer Random.Range excludes the max, so indices stay within 0..Count-1; other must be
		// assigned.
		while(randomCharIndex == other.currentIndex){
			randomCharIndex = UnityEngine.Random.Range (0, players.Count);
		}
        currentIndex = randomCharIndex;
		BasketPlayer player = players [currentIndex];
		if (player != null) {
			//load image
			Image image = GetComponent<Image>();
			string teamLoc = player.teams[0].portraitLocation;

            // Assigns the sprite and tests it in one step; a missing portrait starts a fresh
            // recursive pick.
            if ((image.sprite = Resources.Load<Sprite>(teamLoc)) == null) {
                GenerateRandomplayerPortrait();
                return;
            }
		}
        if (!player.isStarter) {
            GenerateRandomplayerPortrait();
            return;
        }
	}
}
