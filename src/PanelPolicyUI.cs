/*
 * Shows the privacy notice on the menu. OnUpdateLanguage fills the title, description and accept
 * button for the current language. Show and Hide open or close the panel with its substrate, and
 * the IsShowed guard makes repeated calls do nothing. Init has no work to do.
 */
using UnityEngine;
using IxradexFramework;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelPolicyUI : MonoBehaviour
{
	public SubstrateUI Substrate;
	public Text TitleBackText;
	public Text TitleText;
	public Text DescResetText;

	public ImageButtonUI AcceptBtn;

	public bool IsShowed { get; set; }

	public void Init()
	{
	}

	public void OnUpdateLanguage()
	{
		string s = "Конфиденциальность";
		if (RenlatiaLife.Language == GameLanguages.English)
		{
			s = "Confidentiality";
		}
		TitleBackText.text = s;
		TitleText.text = s;
		string desc =
			"Игра не собирает и не использует Ваши персональные данные, но наши партнеры (такие как Google или Yandex) могут собирать обезличенную информацию.";
		if (RenlatiaLife.Language == GameLanguages.English)
		{
			desc =
				"This game does not collect or use your personal data, but our partners (such as Google or Yandex) can collect certain impersonal information.";
		}
		DescResetText.text = desc;

		AcceptBtn.UpdateLanguage();
	}

	/// <summary>
	/// Returns without touching the substrate when already shown, so substrate show and hide calls
	/// stay paired.
	/// </summary>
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
