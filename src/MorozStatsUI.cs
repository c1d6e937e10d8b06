/*
 * Fills the menu statistics block from RenlatiaLife.UserState. Init writes the four counters once,
 * sets the localised titles through OnLanguageUpdate and toggles visibility. On a language change
 * OnLanguageUpdate runs alone and leaves the counts as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;

public class MorozStatsUI : MonoBehaviour
{
	public GameObject Wrapper;

	public Text GiftsTitle;
	public Text GiftsCount;

	public Text GamesTitle;
	public Text GamesCount;

	public Text CompletedTitle;
	public Text CompletedCount;

	public Text MaxCollectedTitle;
	public Text MaxCollectedCount;
	public GameObject MaxCollectedWrapper;

	public void Init()
	{
		GiftsCount.text = RenlatiaLife.UserState.StatGiftCollectedTotal.ToString();
		GamesCount.text = RenlatiaLife.UserState.StatGamesPlayedTotal.ToString();
		CompletedCount.text = RenlatiaLife.UserState.StatGamesCompletedTotal.ToString();
		MaxCollectedCount.text = RenlatiaLife.UserState.RecordGiftsCollectedTotal.ToString();
		OnLanguageUpdate();

		// The block appears only once at least one game has been played. The record row shows only
		// while the completed count is zero or less: 3 played and 0 completed shows it, and 1
		// completed hides it.
		Wrapper.gameObject.SetActive((RenlatiaLife.UserState.StatGamesPlayedTotal > 0));
		MaxCollectedWrapper.gameObject.SetActive((RenlatiaLife.UserState.StatGamesCompletedTotal <= 0));
	}

	public void OnLanguageUpdate()
	{
		GiftsTitle.text = RenlatiaLife.GetString("Gifts collected:",
			"Собрано подарков:");

		GamesTitle.text = RenlatiaLife.GetString("Played:",
			"Попыток:");

		CompletedTitle.text = RenlatiaLife.GetString("Completed:",
			"Пройдено раз:");

		MaxCollectedTitle.text = RenlatiaLife.GetString("Collected gifts record:",
			"Рекорд собранных подарков:");
	}
}
