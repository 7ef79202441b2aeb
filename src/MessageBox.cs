using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A box with a message, an optional icon and buttons, shown over the menus.
/// </summary>
public class MessageBox : MonoBehaviour {
	[SerializeField]
	private GameObject box = null; // the panel that is shown or hidden
	[SerializeField]
	private Text messageLabel = null;
	[SerializeField]
	private Image icon = null;
	[SerializeField]
	private Button buttonPrefab = null; // a button with a Text child
	[SerializeField]
	private Transform buttonParent = null;
	private List<Button> buttons = new List<Button>(); // buttons of the current message
	private static MessageBox instance = null;

	/// <summary>
	/// Gets a reference to the message box.
	/// </summary>
	/// <returns>The instance.</returns>
	public static MessageBox Instance() {
		if (!instance) {
			instance = FindObjectOfType(typeof(MessageBox)) as MessageBox;
		}
		if (!instance) {
			Debug.LogError("There is no Message Box object in the scene!");
		}
		return instance;
	}

	/// <summary>
	/// Shows the box with a new message, dropping the buttons of an earlier one.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="icon">Icon, none when null.</param>
	public void Create(string message, Sprite icon = null) {
		foreach (Button button in buttons) {
			Destroy(button.gameObject);
		}
		buttons.Clear();
		messageLabel.text = message;
		this.icon.sprite = icon;
		this.icon.gameObject.SetActive(icon != null);
		box.SetActive(true);
	}

	/// <summary>
	/// Adds a button that does a standard action.
	/// </summary>
	public void addButton(string label, MessageBoxAction action) {
		if (action == MessageBoxAction.CLOSE) {
			addButton(label, Close);
		}
	}

	/// <summary>
	/// Adds a button that calls onClick.
	/// </summary>
	public void addButton(string label, UnityAction onClick) {
		Button button = Instantiate(buttonPrefab);
		button.transform.parent = buttonParent;
		button.transform.GetChild(0).GetComponent<Text>().text = label;
		button.onClick.AddListener(onClick);
		buttons.Add(button);
	}

	/// <summary>
	/// Hides the box.
	/// </summary>
	public void Close() {
		box.SetActive(false);
	}
}
