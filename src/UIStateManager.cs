/*
 * Keeps one persistent manager that maps each UI state to a view, loaded either at registration or
 * on first use, and switches between them. RegisterState must run first for every state that
 * SwitchState is given, since SwitchState reads both the current and the target entry; the first
 * registered state becomes current. SwitchState sets isTransitioning, and with a transition it
 * fades the overlay and grows the logo before swapping views. HideTransition must then be called
 * to fade back and clear the flag, or later switch requests are ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIStateManager : MonoBehaviour 
{
	public enum UIState {None, WelcomeView, GameView, GameOverView, ChickSelectionView, GachaView};

	public Camera UICamera;
	private static UIStateManager instance;

	public UIState currentState {get; private set;}
	public UIState previousState {get; private set;}

	private IDictionary<UIState, UIStateVO> stateViewDict;

	public Transform UILayer;
	public UnityEngine.UI.Image transition;
	public Color transitionToColor;
	public Transform logo;

	private Color fromColor;

	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new GameObject given this
	/// component.
	/// </summary>
	public static UIStateManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(UIStateManager)) as UIStateManager;
				
				if (instance == null) {
					instance = new GameObject ("UIStateManager").AddComponent<UIStateManager> ();
				}	
			}
			return instance;
		}
	}

	public bool isTransitioning {get; private set;}

	private void Awake()
	{
		// Keeps the manager alive across scene loads, which SwitchState may trigger mid-switch.
		DontDestroyOnLoad(gameObject);
		currentState = UIState.None;

		stateViewDict = new Dictionary<UIState, UIStateVO>();
	}

	public void SwitchState(UIState state, bool useTransition, int scene)
	{
		// Drops requests while a switch is in progress rather than queueing them.
		if (isTransitioning)
			return;

		isTransitioning = true;

		UIStateVO currentView;
		stateViewDict.TryGetValue(currentState, out currentView);
		UIStateVO newView;
		stateViewDict.TryGetValue(state, out  newView);

		if(newView.view == null)
		{
			Debug.Log(this + "State prefab not found, loading now... " + newView.prefabPath);
			newView.view = LoadView(newView.prefabPath);
		}

		if(currentView.view != null && newView.view != null)
		{
			if(useTransition)
			{
				// Remembers the overlay colour so HideTransition can fade back to it.
				fromColor = transition.color;

				Sequence sequence = DOTween.Sequence();
				sequence.Append(transition.DOColor(transitionToColor, 0.18f));
				// Views swap only when the logo scale-up ends, about 0.48s in (0.18s fade plus
				// 0.3s scale).
				sequence.Append(logo.DOScale(Vector3.one*2f, 0.3f).SetEase(Ease.OutBack).OnComplete(()=>{
					currentView.view.Hide();

					// A negative scene index means no scene load; otherwise it is cast to
					// SceneManager.Scenes.
					if(scene > -1)
						SceneManager.Instance.LoadScene((SceneManager.Scenes)scene, true);

					newView.view.Show();
					previousState = currentState;
					currentState = state;
				}));
			}
			else
			{
				currentView.view.Hide();

				if(scene > -1)
					SceneManager.Instance.LoadScene((SceneManager.Scenes)scene, true);

				newView.view.Show();
				previousState = currentState;
				currentState = state;
				// Without a transition the switch completes at once, so the flag is cleared here.
				isTransitioning = false;
			}
		}
		else
		{
			Debug.LogError(this + " State prefab not found");
			isTransitioning = false;
		}
	}

	public void HideTransition()
	{
		// Does nothing unless a switch is in progress.
		if(isTransitioning)
		{
			Sequence sequence = DOTween.Sequence();
			sequence.Append(transition.DOColor(transitionToColor, 0.2f));
			sequence.Append(logo.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InQuad));
			// Join runs the fade back to fromColor alongside the logo shrink; the flag clears only
			// when the whole sequence ends.
			sequence.Join(transition.DOColor(fromColor, 0.2f)).OnComplete(()=>{
				isTransitioning = false;
			});
		}
	}

	/// <summary>
	/// Returns the Selectable found by GetComponentInChildren, else tries each child in order, else
	/// null.
	/// </summary>
	private Selectable GetSelectableGo(GameObject go)
	{
		if(go.GetComponentInChildren<Selectable>() != null)
			return go.GetComponentInChildren<Selectable>();
		
		if(go.transform.childCount > 0)
		{
			for(int i=0; i<go.transform.childCount; i++)
			{
				Transform child = go.transform.GetChild(i);
				Selectable selectable = GetSelectableGo(child.gameObject);
				if(selectable != null)
					return selectable;
			}
		}			

		return null;
	}

	private IUIView LoadView(string path)
	{
		// Instantiates the Resources prefab, keeps it inactive, parents it to UILayer keeping
		// local layout, centres it and returns its IUIView.
		GameObject go = (GameObject)Instantiate(Resources.Load(path));
		go.SetActive(false);
		go.transform.SetParent(UILayer, false);
		go.transform.localPosition = Vector3.zero;

		return go.GetComponent<IUIView>();
	}

	public void RegisterState(UIState state, string path, bool preLoad)
	{
		// A duplicate state is logged as an error and its new path is ignored.
		if(!stateViewDict.ContainsKey(state))
		{
			UIStateVO uiStateVo = new UIStateVO(path);
			if(preLoad)
				uiStateVo.view = LoadView(path);

			stateViewDict.Add(state, uiStateVo);

			// The first registered state becomes current without being shown.
			if(currentState == UIState.None)
				currentState = state;
		}
		else
		{
			Debug.LogError(this +  " Error Key " + state + " already exists");
		}
	}
}
