/*
 * Drives the main menu screen. Awake initialises the RenlatiaLife layer and registers BackPressed
 * as the back handler. Start then starts the music, localises every widget, initialises the panels
 * and stats, and hides the loading image once the screen is reported loaded. The options, policy
 * and buy panels share one pattern: the show method hides the play, policy and language controls
 * and opens its panel, and the hide method restores them. IsShowed guards make repeated calls
 * harmless. Language changes go through RenlatiaLife and are pushed back out by OnUpdateLanguage.
 */
using UnityEngine;
using UnityEngine.UI;
using IxradexFramework;
using IxradexFramework.Helpers;

public class MainController : MonoBehaviour
{
	public LoadingImgUI LoadingImg;
	public ImageButtonUI PlayBtn;
	public GameObject PolicyBtn;
	public PanelOptionsUI PanelOptions;
	public PanelPolicyUI PanelPolicy;
	public PanelBuyUI PanelBuy;
	public MorozStatsUI MorozStats;

	public GameObject ChangeLngBtn;
	public GameObject LngRusBtn;
	public GameObject LngEngBtn;
	public ImageButtonUI BuyBtn;

	public Text LngNameText;
	public Text LngNameBackText;

	public Image BigTitle;
	public Sprite BigTitleRus;
	public Sprite BigTitleEng;

	private AudioSource _audio;
	public AudioClip AudioClickSmall;


	/// <summary>
	/// Runs before Start, so RenlatiaLife is initialised before Start reads its Language and
	/// UserState.
	/// </summary>
	private void Awake()
	{
		RenlatiaLife.Init();
		RenlatiaLife.ScreenInit(BackPressed);
	}

	private void Start()
	{
		_audio = GetComponent<AudioSource>();

		MusicLogic.Play();

		OnUpdateLanguage();
		PanelOptions.Init();
		PanelPolicy.Init();
		PanelBuy.Init();
		MorozStats.Init();

		if (RenlatiaLife.Language == GameLanguages.Russian)
		{
			BigTitle.sprite = BigTitleRus;
		}
		else
		{
			BigTitle.sprite = BigTitleEng;
		}

		OnScreenSizeChange();
		// Reported only after every panel is initialised and the screen scale is updated; the
		// loading cover is animated away after that.
		RenlatiaLife.OnScreenLoaded();
		LoadingImg.AnimHide();
	}

