/*
 * One-button modal. Show sets the text and button title, stores the handler, shows the panel
 * immediately and freezes time. ButtonPressed restores time and pops the panel with MoveBack
 * before it calls the handler. Because of that order, a handler can bring in a new panel, as
 * AndroidInApp does with Levels.
 */
using System;
using UnityEngine;

public class MessageBox : MonoBehaviour {
	public SpriteText text;
	public UIButton button;
	public UIPanel panel;
	Action action;

	public static MessageBox Find() {
		return (MessageBox) GameObject.FindObjectOfType(typeof(MessageBox));
	}

	protected void Start () {
		useGUILayout = false;
	}

	public void Show(string text, string buttonTitle, Action handler) {
		this.text.Text = text;
		button.Text = buttonTitle;
		action = handler;
		UIPanelManager.instance.BringInImmediate(panel);
		Time.timeScale = 0;
	}

	protected void OnDisable() {
		action = null;
	}

	public void ButtonPressed() {
		Time.timeScale = 1;
		UIPanelManager.instance.MoveBack();
		if (action != null) {
			action();
		}
	}
}
