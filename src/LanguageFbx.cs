/*
 * Loads a language-specific prefab from Resources, chosen by Application.systemLanguage, and
 * parents the new instance under languageRoot. Every branch of the chain instantiates, so exactly
 * one prefab is created each time Awake runs.
 */
using UnityEngine;

/// <summary>
/// Because the work happens in Awake, the instance exists before any Start method runs in the
/// scene's initial load.
/// </summary>
public class LanguageFbx : MonoBehaviour {
	/// <summary>
	/// Parent for the instantiated prefab; assigning transform.parent keeps the instance's world
	/// position rather than snapping it to this transform.
	/// </summary>
	public Transform languageRoot;
	// Use this for initialization
	void Awake () {
		// Each branch maps one SystemLanguage value to a prefab name. Unknown and every language
		// not listed fall back to word_EN, the same as English. The result of Resources.Load is
		// cast to GameObject, so the named asset must exist under a Resources folder and be a
		// GameObject, otherwise Instantiate or the cast fails.
		if (Application.systemLanguage.Equals(SystemLanguage.Chinese)) {
			((GameObject)Instantiate(Resources.Load("wood_01"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.English)) {
			((GameObject)Instantiate(Resources.Load("word_EN"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Spanish)) {
			((GameObject)Instantiate(Resources.Load("word_ES"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.French)) {
			((GameObject)Instantiate(Resources.Load("word_FR"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Italian)) {
			((GameObject)Instantiate(Resources.Load("word_IT"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Japanese)) {
			((GameObject)Instantiate(Resources.Load("word_JP"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Korean)) {
			((GameObject)Instantiate(Resources.Load("word_KO"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Dutch)) {
			((GameObject)Instantiate(Resources.Load("word_NL"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Portuguese)) {
			((GameObject)Instantiate(Resources.Load("word_PT"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Russian)) {
			((GameObject)Instantiate(Resources.Load("internationalword_RU_word"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Swedish)) {
			((GameObject)Instantiate(Resources.Load("word_SE"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Thai)) {
			((GameObject)Instantiate(Resources.Load("word_THAI"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Turkish)) {
			((GameObject)Instantiate(Resources.Load("word_TR"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.German)) {
			((GameObject)Instantiate(Resources.Load("internationalword_German_word"))).transform.parent = languageRoot;
		} else if (Application.systemLanguage.Equals(SystemLanguage.Unknown)) {
			((GameObject)Instantiate(Resources.Load("word_EN"))).transform.parent = languageRoot;
		}
		else
		{
			((GameObject)Instantiate(Resources.Load("word_EN"))).transform.parent = languageRoot;
		}
	}
}
