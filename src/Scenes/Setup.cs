using System;
using UnityEngine;

/// <summary>
/// Builds what the game's engine scenes held, in their plainest working form: the objects,
/// components, names, tags and field values the code looks up. Every scene the code loads is
/// registered under its name, as a build's scene list would.
/// </summary>
public static class Setup
{
	public const int LayerNGUI = 8;
	public const int LayerNGUI2 = 9;
	
	public static void RegisterScenes()
	{
		StandIn.RegisterScene("BaseScene", BaseScene.Build);
		StandIn.RegisterScene("MainMenu_2", MainMenuScene.Build);
		StandIn.RegisterScene("Movie1", MainMenuScene.Movie);
		StandIn.RegisterScene("Movie2", MainMenuScene.Movie);
		StandIn.RegisterScene("BaseLevel", LevelScene.BaseLevel);
		StandIn.RegisterScene("RobotRun_1", LevelScene.RobotRun);
		StandIn.RegisterScene("LevelEditor", EditorScene.Build);
		StandIn.RegisterScene("TestLevel", EditorScene.TestLevel);
		foreach (string level in new[] { "RobotBlast_1_1", "RobotBlast_1_2", "CannonLevel" })
			StandIn.RegisterScene(level, LevelScene.RobotBlast);
		StandIn.RegisterScene("Match3", LevelScene.Match3);
		// A scene of each puzzle level, named "world_level", which opens that level
		for (int world = 1; world <= 4; world++)
			for (int level = 1; level <= 2; level++)
				StandIn.RegisterScene(world + "_" + level, LevelScene.BaseLevel);
	}
	
	/// <summary>
	/// Starts the game on a scene, as a player (or the editor opening that scene) would.
	/// </summary>
	public static void Start(string scene)
	{
		RegisterScenes();
		StandIn.Start(scene);
	}
	
	/// <summary>
	/// A new object under parent; a root is created inactive, so its components wake only once
	/// their fields are set and it is activated.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent) {
			go.transform.SetParent(parent, false);
			go.layer = parent.gameObject.layer;
		} else
			go.SetActive(false);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}
	
	public static T Comp<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}
	
	/// <summary>
	/// An interface panel: a GUIStateController over widgets given as "L:Name" (label), "S:Name"
	/// (sprite), "U:Name" (unity sprite), "W:Name" (plain widget) and "B:Name" (button sending Name
	/// to target). The panel hides itself once its widgets are indexed.
	/// </summary>
	public static GUIStateController Panel(string name, Transform parent, GameObject target, string widgets)
	{
		GameObject go = Obj(name, parent, typeof(GUIStateController), typeof(UIAnimateObject));
		go.layer = LayerNGUI;
		GUIStateController gsc = go.GetComponent<GUIStateController>();
		gsc.disableOnStart = true;
		foreach (string spec in widgets.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			Widget(spec.Substring(2), go.transform, spec[0], target);
		return gsc;
	}
	
	/// <summary>
	/// Buttons on a panel sending their function to target: "Function" makes a button of that name,
	/// and "Name=Function" one the code looks up by another name.
	/// </summary>
	public static void Buttons(GUIStateController panel, GameObject target, string functions)
	{
		Buttons(panel.transform, target, functions);
	}
	
	public static void Buttons(Transform parent, GameObject target, string functions)
	{
		foreach (string spec in functions.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] nameFunction = spec.Split('=');
			Button(Widget(nameFunction[0], parent, 'W', target), target, nameFunction[nameFunction.Length - 1]);
		}
	}
	
	public static GameObject Widget(string name, Transform parent, char kind, GameObject target)
	{
		GameObject w = Obj(name, parent, typeof(GUIWidget));
		w.layer = LayerNGUI;
		switch (kind) {
		case 'L': w.AddComponent<UILabel>(); break;
		case 'S': w.AddComponent<UISprite>().spriteName = name; break;
		case 'U': w.AddComponent<SpriteRenderer>(); break;
		case 'B': Button(w, target, name); break;
		}
		return w;
	}
	
	/// <summary>
	/// Makes go a button that sends function to target when clicked.
	/// </summary>
	public static UIButtonMessageState Button(GameObject go, GameObject target, string function)
	{
		go.AddComponent<BoxCollider>();
		if (!go.GetComponent<UISprite>())
			go.AddComponent<UISprite>().spriteName = function;
		UIButtonMessageState b = go.AddComponent<UIButtonMessageState>();
		b.target = target;
		b.functionName = function;
		return b;
	}
	
	/// <summary>
	/// A button that sends its function to whichever interface state is current, as the shared
	/// back and forward buttons do.
	/// </summary>
	public static GameObject StateButton(string name, Transform parent, string function, CurrentStateButton.Target target = CurrentStateButton.Target.Interface)
	{
		GameObject go = Obj(name, parent, typeof(BoxCollider), typeof(UIAnimateObject));
		go.layer = LayerNGUI;
		go.AddComponent<UISprite>().spriteName = function;
		go.AddComponent<CurrentStateButton>().functionName = function;
		go.GetComponent<CurrentStateButton>().target = target;
		return go;
	}
	
	/// <summary>
	/// A prefab: kept outside the scene, copied by Instantiate and the pools.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = StandIn.Prefab(name, components);
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}
	
	public static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}

/// <summary>
/// Sends its function, when clicked, to whichever is current: the interface state, the main game
/// state, or the object selected in the level editor.
/// </summary>
public class CurrentStateButton : MonoBehaviour
{
	public enum Target { Interface, Game, Selection }
	public string functionName;
	public Target target;
	
	void OnClick()
	{
		MonoBehaviour receiver = target == Target.Game ? Managers.Game.State
			: target == Target.Selection ? (MonoBehaviour)LevelEditorController.selectedObject : Managers.GUIM.State;
		if (receiver)
			receiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
