/*
 * Keeps the player's coin total as one integer preference; the increment reads the total and
 * writes back the sum.
 */
using UnityEngine;

public class Constants {

	public static int getPlayerCoins() {
		return PlayerPrefs.GetInt("PlayerCoins");
	}

	public static void incrementPlayerCoins(int amount) {
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() + amount);
	}
}
