/*
 * Shows one language image by activating the image at index l and hiding the rest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LanguageSwitcher : MonoBehaviour {

	[SerializeField]
	List<Image> langs;

	public void SetLanguage(int l) {
		// Values outside 0–9 change nothing.
		if (l >= 0 && l <= 9) {
			foreach (Image lang in langs) {
				if(langs.IndexOf(lang) == l) {
					lang.gameObject.SetActive(true);
				} else {
					lang.gameObject.SetActive(false);
				}
			}
				
			}
		}
}
