/*
 * Base for button-style trigger cells. It holds the target cell and the cellReached flag used by
 * its subclasses, and its parameterless ResetFeature makes sure a child named "Button" exists.
 */
using UnityEngine;

public class TriggerCell : NormalCell {

	[SerializeField]
	protected HexCell targetCell;

	public bool cellReached;

	void OnDestroy()
	{ 
	}

	/// <summary>
	/// A separate overload, not an override; the subclasses call it from their ResetFeature(bool).
	/// </summary>
	public void ResetFeature() {
		GameObject buttonObj = FindButtonObject ();
		
		if (!buttonObj) {
			if(GetHexCell ().buttonPrefab != null){
				GameObject newButton = Instantiate(GetHexCell().buttonPrefab);
				newButton.name = "Button";
				newButton.transform.parent = transform;
				newButton.transform.localPosition = new Vector3(0f, 0.43f, 0f);
			}
		} 
		else{
			// An existing button is only rescaled to half height; the 0.33 position set when it is
			// pressed is not restored here.
			buttonObj.transform.localScale = new Vector3(1f, 0.5f, 1f);
		}
				
	}

		
	public GameObject FindButtonObject(){
		Transform buttonTrans = transform.FindChild ("Button");
		if (buttonTrans != null) {
			return buttonTrans.gameObject;
		} 
		else {
			return null;
		}
	}

	public void DeleteButton(){
		GameObject button = FindButtonObject ();

		if (button) {
			Destroy(button);
		}		
	}
}
