/*
 * Builds a table of localized text per language from the JSON assets under Resources, and answers
 * lookups by key from the selected language. Awake sets the static instance before loading and
 * before choosing the saved language, because the currentLanguage setter reads the table through
 * that instance.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LanguageModule
{
	public List<LanguageItem> items;
}

public class LanguageManager : MonoBehaviour
{
	public Dictionary<LanguageType, LanguageModule> languageDict;
	private LanguageType _currentLanguage;
	public static List<LanguageItem> currenLanguageList;
	public static LanguageManager instance;
	private LanguageItem _item;

	public static LanguageType currentLanguage
	{
		get
		{
			return instance._currentLanguage;
		}
		set
		{
			instance._currentLanguage = value;
			// Throws if no asset was loaded for this language; GetText reads the list set here.
			currenLanguageList = instance.languageDict[value].items;
		}
	}

    void Awake()
    {
        instance = this;
        LoadLanguage();
        currentLanguage = GameManager.dataSave.language;
	}

    public static string GetText(LanguageKey _key)
	{
		string key = _key.ToString();

        // The first item whose key matches the enum name, ignoring case, wins; if none matches,
        // the literal "Null" is returned.
        for (int i = 0, l = currenLanguageList.Count; i < l; i++)
        {
            instance._item = currenLanguageList[i];

            if (instance._item.key.Equals(key, System.StringComparison.OrdinalIgnoreCase))
            {
                return instance._item.value;
            }
        }
        return "Null";
	}

	void LoadLanguage()
	{
		languageDict = new Dictionary<LanguageType, LanguageModule>();
		Object[] _listLanguageText = Resources.LoadAll("Language/");
		for (int i = 0; i < _listLanguageText.Length; i++)
		{
			TextAsset _tempText = _listLanguageText[i] as TextAsset;
			LanguageModule _tempModule = JsonUtility.FromJson<LanguageModule>(_tempText.text);
			// Asset names must be LanguageType member names, or Enum.Parse throws; a second asset
			// for the same language makes Add throw.
			LanguageType _tempType = (LanguageType)System.Enum.Parse(typeof(LanguageType), _listLanguageText[i].name);
			languageDict.Add(_tempType, _tempModule);
		}
	}
}