	private void OnScreenSizeChange()
	{
		DisplayHelper.UpdateScreenSacle();
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Back closes the options panel first, then the buy panel, and quits the application only when
	/// neither is open, so one press closes at most one panel.
	/// </summary>
	private void BackPressed()
	{
		if (PanelOptions.IsShowed)
		{
			HideOptions();
			return;
		}
		if (PanelBuy.IsShowed)
		{
			HideBuy();
			return;
		}
		UnityEngine.Application.Quit();
	}


	/// <summary>
	/// The loading image starts showing before control passes to RenlatiaLife.GoToStory.
	/// </summary>
	public void GoToMap()
	{
		LoadingImg.AnimShow();
		RenlatiaLife.GoToStory();
	}

	public void SoundClickSmall()
	{
		_audio.PlayOneShot(AudioClickSmall);
	}

	#region Options

	/// <summary>
	/// Returns early when already open, so the click sound plays only on a real change; the policy
	/// panel is closed too, so only options is on screen.
	/// </summary>
	public void ShowOptions()
	{
		if (PanelOptions.IsShowed)
		{
			return;
		}
		SoundClickSmall();
		PlayBtn.gameObject.SetActive(false);
		PolicyBtn.gameObject.SetActive(false);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(false);
		LngNameText.gameObject.SetActive(false);
		LngNameBackText.gameObject.SetActive(false);
		PanelPolicy.Hide();
		PanelOptions.Show();
	}

	/// <summary>
	/// Restores the menu controls but keeps both flag buttons hidden, so the language picker comes
	/// back closed with ChangeLngBtn showing.
	/// </summary>
	public void HideOptions()
	{
		if (!PanelOptions.IsShowed)
		{
			return;
		}
		SoundClickSmall();
		PlayBtn.gameObject.SetActive(true);
		PolicyBtn.gameObject.SetActive(true);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(true);
		LngNameText.gameObject.SetActive(true);
		LngNameBackText.gameObject.SetActive(true);
		PanelOptions.Hide();
	}
	#endregion


	#region Policy

	public void ShowPolicy()
	{
		if (PanelPolicy.IsShowed)
		{
			return;
		}

		SoundClickSmall();
		PlayBtn.gameObject.SetActive(false);
		PolicyBtn.gameObject.SetActive(false);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(false);
		LngNameText.gameObject.SetActive(false);
		LngNameBackText.gameObject.SetActive(false);
		PanelPolicy.Show();
	}

	public void HidePolicy()
	{
		if (!PanelPolicy.IsShowed)
		{
			return;
		}

		SoundClickSmall();
		PlayBtn.gameObject.SetActive(true);
		PolicyBtn.gameObject.SetActive(true);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(true);
		LngNameText.gameObject.SetActive(true);
		LngNameBackText.gameObject.SetActive(true);
		PanelPolicy.Hide();
	}
	#endregion

	#region BUY gifts
	public void ShowBuy()
	{
		if (PanelBuy.IsShowed)
		{
			return;
		}

		SoundClickSmall();
		PlayBtn.gameObject.SetActive(false);
		PolicyBtn.gameObject.SetActive(false);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(false);
		LngNameText.gameObject.SetActive(false);
		LngNameBackText.gameObject.SetActive(false);
		PanelBuy.Show();
	}

	public void HideBuy()
	{
		if (!PanelBuy.IsShowed)
		{
			return;
		}

		SoundClickSmall();
		PlayBtn.gameObject.SetActive(true);
		PolicyBtn.gameObject.SetActive(true);
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(true);
		LngNameText.gameObject.SetActive(true);
		LngNameBackText.gameObject.SetActive(true);
		PanelBuy.Hide();
	}
	#endregion

	#region Language

	/// <summary>
	/// Swaps the change-language button for the two flag buttons; SetLanguage swaps them back.
	/// </summary>
	public void ShowLanguageFlags()
	{
		SoundClickSmall();
		LngRusBtn.gameObject.SetActive(true);
		LngEngBtn.gameObject.SetActive(true);
		ChangeLngBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// Index 2 selects English and any other value, such as 1 or 0, selects Russian;
	/// OnUpdateLanguage then refreshes the texts and the flag buttons close.
	/// </summary>
	public void SetLanguage(int languageIndex)
	{
		SoundClickSmall();
		GameLanguages langToSet = GameLanguages.Russian;
		if(languageIndex == 2)
		{
			langToSet = GameLanguages.English;
		}
		RenlatiaLife.SetLanguage(langToSet);
		OnUpdateLanguage();
		LngRusBtn.gameObject.SetActive(false);
		LngEngBtn.gameObject.SetActive(false);
		ChangeLngBtn.gameObject.SetActive(true);
	}

	/// <summary>
	/// Pushes the current RenlatiaLife.Language to each localised widget, which reads the language
	/// itself; Start calls it once and SetLanguage after each change.
	/// </summary>
	public void OnUpdateLanguage()
	{
		PlayBtn.UpdateLanguage();
		PanelOptions.OnUpdateLanguage();
		PanelBuy.OnUpdateLanguage();
		BuyBtn.UpdateLanguage();
		PanelPolicy.OnUpdateLanguage();

		string s = "русский";
		if (RenlatiaLife.Language == GameLanguages.English)
		{
			s = "english";
		}
		LngNameText.text = s;
		LngNameBackText.text = s;

		if (RenlatiaLife.Language == GameLanguages.Russian)
		{
			BigTitle.sprite = BigTitleRus;
		}
		else
		{
			BigTitle.sprite = BigTitleEng;
		}

		MorozStats.OnLanguageUpdate();
	}

	#endregion


	private void Update()
	{
		RenlatiaLife.Update();
	}


}
