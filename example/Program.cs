// The start: does the engine's part for the scripts in src/. It builds the scene and the GUI prefab
// as the editor would hold them, runs the frames, and turns the commands read from standard input
// into the user's input, printing one screen line after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Example
{
	/// <summary>
	/// The scene objects that Main's commands and PrintScreen reach; they are null until BuildScene
	/// has run.
	/// </summary>
	static GameObject marker;
	static GameObject model;
	static GameObject scaleContainer;
	static GameObject viewer;
	static GameObject messageButton;

	static void Main(string[] args)
	{
		// Invariant culture lets float.Parse read command numbers such as 0.5, and makes
		// PrintScreen write decimals with a point on any machine, so the screen lines match the
		// tests' strings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string file = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "instructions.xml");
		// QCARRuntimeUtilities.IsQCAREnabled in the Vuforia stub is true only for Android, so the
		// scripts take their on-device path.
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1080;
		Screen.height = 1920;
		// Each frame advances a playing animation state by 0.1 times its speed, and the wait
		// command turns seconds into frames with this value.
		Time.deltaTime = 0.1f;
		// Resources.Add marks the GUI as an asset, so Engine.Frame neither wakes nor updates its
		// components; only a copy made by Object.Instantiate takes part in the frames.
		Resources.Add("GUI", BuildGUI());
		MarkerBehaviour trackable = BuildScene(File.ReadAllText(file));

		// Engine.running is still false, so no component built above has woken; this frame runs
		// Awake, OnEnable and Start on all of them, then their first Update and OnGUI.
		Engine.Frame();
		// The camera's first report: the marker is not in view.
		trackable.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		// This screen comes before any command, so in the tests' lists the screen after the nth
		// command sits at index n.
		PrintScreen();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// An empty line gives no words, so FirstOrDefault yields null and the default case
			// reports it.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Every word after the first is parsed as a float, so a non-numeric argument throws
			// FormatException here, before the switch, whatever the command.
			float[] number = word.Skip(1).Select(float.Parse).ToArray();
			int frames = 1;
			switch (word.FirstOrDefault())
			{
				case "next": Tap("Next", widget => GUIManager.Instance.ClickOnNextButton()); break;
				case "previous": Tap("Previous", widget => GUIManager.Instance.ClickOnPreviousButton()); break;
				// The toggles are named 0 to 5, so step 1 picks the second one; setting its value
				// turns the other toggles of group 1 off and calls GUIManager.ToggleChange.
				case "step": Tap(word[1], widget => widget.GetComponent<UIToggle>().value = true); break;
				// ChangeStatus calls each registered handler at once, before the frame that
				// follows runs.
				case "found": trackable.ChangeStatus(TrackableBehaviour.Status.TRACKED); break;
				case "extended": trackable.ChangeStatus(TrackableBehaviour.Status.EXTENDED_TRACKED); break;
				case "lost": trackable.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND); break;
				// Numbers are read as x y pairs, one touch each; an odd last number is dropped by
				// the integer division. The touches stay through later frames until release or the
				// next touch.
				case "touch":
					Input.touches = Enumerable.Range(0, number.Length / 2)
						.Select(i => new Touch { position = new Vector2(number[2 * i], number[2 * i + 1]) }).ToArray();
					break;
				case "release": Input.touches = new Touch[0]; break;
				case "back": Input.heldKeys.Add(KeyCode.Escape); break;
				// The TweenTransform stub moves the button straight to Center and calls
				// MessageButton.OnTweenFinish at once, with no frames in between.
				case "message": messageButton.GetComponent<TweenTransform>().Play(); break;
				case "anchor":
					messageButton.GetComponent<MessageButton>().BottomTransform.localPosition = new Vector3(number[0], number[1], 0);
					break;
				// Seconds become frames by dividing by deltaTime and rounding: wait 4.1 runs 41
				// frames, wait 0.2 runs 2, and wait 0 runs none but still prints a screen.
				case "wait": frames = (int)Math.Round(number[0] / Time.deltaTime); break;
				// continue skips both the frames and the screen line, so an unknown command leaves
				// no screen.
				default: Console.WriteLine("unknown command: " + line); continue;
			}
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
			}
			// Escape counts as held only during the frames of the back command that added it.
			Input.heldKeys.Clear();
			// Quitting is checked after the frames: the run ends with the line quits, the screen
			// for this command is not printed and the rest of the input is never read.
			if (Application.isQuitting)
			{
				Console.WriteLine("quits");
				return;
			}
			PrintScreen();
		}
	}

	/// <summary>
	/// A tap on a widget of the GUI; one whose collider is disabled takes no tap.
	/// </summary>
	static void Tap(string name, Action<GameObject> tapped)
	{
		// FindChild looks only at the GUI's direct children, by name; an unknown name gives null
		// and the tap is dropped without a message.
		Transform widget = GUIManager.Instance.transform.FindChild(name);
		if (widget != null && widget.GetComponent<Collider>().enabled)
		{
			tapped(widget.gameObject);
		}
	}

	static GameObject Make(string name, GameObject parent)
	{
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		return made;
	}

	static void Draw(GameObject target, params string[] materials)
	{
		target.AddComponent<MeshRenderer>().sharedMaterials = materials.Select(m => new Material { name = m }).ToArray();
	}

	/// <summary>
	/// Builds the scene as the editor would hold it, wiring each field as the inspector would;
	/// nothing wakes here, since the first Engine.Frame does that.
	/// </summary>
	static MarkerBehaviour BuildScene(string instructions)
	{
		GameObject camera = Make("ARCamera", null);
		camera.AddComponent<Camera>();
		camera.AddComponent<QCARBehaviour>();
		camera.AddComponent<KeepAliveBehaviour>();
		camera.AddComponent<WebCamBehaviour>();
		camera.AddComponent<BGRenderingBehaviour>();
		camera.AddComponent<SetBGCameraLayerBehaviour>();
		camera.AddComponent<ComponentFactoryStarterBehaviour>();
		camera.AddComponent<TextRecoBehaviour>();
		camera.AddComponent<SmartTerrainBehaviour>();
		camera.AddComponent<UserDefinedTargetBuildingBehaviour>();

		marker = Make("Marker", null);
		MarkerBehaviour trackable = marker.AddComponent<MarkerBehaviour>();
		trackable.TrackableName = "Marker";
		SubscriebableEventHandler eventHandler = marker.AddComponent<SubscriebableEventHandler>();
		marker.AddComponent<WireframeTrackableEventHandler>();
		marker.AddComponent<TurnOffBehaviour>();
		Draw(marker, "Placeholder");
		marker.AddComponent<MeshFilter>();
		// The model sits under ScaleContainer, whose x scale PrintScreen shows as the zoom.
		scaleContainer = Make("ScaleContainer", marker);
		model = Make("Model", scaleContainer);
		model.AddComponent<Animation>().AddState("Base");
		Draw(model, "Metal");
		model.AddComponent<Collider>();
		model.AddComponent<WireframeBehaviour>();
		GameObject occluder = Make("Occluder", marker);
		occluder.AddComponent<MaskOutBehaviour>().maskMaterial = new Material { name = "Mask" };
		Draw(occluder, "Glass", "Steel");
		GameObject wordObject = Make("Word", marker);
		wordObject.AddComponent<WordBehaviour>();
		wordObject.AddComponent<TurnOffWordBehaviour>();
		Draw(wordObject, "Font");
		Draw(Make("Text", wordObject), "Font");
		Make("VirtualButton", marker).AddComponent<VirtualButtonBehaviour>();
		Make("MultiTarget", null).AddComponent<MultiTargetBehaviour>();
		Make("Prop", null).AddComponent<PropBehaviour>();
		Make("Surface", null).AddComponent<SurfaceBehaviour>();

		// The viewer's clips are named 1, 2 and 3; PrintScreen shows the first of them that plays.
		viewer = Make("Viewer", null);
		Animation clips = viewer.AddComponent<Animation>();
		clips.AddState("1");
		clips.AddState("2");
		clips.AddState("3");

		GameObject controller = Make("Controller", null);
		GestureHandler gestures = controller.AddComponent<GestureHandler>();
		StepController steps = controller.AddComponent<StepController>();
		steps.TargetGameObject = model;
		steps.InstructionAsset = new TextAsset(instructions);
		steps.EventHandler = eventHandler;
		steps.GHandler = gestures;
		steps.ScaleContainer = scaleContainer;
		// Six periods, one per step toggle: step i covers animation time 2i to 2i+2, so step 0 is
		// (0,2) and step 5 is (10,12).
		steps.AnimationsPeriods = Enumerable.Range(0, 6).Select(i => new Vector2(2 * i, 2 * i + 2)).ToArray();
		controller.AddComponent<GUIInit>().TargetGameObject = viewer;

		GameObject bottom = Make("Bottom", null);
		bottom.transform.localPosition = new Vector3(0, -800, 0);
		GameObject center = Make("Center", null);
		messageButton = Make("MessageButton", null);
		TweenTransform tween = messageButton.AddComponent<TweenTransform>();
		tween.from = bottom.transform;
		tween.to = center.transform;
		MessageButton message = messageButton.AddComponent<MessageButton>();
		message.TweenTransform = tween;
		message.BottomTransform = bottom.transform;
		message.CenterTransform = center.transform;
		// Binding onFinished to MessageButton.OnTweenFinish lets the end of the tween reach the
		// button.
		tween.onFinished = message.OnTweenFinish;
		return trackable;
	}

	static UILabel Label(GameObject target, string text)
	{
		UILabel label = target.AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static ButtonDisabler Button(GameObject gui, string name, bool enabled)
	{
		GameObject button = Make(name, gui);
		// The collider is what Tap checks, so a button whose collider is disabled ignores next and
		// previous.
		button.AddComponent<Collider>();
		ButtonDisabler disabler = button.AddComponent<ButtonDisabler>();
		disabler.Label = Label(button, name);
		disabler.EnableLabelColor = disabler.Label.color = new Color(1, 1, 1, 1);
		disabler.EnableLabelEffectColor = disabler.Label.effectColor = new Color(0, 0, 0, 1);
		disabler.DisableLabelColor = new Color(0.5f, 0.5f, 0.5f, 1);
		disabler.DisableLabelEffectColor = new Color(0.2f, 0.2f, 0.2f, 1);
		disabler.Enable = enabled;
		return disabler;
	}

	static GameObject BuildGUI()
	{
		GameObject gui = Make("GUI", null);
		GUIManager manager = gui.AddComponent<GUIManager>();
		manager.StepCountLabel = Label(Make("StepCountLabel", gui), "1");
		manager.HeaderLabel = Label(Make("HeaderLabel", gui), "");
		manager.NextButtonDisabler = Button(gui, "Next", true);
		manager.PreviousButtonDisabler = Button(gui, "Previous", false);
		for (int i = 0; i < 6; i++)
		{
			GameObject toggleObject = Make(i.ToString(), gui);
			toggleObject.AddComponent<Collider>();
			UIToggle toggle = toggleObject.AddComponent<UIToggle>();
			toggle.group = 1;
			// The value is set before onChange is assigned, so turning the first toggle on here
			// calls no ToggleChange; OnEnable has not run yet either, so UIToggle.list is empty
			// and no other toggle is switched off.
			toggle.value = i == 0;
			toggle.onChange = manager.ToggleChange;
			toggleObject.AddComponent<UIPlaySound>().clip = "step" + (i + 1);
		}
		return gui;
	}

	/// <summary>
	/// Prints one screen line whose parts are separated by " | ", each opening with the keyword
	/// that the tests look for.
	/// </summary>
	static void PrintScreen()
	{
		GUIManager gui = GUIManager.Instance;
		AnimationState state = model.animation["Base"];
		string clip = new[] { "1", "2", "3" }.FirstOrDefault(viewer.animation.IsPlaying) ?? "none";
		// Renderers are filtered on enabled only, so the list holds every enabled renderer of the
		// marker and its children with its material names, for example Model(Metal).
		var drawn = marker.GetComponentsInChildren<Renderer>(true).Where(r => r.enabled)
			.Select(r => r.name + "(" + string.Join(",", r.sharedMaterials.Select(m => m.name)) + ")");
		// Engine.Frame clears boxText, so only a box drawn in the last frame shows, and only its
		// last line; with no box the part is the word gesture followed by nothing.
		string[] box = (GUI.boxText ?? "").TrimEnd('\n').Split('\n');
		Vector3 position = messageButton.transform.localPosition;
		Console.WriteLine($"step {gui.StepCountLabel.text}: {gui.HeaderLabel.text} | previous {OnOff(gui.PreviousButtonDisabler.Enable)}" +
			$" next {OnOff(gui.NextButtonDisabler.Enable)} | Base {state.time:0.00} x{state.speed} {(model.animation.IsPlaying("Base") ? "plays" : "stopped")}" +
			$" | viewer {clip} | scale {scaleContainer.transform.localScale.x:0.####} | drawn {string.Join(" ", drawn)}" +
			$" | message {position.x},{position.y} | gesture {box.Last()}");
	}

	static string OnOff(bool enabled)
	{
		return enabled ? "on" : "off";
	}
}
