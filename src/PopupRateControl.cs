/*
 * Runs the rating flow. Tapping a star fills the stars up to it and records the score. The top
 * star opens the store listing, and a lower score moves on to a feedback popup that can open a
 * prefilled email. When closing over the play window, either popup sets the game state to
 * WIN_POPUP and shows the gameplay popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupMailUsControl : MonoBehaviour {
	public int rateStar;

	public void MailUs()
	{
		SUGame.Get<SUAnalytics>().Rating(GameManager.dataSave.rateStar, "MailUs");
		GameManager.rated = false;
		SendMail();
		Close();
	}

	public void NotNoew()
	{
		SUGame.Get<SUAnalytics>().Rating(GameManager.dataSave.rateStar, "NotNow");
		Close ();
	}

	private void Close()
	{
		PopupManager.instance.HidePopup (PopupName.POPUP_MAIL_US);
		if (WindowManager.GetOpeningWindow () == GameWindow.GW_PLAY) {
			GameManager.gameState = GameState.WIN_POPUP;
			GameplayPopupControl.instance.ShowPopup ();
		}
	}

	public void SendMail()
	{
		string email = "feedback@studio.example";
		string subject = MyEscapeURL("FEEDBACK");
		string body = MyEscapeURL("Please leave your feedback here: \n\n\n\n\n_____________________\n\nPlease Do Not Modify This:\n\nModel: " + SystemInfo.deviceModel + "\nOS: " + SystemInfo.operatingSystem + "\n_____________________");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
}

public class PopupRateControl : MonoBehaviour {
	public PopupMailUsControl popupMailUsControl;
	public List<Button> listStars;
	public Sprite sprStarShow;
	public Sprite sprStarHide;

	private int rateResult;

	void OnEnable ()
	{
		for (int i = 0; i < listStars.Count; i++) {
			listStars [i].image.sprite = sprStarHide;
		}
	}

	void Start()
	{
		for (int i = 0; i < listStars.Count; i++) {
			// A copy of i, so each listener keeps its own index rather than the shared loop
			// variable.
			int id = i;
			listStars [i].onClick.AddListener (delegate() {
				Rate (id);				
			});
		}
	}

	void OnDisable () {
		if (WindowManager.GetOpeningWindow () == GameWindow.GW_PLAY) {
			// Scores 1 to 4 skip this because the mail-us popup's Close resumes the win popup; a
			// score of 0 or 5 resumes it here.
			if ((rateResult > 0 && rateResult < 5) == false) {
				GameManager.gameState = GameState.WIN_POPUP;
				GameplayPopupControl.instance.ShowPopup ();
			}
		}
	}

	private void Close()
	{
		PopupManager.instance.HidePopup (PopupName.POPUP_RATE);
	}

	void Rate(int id)
	{
		// With five stars, tapping index 2 gives a score of 3 and shows stars 0 to 2. Since that
		// is not the last star, the mail-us popup shows after one second.
		rateResult = id + 1;
		GameManager.rated = true;
		for (int i = 0; i < listStars.Count; i++) {
			if (i <= id) {
				listStars [i].image.sprite = sprStarShow;
			} else {
				listStars [i].image.sprite = sprStarHide;
			}
		}
		GameManager.dataSave.rateStar = id + 1;
		if (id == listStars.Count-1) {
			// rate at store
			SUGame.Get<SUAnalytics>().Rating(GameManager.dataSave.rateStar, "OpenStore");
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
			// Invoke finds Close and ShowMailUs by name, so renaming either one stops the delayed
			// step.
			Invoke ("Close", 1f);
		} else {
			Invoke ("ShowMailUs", 1f);
		}
	}

	void ShowMailUs()
	{
		PopupManager.instance.HidePopup (PopupName.POPUP_RATE);
		PopupManager.instance.ShowPopup (PopupName.POPUP_MAIL_US, 0.7f, 0);
	}
}
