/*
 * Settings popup. Its toggles drive SoundManager's sound and music status. Each opening reloads
 * the toggles from the saved volumes and refreshes the localized labels. Start fills a grid with
 * one flag item per language and shows the current language's flag. SetLanguage refreshes this
 * popup's and the menu's text after a language is picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSettingControl : MonoBehaviour 
{
    public Text tTitle;
	public Text tSound;
	public Text tMusic;
	public Text tLanguage;
	public Text tSave;

	public Toggle tgSound;
	public Toggle tgMusic;
    public Text tButtonSave;

    public static PopupSettingControl instance;
    public Image iLanguage;
    public GridView gridView;

    void Awake()
    {
        instance = this;
        // Wired in Awake, so the assignments in OnEnable, which fire onValueChanged when they
        // change the value, also reach SoundManager.
        tgSound.onValueChanged.AddListener(delegate(bool ison) {
            SoundManager.instance.SetSoundStatus(tgSound.isOn);
        });

        tgMusic.onValueChanged.AddListener(delegate(bool ison) {
            SoundManager.instance.SetMusicStatus(tgMusic.isOn);
        });
    }

    public void InitText()
    {
        tTitle.text=LanguageManager.GetText(LanguageKey.title_setting);
        tSound.text=LanguageManager.GetText(LanguageKey.setting_sound);
        tMusic.text=LanguageManager.GetText(LanguageKey.setting_music);
        tLanguage.text=LanguageManager.GetText(LanguageKey.setting_language);
    }
    void Start()
    {
        gridView.Init();
        foreach (var country in LanguageManager.instance.languageDict) {
            // Each language key needs a texture at NationalsFlag/<key> in Resources, since its
            // width and height are read right away.
            var tex = Resources.Load<Texture2D>("NationalsFlag/" + country.Key.ToString());
            var flagSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f));

            var item = gridView.AddContent();
            var languageItem = item.GetComponent<ChooseLanguageItem>();
            languageItem.flagIcon.sprite=flagSprite;
            languageItem.tName.text = country.Key.ToString();
            languageItem.language = country.Key;
            // Only the current language's flag goes to iLanguage here; later changes come through
            // SetLanguage.
            if(country.Key == GameManager.currentLanguage)
            {
                iLanguage.sprite=flagSprite;
                Debug.Log("tex : "+tex.width+":"+tex.height);
                GameManager.SetNativeSize(iLanguage,135f,67.5f);
            }
        }
    }

    public void SetLanguage(LanguageType type,Sprite spr)
    {
        InitText();
		MenuControl.instance.InitText ();
        iLanguage.sprite=spr;
    }

	void OnEnable()
	{
		// Any nonzero saved volume counts as on.
		tgSound.isOn = GameManager.dataSave.soundVolume == 0 ? false : true;
		tgMusic.isOn = GameManager.dataSave.musicVolume == 0 ? false : true;
		InitText ();
	}

	public void Close()
	{
		SoundManager.instance.PlaySound (AudioClipType.CLICK);
		PopupManager.instance.HidePopup (PopupName.POPUP_SETTING);
	}

    public void ChooseLanguage()
    {
		SoundManager.instance.PlaySound (AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_CHOOSE_LANGUAGE,0.7f,0);
    }
}
