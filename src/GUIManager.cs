/*
 * Relays UI button and toggle clicks to the public actions onNextClick, onPreviousClick and
 * onToggleChange. Each action starts as an empty lambda, so Invoke works with no subscribers.
 * Instance builds the manager from the "GUI" prefab in Resources on first read if none exists.
 * Awake keeps the first registered manager and destroys later copies.
 */
using System;
using UnityEngine;
using System.Linq;

public class GUIManager : MonoBehaviour 
{
	#region SERVICE
	private static GUIManager instance = null;
	private static bool alreadyInit = false;
	/// <summary>
	/// Gets or sets the instance.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static GUIManager Instance {
		get{
			if(instance == null)
			{
				LoadFromPrefab();
			}
			return instance;
		}
		set{
			instance = value;
		}
	}
	#endregion	
	public Action onNextClick = () => {};
	public Action onPreviousClick = () => {};
	public Action<int> onToggleChange = (int i) => {};
	public UILabel StepCountLabel;
	public UILabel HeaderLabel;
	public ButtonDisabler NextButtonDisabler;
	public ButtonDisabler PreviousButtonDisabler;
	
	// Use this for initialization
	void Start () {

	}
	
	public void ActivateToggle(int index)
	{
		// Toggles are matched by object name equal to the index text, so index 3 finds a toggle
		// named "3". If no toggle matches, nothing changes.
		UIToggle element = UIToggle.list.ToArray().ToList().Find(x => x.name == index.ToString());
		if(element != null)
		{
			element.value = true;
		}
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		    Application.Quit();
	}
	
	void Awake()
	{
		// A copy woken after a manager is registered is destroyed, so the first one stays the
		// instance.
		if(alreadyInit)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
			alreadyInit = true;
		}
	}
	
	static void LoadFromPrefab()
	{
		GameObject newGameObject = GameObject.Instantiate(Resources.Load("GUI")) as GameObject;
		newGameObject.name = "GUI";
		GUIManager newGUIInstance = newGameObject.GetComponent<GUIManager>();
		if(newGUIInstance != null)
		{
			instance = newGUIInstance;
			alreadyInit = true;
		}		
	}
	
	public void ClickOnNextButton()
	{
		onNextClick.Invoke();			
		
	}
	
	public void ClickOnPreviousButton()
	{
		onPreviousClick.Invoke();				
	}
	
	public void ToggleChange()
	{
		if(UIToggle.current.value)
		{
			int index = 0;
			string name = UIToggle.current.name;
			// Only a toggle being switched on fires the event, and only if its name parses as an
			// int. For example, toggle "2" passes index 2.
			bool isInt = int.TryParse(name, out index);
			if(isInt)
			{
				onToggleChange.Invoke(index);	
			}
		}
	}
}
