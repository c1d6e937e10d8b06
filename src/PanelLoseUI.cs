/*
 * Shows the lose panel of a level. Init binds the LevelContoller and sets the localised title, and
 * SetAsTimeEnd or SetAsDieEnd picks the reason text. Show opens the panel with its buttons hidden.
 * Update then waits one second, turns the restart and exit buttons on fully transparent and fades
 * their alpha up. The button handlers hand control back to the controller to restart the level or
 * go to the map.
 */
using UnityEngine;
using IxradexFramework;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelLoseUI : MonoBehaviour
{
	public SubstrateUI Substrate;
	public ImageButtonUI RestartBtn;
	public ImageButtonUI ExitBtn;
	private Image _restartBtnRenderer;
	private Color _restartBtnColor;
	private Color _restartBtnZeroColor;
	private Image _exitBtnRenderer;
	private Color _exitBtnColor;
	private Color _exitBtnZeroColor;

	public Text TitleBackTxt;
	public Text TitleTxt;

	public Text DescBackTxt;
	public Text DescTxt;

	public Text GiftsLeftTxt;
	public Text GiftsLeftCount;

	private LevelContoller _controller;

	public bool IsShowed { get; set; }

	/// <summary>
	/// Caches each button's designed colour and a copy with alpha 0; Update uses them as the end
	/// and start points of the fade.
	/// </summary>
	private void Start()
	{
		_restartBtnRenderer = RestartBtn.gameObject.GetComponent<Image>();
		_restartBtnColor = _restartBtnRenderer.color;
		_restartBtnZeroColor = new Color(_restartBtnColor.r, _restartBtnColor.g, _restartBtnColor.b, 0);

		_exitBtnRenderer = ExitBtn.gameObject.GetComponent<Image>();
		_exitBtnColor = _exitBtnRenderer.color;
		_exitBtnZeroColor = new Color(_exitBtnColor.r, _exitBtnColor.g, _exitBtnColor.b, 0);

		GiftsLeftTxt.text = RenlatiaLife.GetString("Gifts not found:",
			"Осталось подарков:");

		// Gifts left is the level total minus the gifts collected in this run, computed once at
		// Start: a total of 20 with 7 collected shows 13.
		GiftsLeftCount.text = (LevelContoller.BalanceTotalMorozCollected - RenlatiaLife.UserState.CurrentGiftCollectedTotal).ToString();
	}

	public void Init(LevelContoller controller)
	{
		_controller = controller;

		RestartBtn.UpdateLanguage();
		ExitBtn.UpdateLanguage();
		string s = "Поражение";
		if(RenlatiaLife.Language == GameLanguages.English)
		{
			s = "Lose";
		}
		TitleBackTxt.text = s;
		TitleTxt.text = s;

		SetDescription(1);
	}

	/// <summary>
	/// Reason 1 is running out of time, 2 is being caught and 3 is a trap; any other number leaves
	/// the text as a dash.
	/// </summary>
	private void SetDescription(int descNum)
	{
		string s = "-";
		if (descNum == 1)
		{
			s = "закончилось время";
			if (RenlatiaLife.Language == GameLanguages.English)
			{
				s = "out of time";
			}
		}
		else if(descNum == 2)
		{
			s = "пойман";
			if (RenlatiaLife.Language == GameLanguages.English)
			{
				s = "caught";
			}
		}
		else if (descNum == 3)
		{
			s = "в ловушке";
			if (RenlatiaLife.Language == GameLanguages.English)
			{
				s = "in a trap";
			}
		}

		DescBackTxt.text = s;
		DescTxt.text = s;
	}

	public void SetAsTimeEnd()
	{
		SetDescription(1);
	}

	public void SetAsDieEnd(int dieNum)
	{
		SetDescription(dieNum);
	}

	public void OnRestart()
	{
		_controller.RestartLevel(false);
	}

	public void OnExit()
	{
		_controller.GoToMap();
	}

	/// <summary>
	/// The buttons stay hidden and alpha resets to 0, so each opening replays the delay and the
	/// fade.
	/// </summary>
	public void Show()
	{
		if (IsShowed)
		{
			return;
		}
		IsShowed = true;

		Substrate.Show();
		RestartBtn.gameObject.SetActive(false);
		ExitBtn.gameObject.SetActive(false);
		_btnAlphaCurrent = 0f;
		gameObject.SetActive(true);
		_toShow = true;
		_toShowAlpha = false;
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

	private bool _toShow;
	private const float _timeToShowButtonsTotal = 1f;
	private float _timeToShowButtons;

	private bool _toShowAlpha;
	private const float _timeToShowAlphaTotal = 0.3f;
	private float _timeToShowAlpha;
	private float _btnAlphaCurrent;

	/// <summary>
	/// Two phases: _toShow counts deltaTime up to 1 s, then hands over to _toShowAlpha. Alpha then
	/// rises by twice deltaTime per frame and clamps at 1, so the fade lasts about half a second,
	/// roughly 30 frames at 60 fps.
	/// </summary>
	private void Update()
	{
		if(_toShow)
		{
			_timeToShowButtons += Time.deltaTime;
			if(_timeToShowButtons >= _timeToShowButtonsTotal)
			{
				_toShow = false;
				_toShowAlpha = true;
				_timeToShowButtons = 0f;

				_restartBtnRenderer.color = _restartBtnZeroColor;
				RestartBtn.gameObject.SetActive(true);
				_exitBtnRenderer.color = _exitBtnZeroColor;
				ExitBtn.gameObject.SetActive(true);
			}
		}
		if (_toShowAlpha)
		{
			_btnAlphaCurrent += Time.deltaTime * 2;
			if(_btnAlphaCurrent >= 1f)
			{
				_btnAlphaCurrent = 1f;
				_toShowAlpha = false;
			}
			_restartBtnRenderer.color = new Color(_restartBtnColor.r, _restartBtnColor.g, _restartBtnColor.b, _btnAlphaCurrent);
			_exitBtnRenderer.color = new Color(_exitBtnColor.r, _exitBtnColor.g, _exitBtnColor.b, _btnAlphaCurrent);
		}
	}
}
