// Stand-in for the EZGUI menu library: a panel manager that brings panels in and moves back, and
// the controls, texts and progress bar of the menus. A press or tap of an enabled control runs it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }
	public INPUT_EVENT evt;
}

public class UIPanelBase : MonoBehaviour {
}

public class UIPanel : UIPanelBase {
}

/// <summary>Shows one panel of those under it at a time, and remembers the ones before: bringing in
/// one of those moves back to it.</summary>
public class UIPanelManager : MonoBehaviour, IShown {
	public static UIPanelManager instance;
	UIPanelBase current;
	Stack<UIPanelBase> history = new Stack<UIPanelBase>();

	protected void Awake() {
		instance = this;
		foreach (var panel in panels) panel.gameObject.SetActiveRecursively(false);
	}

	IEnumerable<UIPanelBase> panels { get { return Player.Tree(gameObject, true).Select(g => g.GetComponent<UIPanelBase>()).Where(p => p); } }

	public void BringIn(string panelName) { BringIn(panels.First(p => p.name == panelName)); }
	public void BringIn(UIPanelBase panel) {
		if (panel == current) return;
		if (current) current.gameObject.SetActiveRecursively(false);
		if (history.Contains(panel)) while (history.Pop() != panel) { }
		else if (current) history.Push(current);
		show(panel);
	}
	public void BringInImmediate(string panelName) { BringIn(panelName); }
	public void BringInImmediate(UIPanelBase panel) { BringIn(panel); }
	public void MoveBack() {
		if (history.Count > 0) BringIn(history.Peek());
	}
	void show(UIPanelBase panel) {
		current = panel;
		Console.WriteLine("[panel] " + panel.name);
		panel.gameObject.SetActiveRecursively(true);
	}

	public string Shown { get { return current ? "panel " + current.name : null; } }
}

/// <summary>A control, its text in the SpriteText on its object.</summary>
public class AutoSpriteControlBase : MonoBehaviour, IShown, ITappable {
	public SpriteText spriteText;
	public bool controlIsEnabled = true;
	public Color color = Color.white;

	public string Text {
		get { return spriteText ? spriteText.Text : null; }
		set { if (spriteText) spriteText.Text = value; }
	}
	public void SetColor(Color color) { this.color = color; }

	public virtual void OnInput(POINTER_INFO ptr) {
		if ((ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) && controlIsEnabled && enabled) Run();
	}
	protected virtual void Run() { }

	/// <summary>The menus hide a control by moving it a thousand units away.</summary>
	bool offScreen { get { var p = transform.localPosition; return Math.Abs(p.x) >= 1000 || Math.Abs(p.y) >= 1000; } }

	public bool Named(string text) { return !offScreen && (name == text || Text == text); }
	public void Tap() { OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP }); }

	protected virtual string State { get { return null; } }
	public string Shown {
		get {
			if (offScreen) return null;
			var c = spriteText ? spriteText.color : color;
			var tint = c.r == 1 && c.g == 1 && c.b == 1 ? null : c.r == 1 && c.g == 0 && c.b == 0 ? "red" : c.r == c.g && c.g == c.b ? "grey" : "tinted";
			return "[" + name + "] " + Text + (State == null ? "" : ": " + State) + (tint == null ? "" : " (" + tint + ")") + (controlIsEnabled ? "" : " (disabled)");
		}
	}
}

/// <summary>Runs methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UIButton : AutoSpriteControlBase {
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	public void SetControlState(CONTROL_STATE state) { controlIsEnabled = state != CONTROL_STATE.DISABLED; }
	protected override void Run() {
		if (scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke)) Player.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
}

/// <summary>A tap moves it to its next state, then runs it.</summary>
public class UIStateToggleBtn : UIButton {
	public string[] states = { "Off", "On" };
	int state;

	public void SetToggleState(int state) { this.state = state; }
	protected override void Run() {
		state = (state + 1) % states.Length;
		base.Run();
	}
	protected override string State { get { return states[state]; } }
}

/// <summary>A button that also brings in the named panel, or moves back when none is named.</summary>
public class UIBtnChangePanel : UIButton {
	public string panel;

	protected override void Run() {
		base.Run();
		if (string.IsNullOrEmpty(panel)) UIPanelManager.instance.MoveBack();
		else UIPanelManager.instance.BringIn(panel);
	}
}

public class SpriteText : MonoBehaviour, IShown {
	public string text;
	public Color color = Color.white;
	public TextAsset font;

	public string Text { get { return text; } set { text = value; } }
	public void SetColor(Color color) { this.color = color; }
	public void SetFont(TextAsset font, Material fontMaterial) { this.font = font; }
	/// <summary>A control's text shows with its control.</summary>
	public string Shown { get { return GetComponent<AutoSpriteControlBase>() || string.IsNullOrEmpty(text) ? null : "\"" + text + "\""; } }
}

public class UIProgressBar : MonoBehaviour, IShown {
	public float Value;
	public string Shown { get { return "[" + name + "] " + Mathf.FloorToInt(Value * 100) + "%"; } }
}
