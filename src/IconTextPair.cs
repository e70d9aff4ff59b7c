/*
 * A serializable Image and Text that the craft menu handles as one unit: text sets the label, and
 * SetActive shows or hides both.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct IconTextPair {
	
	[SerializeField]
	Image Icon;
	[SerializeField]
	Text Text;
	public string text {
		get { return Text.text; }
		set { Text.text = value; }
	}

	public void SetActive (bool value) {
		this.Icon.gameObject.SetActive (value);
		this.Text.gameObject.SetActive (value);
	}
}
