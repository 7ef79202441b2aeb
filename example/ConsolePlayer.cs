using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part on a console: starts the scene, runs frames at a fixed step and
/// hands the scripts a player's input, one command a line.
/// </summary>
public class ConsolePlayer {
	/// <summary>
	/// Seconds per frame.
	/// </summary>
	public const float frameSeconds = 0.05f;
	private Transform canvas;

	/// <summary>
	/// Builds the scene and starts it.
	/// </summary>
	public ConsolePlayer() {
		canvas = GameScene.build();
		SceneHost.begin();
	}

	/// <summary>
	/// Runs one command: click NAME, toggle NAME, tilt X, key NAME, swipe left|right, wait SECONDS
	/// or screen.
	/// </summary>
	public void run(string command) {
		string[] parts = command.Trim().Split(' ', 2);
		string argument = parts.Length > 1 ? parts[1] : "";
		switch (parts[0]) {
		case "click":
			Button button = find<Button>(argument);
			if (button && button.interactable) {
				button.onClick.Invoke();
				SceneHost.step(frameSeconds);
			} else {
				Console.WriteLine("There is no button " + argument + " to press.");
			}
			break;
		case "toggle":
			Toggle toggle = find<Toggle>(argument);
			if (toggle) {
				toggle.isOn = !toggle.isOn;
			} else {
				Console.WriteLine("There is no toggle " + argument + ".");
			}
			break;
		case "tilt":
			SceneHost.tilt = new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0);
			break;
		case "key":
			SceneHost.keys.Add(Enum.Parse<KeyCode>(argument));
			SceneHost.step(frameSeconds);
			SceneHost.keys.Clear();
			break;
		case "swipe":
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended }) {
				SceneHost.touches.Add(new Touch { phase = phase, deltaPosition = new Vector2(phase != TouchPhase.Moved ? 0 : argument == "left" ? -50 : 50, 0) });
				SceneHost.step(frameSeconds);
				SceneHost.touches.Clear();
			}
			break;
		case "wait":
			for (float waited = 0; waited < float.Parse(argument, CultureInfo.InvariantCulture); waited += frameSeconds) {
				SceneHost.step(frameSeconds);
			}
			break;
		case "screen":
			foreach ((GameObject shown, int depth) in shownObjects(canvas, 0)) {
				string line = describe(shown);
				if (line != null) {
					Console.WriteLine(new string(' ', depth * 2) + line);
				}
			}
			break;
		default:
			Console.WriteLine("Unknown command: " + command);
			break;
		}
	}

	/// <summary>
	/// The shown UI component of the type with this object name or button label.
	/// </summary>
	public T find<T>(string name) where T : Component {
		foreach ((GameObject shown, int depth) in shownObjects(canvas, 0)) {
			T component = shown.GetComponent<T>();
			if (component && (shown.name == name || label(shown) == name)) {
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// What a player sees: active objects, without panels in their fade-out state and without
	/// the parts of a button.
	/// </summary>
	private static IEnumerable<(GameObject, int)> shownObjects(Transform parent, int depth) {
		foreach (Transform child in parent.children.ToArray()) {
			GameObject shown = child.gameObject;
			AnimatedGUIElement panel = shown.GetComponent<AnimatedGUIElement>();
			if (!shown.activeSelf || shown.destroyed || (panel && shown.GetComponent<Animator>().state == (string)GameScene.get(panel, "animFadeout"))) {
				continue;
			}
			yield return (shown, depth);
			if (!shown.GetComponent<Button>()) {
				foreach ((GameObject, int) inner in shownObjects(child, depth + 1)) {
					yield return inner;
				}
			}
		}
	}

	private static string describe(GameObject shown) {
		Button button = shown.GetComponent<Button>();
		Text text = shown.GetComponent<Text>();
		Image image = shown.GetComponent<Image>();
		Toggle toggle = shown.GetComponent<Toggle>();
		Slider slider = shown.GetComponent<Slider>();
		if (button) {
			return "[" + label(shown) + "]" + (button.interactable ? "" : " (can't press)") + (image ? " " + colour(image.color) : "");
		} else if (text && text.enabled) {
			return shown.name + ": " + text.text + (text.color.r == 1 && text.color.g == 1 && text.color.b == 1 ? "" : " " + colour(text.color));
		} else if (image && image.sprite) {
			return shown.name + ": " + image.sprite.name + " " + colour(image.color);
		} else if (toggle) {
			return (toggle.isOn ? "[x] " : "[ ] ") + shown.name;
		} else if (slider) {
			return shown.name + ": " + slider.value.ToString("F2");
		}
		return shown.transform.children.Exists(child => child.gameObject.activeSelf) ? shown.name : null;
	}

	private static string label(GameObject shown) {
		foreach (Transform child in shown.transform.children) {
			Text text = child.GetComponent<Text>();
			Image icon = child.GetComponent<Image>();
			if (text || (icon && icon.sprite)) {
				return text ? text.text : icon.sprite.name;
			}
		}
		return shown.name;
	}

	private static string colour(Color c) {
		Color32 c32 = c;
		return "#" + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2") + c32.a.ToString("X2");
	}
}
