// Stand-in for Unity's UI and event types that this game calls (UnityEngine.UI, UnityEngine.Events):
// plain data holders; nothing is drawn, the host reads them and clicks the buttons.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color(0, 0, 0);
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class Button : Behaviour {
		public bool interactable = true;

		public UnityEvent onClick { get; } = new UnityEvent();
	}
}
