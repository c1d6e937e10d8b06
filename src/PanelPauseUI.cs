/*
 * Pause panel of a level: Init binds the LevelContoller, localises the buttons and title and
 * initialises MorozControl. The three button handlers send continue, restart or exit back to that
 * controller. Show and Hide toggle the panel and its substrate together, guarded by IsShowed.
 */
using UnityEngine;
using IxradexFramework;
using UnityEngine.UI;

public class PanelPauseUI : MonoBehaviour
{
	public SubstrateUI Substrate;
	public ImageButtonUI PlayBtn;
	public ImageButtonUI RestartBtn;
	public ImageButtonUI ExitBtn;

	public MorozControlUI MorozControl;

	public Text TitleBackTxt;
	public Text TitleTxt;

	private LevelContoller _controller;

	public bool IsShowed { get; set; }

	/// <summary>
	/// Must run before any button handler, since each of them calls through _controller.
	/// </summary>
	public void Init(LevelContoller controller)
	{
		_controller = controller;

		PlayBtn.UpdateLanguage();
		RestartBtn.UpdateLanguage();
		ExitBtn.UpdateLanguage();
		string s = "ПАУЗА";
		if(RenlatiaLife.Language == GameLanguages.English)
		{
			s = "PAUSE";
		}
		TitleBackTxt.text = s;
		TitleTxt.text = s;
		MorozControl.Init();
	}

	public void OnContinue()
	{
		_controller.HidePausePanel();
	}

	public void OnRestart()
	{
		_controller.RestartLevel(false);
	}

	public void OnExit()
	{
		_controller.GoToMap();
	}

	public void Show()
	{
		if (IsShowed)
		{
			return;
		}
		IsShowed = true;

		Substrate.Show();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		if (!IsShowed)
		{
			return;
		}
		IsShowed = false;

		Substrate.Hide();
		gameObject.SetActive(false);
	}
}
