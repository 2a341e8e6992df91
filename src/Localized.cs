/*
 * Translates the text of every SpriteText, UIButton and TextMesh under this object once through
 * Strings, and gives each SpriteText the localized font. Then the component removes itself.
 */
using UnityEngine;

public class Localized : MonoBehaviour {
	protected void Start() {
		foreach (var text in gameObject.GetComponentsInChildren<SpriteText>()) {
			text.SetFont(Strings.GetFont(), Strings.GetFontMaterial());
			text.Text = Strings.Get(text.Text);
		}
		foreach (var button in gameObject.GetComponentsInChildren<UIButton>()) {
			button.Text = Strings.Get(button.Text);
		}
		foreach (var text in gameObject.GetComponentsInChildren<TextMesh>()) {
			text.text = Strings.Get(text.text);
		}
		Destroy (this);
	}
}
