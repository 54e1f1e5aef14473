using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds scene and prefab objects as the editor would: named objects under a parent, with the
/// UI components the scripts bind, and buttons wired to their handlers.
/// </summary>
public static class Ui
{
	/// <summary>A new object under the parent (a root when the parent is null).</summary>
	public static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Node(string name, Transform parent, string tag)
	{
		GameObject go = Node(name, parent);
		go.tag = tag;
		return go;
	}

	/// <summary>A prefab: a template, not in the scene, that Instantiate copies.</summary>
	public static GameObject Prefab(string name) { return World.NewPrefab(name); }

	public static Image Image(string name, Transform parent, string art)
	{
		Image image = Node(name, parent).AddComponent<Image>();
		if (art != null) image.sprite = Resources.Load<Sprite>(art);
		return image;
	}

	public static Text Text(string name, Transform parent, string text)
	{
		Text label = Node(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>A button (an Image and a Button) whose onClick calls the handler, as set in the inspector.</summary>
	public static Button Button(string name, Transform parent, UnityAction handler)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		if (handler != null) UnityEventTools.AddPersistentListener(button.onClick, handler);
		return button;
	}

	/// <summary>A button whose onClick calls a handler with a fixed argument.</summary>
	public static Button Button(string name, Transform parent, UnityAction<int> handler, int argument)
	{
		Button button = Button(name, parent, null);
		UnityEventTools.AddIntPersistentListener(button.onClick, handler, argument);
		return button;
	}

	public static InputField Input(string name, Transform parent)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		InputField field = go.AddComponent<InputField>();
		field.textComponent = Text("Text", go.transform, "");
		return field;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
}
