/*
 * Shows the win panel of a level with a delayed next button. Init binds the LevelContoller and
 * sets the localised title. Show opens the panel with the button hidden, and Update reveals the
 * button after one second and fades it in. Pressing it calls the controller's NextToWin.
 */
using UnityEngine;
using IxradexFramework;
using UnityEngine.UI;

public class PanelWinUI : MonoBehaviour
{
	public SubstrateUI Substrate;
	public ImageButtonUI NextBtn;
	private Image _nextBtnRenderer;
	private Color _nextBtnColor;
	private Color _nextBtnZeroColor;

	public Text TitleBackTxt;
	public Text TitleTxt;

	private LevelContoller _controller;

	public bool IsShowed { get; set; }

	/// <summary>
	/// Keeps the button's designed colour and a transparent copy as the end and start points of the
	/// fade.
	/// </summary>
	private void Start()
	{
		_nextBtnRenderer = NextBtn.gameObject.GetComponent<Image>();
		_nextBtnColor = _nextBtnRenderer.color;
		_nextBtnZeroColor = new Color(_nextBtnColor.r, _nextBtnColor.g, _nextBtnColor.b, 0);
	}

	public void Init(LevelContoller controller)
	{
		_controller = controller;

		NextBtn.UpdateLanguage();

		string s = "Ураа!\nВсе подарки собраны.";
		if (RenlatiaLife.Language == GameLanguages.English)
		{
			s = "Hurray!\nAll gifts collected.";
		}
		TitleBackTxt.text = s;
		TitleTxt.text = s;
	}

	public void NextToWin()
	{
		_controller.NextToWin();
	}

	public void Show()
	{
		if (IsShowed)
		{
			return;
		}
		IsShowed = true;

		Substrate.Show();
		NextBtn.gameObject.SetActive(false);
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
	/// Timing matches the lose panel: a 1 s wait, then alpha rises by twice deltaTime per frame to
	/// 1, about half a second. _timeToShowButtons resets to 0 when the wait ends, so the next Show
	/// waits the full second again.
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

				_nextBtnRenderer.color = _nextBtnZeroColor;
				NextBtn.gameObject.SetActive(true);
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
			_nextBtnRenderer.color = new Color(_nextBtnColor.r, _nextBtnColor.g, _nextBtnColor.b, _btnAlphaCurrent);
		}
	}
}
