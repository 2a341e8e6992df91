/*
 * Modal yes/no dialog with an image. Quest fills in the text and texture, shows the panel
 * immediately and freezes time. Yes and No restore Time.timeScale to 1 and then call the stored
 * callback with true or false. The callback is dropped whenever the component is disabled, so a
 * later press only unfreezes time.
 */
using System;
using UnityEngine;

public class ImageQuestion: MonoBehaviour {
	public SpriteText text;
	public UIPanel panel;
	public Renderer image;
	Action<bool> action;

	public static ImageQuestion Find() {
		return (ImageQuestion) GameObject.FindObjectOfType(typeof(ImageQuestion));
	}

	protected void Start () {
		useGUILayout = false;
	}

	public void Quest(string text, Texture texture, Action<bool> action) {
		print ("image question");
		this.text.Text = text;
		this.action = action;
		this.image.material.mainTexture = texture;
		UIPanelManager.instance.BringInImmediate(panel);
		Time.timeScale = 0;
	}

	protected void OnDisable() {
		action = null;
	}

	public void Yes() {
		Time.timeScale = 1;
		if (action != null) {
			action(true);
		}
		print ("Was Yes");
	}

	public void No() {
		Time.timeScale = 1;
		if (action != null) {
			action(false);
		}
		print ("Was No");
	}
}
