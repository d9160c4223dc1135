/*
 * Scatters star images across the canvas each time the object is enabled. It fills the list to
 * amount stars, then gives each star a random position, scale and animation start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InGameBackground : MonoBehaviour {
	[SerializeField]
	private GameObject star;
	[SerializeField]
	private int amount = 50;
	[SerializeField]
	private float maxScale = 2f;
	[SerializeField]
	private float minScale = 0.5f;

	private List<GameObject> stars = new List<GameObject>();

	void Start () {
	
	}

	void OnEnable () {
		// The list is rebuilt only when its size differs. With amount 50, that is the original
		// star plus 49 clones.
		if(stars.Count != amount) {
			stars = new List<GameObject>();
			stars.Add (star);
			for (int i = 0; i < amount - 1; i++) {
				var cStar = Instantiate(star);
				// Clones share the original's parent, so their anchored positions use the same
				// space.
				cStar.transform.SetParent(star.transform.parent);
				stars.Add(cStar);
			}
		}
		foreach(GameObject star in stars) {
			RectTransform parentRect = GetComponent<Canvas>().GetComponent<RectTransform>();
			float x = Random.Range(parentRect.rect.xMin, parentRect.rect.xMax);
			float y = Random.Range(parentRect.rect.yMin, parentRect.rect.yMax);
			star.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, y, 0);
			star.transform.localRotation = Quaternion.identity;
			float scale = Random.Range(minScale, maxScale);
			star.transform.localScale = new Vector3(scale, scale, 1f);
			// A random normalized start time keeps the stars from twinkling in step.
			float random = Random.Range(0f, 1f);
			star.GetComponentInChildren<Animator>().Play("Base Layer.Star", 0, random);
		}
	}
}
