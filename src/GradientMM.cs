/*
 * Feeds a gradient material on an Image every frame, in edit mode too, from colours and scales set
 * in the inspector. Only instances marked editable copy their values into the static fields, and
 * every instance draws from those statics, so one editable instance sets the look for all the
 * others. Each colour is first moved toward its own grey by luminance, then blended toward its
 * option colour by ColorLerpFactor clamped to 0..1.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class GradientMM : MonoBehaviour
{
	[SerializeField]
	private Color 	centerColor;
	private static Color	centerColorSaver;

	[SerializeField]
	private Color 	midColor;
	private static Color 	midColorSaver;

	[SerializeField]
	private Color 	backgroundColor;
	private static Color 	backgroundColorSaver;

	[SerializeField]
	private float 	scale;
	private static float	scaleSaver;

	[SerializeField]
	private float 	scale1;
	private static float scale1Saver;

	[SerializeField]
	private float 	scale2;
	private static float scale2Saver;

	[SerializeField]
	private float 	offsetVertical;
	private static float offsetVerticalSaver;

	[SerializeField]
	private float	ColorLerpFactor;

	[SerializeField]
	private bool 	editable = true;

	[SerializeField]
	private Color 	centerColorOptions;
	[SerializeField]
	private Color 	midColorOptions;
	[SerializeField]
	private Color 	backgroundColorOptions;

	[SerializeField]
	private Image		image;
	[SerializeField]
	public float 	luminance;

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// With no Image assigned, nothing is written and the statics are not refreshed either.
		if	(!image)
			return;

		if (editable)
		{
			centerColorSaver = centerColor;
			midColorSaver = midColor;
			backgroundColorSaver = backgroundColor;
			scaleSaver = scale;
			scale1Saver = scale1;
			scale2Saver = scale2;
			offsetVerticalSaver = offsetVertical;
		}

        float c = Mathf.Clamp01(ColorLerpFactor);
        // Color.grayscale is the colour's grey value, so a luminance of 0 keeps the colour and 1
        // gives pure grey; Color.Lerp clamps luminance to that range.
        Color newColorC = Color.Lerp(centerColorSaver, new Color(centerColorSaver.grayscale, centerColorSaver.grayscale, centerColorSaver.grayscale), luminance);
        Color newColorM =  Color.Lerp(midColorSaver, new Color(midColorSaver.grayscale, midColorSaver.grayscale, midColorSaver.grayscale), luminance);
        Color newColorB =  Color.Lerp(backgroundColorSaver, new Color(backgroundColorSaver.grayscale, backgroundColorSaver.grayscale, backgroundColorSaver.grayscale), luminance);
        image.material.SetColor("_CenterColor",			Color.Lerp (newColorC, centerColorOptions,		c));
		image.material.SetColor("_MidColor",			Color.Lerp (newColorM, midColorOptions,		    c));
		image.material.SetColor("_BackgroundColor",     Color.Lerp (newColorB, backgroundColorOptions, 	c));
		image.material.SetFloat("_Scale",					scaleSaver);
		image.material.SetFloat("_Scale1",					scale1Saver);
		image.material.SetFloat("_Scale2",					scale2Saver);
		image.material.SetFloat("_OffsetVertical",			offsetVerticalSaver);
	}
}
