using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty scene with fresh PlayerPrefs and fresh stand-in state; a test fails
/// when the game logged an error or threw while it ran.
/// </summary>
public abstract class GameTest : IDisposable
{
	static int placeholders;
	protected MenuManager menus;

	protected GameTest ()
	{
		Unibiller.Reset ();
		Chartboost.requests.Clear ();
		AdsManager.shownAds.Clear ();
		Host.Reset (Directory.CreateTempSubdirectory ("game-test-").FullName);
	}

	public void Dispose ()
	{
		Directory.Delete (Application.persistentDataPath, true);
		Assert.Empty (Host.Errors);
	}

	/// <summary>Builds the start example's boot scene with these menu prefabs beside the main menu and the map, and runs to the main menu.</summary>
	protected void Boot (params BaseMenu[] extra)
	{
		menus = global::Boot.Build (new BaseMenu[] { global::Boot.MainMenuPrefab (), global::Boot.MapPrefab () }.Concat (extra).ToArray ());
		Host.Run (0.1f);
	}

	protected static GameObject Make (string name, GameObject parent, float x, float y, params Type[] components)
	{
		return global::Boot.Make (name, parent, x, y, components);
	}

	protected static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static GoogleAnalyticsV3 Analytics { get { return UniversalAnalytics.googleAnalytics; } }

	/// <summary>
	/// Gives every unset GameObject, label and progress bar field a plain placeholder under the
	/// component's object, far from everything else: the fields a job never looks at.
	/// </summary>
	protected static T Fill<T> (T component) where T : Component
	{
		foreach (FieldInfo f in component.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (f.GetValue (component) as UnityEngine.Object != null)
				continue;
			if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(UILabel) || f.FieldType == typeof(UIProgressBar)) {
				GameObject go = Make (f.Name, component.gameObject, 5000f + 300f * placeholders++, 5000f, typeof(UISprite), typeof(UITexture), typeof(UILabel),
					typeof(TweenPosition), typeof(TweenPosition), typeof(TweenScale), typeof(TweenRotation), typeof(TweenAlpha),
					typeof(ParticleEmitter), typeof(Animation), typeof(BoxCollider), typeof(UIProgressBar));
				go.GetComponent<UILabel> ().text = "0";
				go.GetComponent<UIProgressBar> ().foregroundWidget = go.GetComponent<UISprite> ();
				f.SetValue (component, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(UILabel) ? go.GetComponent<UILabel> () : (object)go.GetComponent<UIProgressBar> ());
			}
		}
		return component;
	}

	/// <summary>A draggable tool as the levels lay them out: its sprite, collider, drag object, controller and the tweens its script indexes.</summary>
	protected static GameObject Tool (string name, GameObject parent, float x, float y, GameObject target, string press, string release, int tweens = 1)
	{
		GameObject tool = Make (name, parent, x, y, typeof(UISprite), typeof(BoxCollider), typeof(ToolController), typeof(UIDragObject), typeof(TweenRotation));
		for (int i = 0; i < tweens; i++)
			tool.AddComponent<TweenPosition> ().enabled = false;
		ToolController controller = tool.GetComponent<ToolController> ();
		controller.target = target;
		controller.pressMessage = press;
		controller.releaseMessage = release;
		return tool;
	}

	/// <summary>A tool whose script sits on a child at the tool's place, as the tweezer and the pimple stick are built.</summary>
	protected static T ChildTool<T> (GameObject tool, string press, string release) where T : MonoBehaviour
	{
		GameObject tip = Make (tool.name + "Tip", tool, 0f, 0f, typeof(BoxCollider), typeof(T));
		ToolController controller = tool.GetComponent<ToolController> ();
		controller.target = tip;
		controller.pressMessage = press;
		controller.releaseMessage = release;
		return tip.GetComponent<T> ();
	}

	/// <summary>Targets at (x, y) and further right, each with the components given, and the tool's moves to them (TweenPosition 1 and up).</summary>
	protected static GameObject[] Targets (GameObject root, GameObject tool, float x, float y, int count, params System.Type[] components)
	{
		GameObject[] targets = new GameObject[count];
		for (int i = 0; i < count; i++) {
			targets [i] = Make ("Target" + x + "_" + i, root, x + 60f * i, y, components);
			tool.GetComponents<TweenPosition> () [i + 1].to = targets [i].transform.localPosition;
		}
		return targets;
	}

	/// <summary>Fills a level's other fields with placeholders; its ticks, Done button and checklist window start hidden.</summary>
	protected static T FillLevel<T> (T level) where T : BaseMenu
	{
		Fill (level);
		foreach (FieldInfo f in typeof(T).GetFields ())
			if (f.Name.EndsWith ("Tick") || f.Name == "doneBtn" || f.Name == "checkListWindow")
				((GameObject)f.GetValue (level)).SetActive (false);
		return level;
	}

	/// <summary>Opens a level from its stage button on the map, its storyboard up.</summary>
	protected T ShowLevel<T> (string stageButton, params BaseMenu[] prefabs) where T : BaseMenu
	{
		Boot (prefabs);
		menus.PushMenu (GameManager.GameState.MapScene);
		Host.Step ();
		MapScene map = Find<MapScene> ();
		typeof(MapScene).GetMethod (stageButton).Invoke (map, new object[] { map.levelOneBtn });
		Host.Step ();
		return Find<T> ();
	}

	/// <summary>Opens a level from its stage button on the map and closes its storyboard.</summary>
	protected T OpenLevel<T> (string stageButton, params BaseMenu[] prefabs) where T : BaseMenu
	{
		T level = ShowLevel<T> (stageButton, prefabs);
		typeof(T).GetMethod ("StoryboardCrossBtnClicked").Invoke (level, null);
		Host.Run (1.1f);
		return level;
	}

	/// <summary>Presses a tool, drags it by NGUI's messages onto the point, holds it there for some seconds and lets go.</summary>
	protected static void Drag (GameObject tool, Vector3 to, float hold = 0.1f)
	{
		tool.SendMessage ("OnPress", true);
		Vector3 from = tool.transform.position;
		tool.SendMessage ("OnDrag", new Vector2 (to.x - from.x, to.y - from.y));
		Host.Run (hold);
		tool.SendMessage ("OnPress", false);
	}

	/// <summary>Where the tool's TweenPosition index moves it: onto its target index - 1.</summary>
	protected static Vector3 Hit (GameObject tool, int index)
	{
		return tool.GetComponents<TweenPosition> () [index].to;
	}

	protected static GameObject Child (Component parent, string name)
	{
		for (int i = 0; i < parent.transform.childCount; i++)
			if (parent.transform.GetChild (i).name == name)
				return parent.transform.GetChild (i).gameObject;
		return null;
	}

	protected static Vector3 At (GameObject target)
	{
		return target.transform.position;
	}
}
