/*
 * Runs the splash screen and starts the game once two things have finished: the logo tween and the
 * manager's Ready event. Update polls both flags. gameLoading makes LoadGame run once. LoadGame
 * sends a synthetic pointer-down to fakeEventTarget, then switches the UI to WelcomeView.
 */
using UnityEngine;
using DG.Tweening;

public class PreLoading : MonoBehaviour
{
    public SpriteRenderer logo;
    public PogoChickTouchInputModule inputModule;
    public AudioSource sound;
    public GameObject fakeEventTarget;
    
    bool managerReady;
    bool logoReady;
    bool gameLoading;

    void Start()
    {
        // The logo shrinks to zero over 2.5 s. The sound plays when that step completes. The logo
        // then grows back over 2.5 s, and OnShowLogoComplete fires at the end.
        DOTween
        .Sequence()
        .Append(logo.transform.DOScale(Vector3.zero, 2.5f).OnComplete(() =>{
            sound.Play();
        }))
        .Append(logo.transform.DOScale(Vector3.one, 2.5f))
        .Join(logo.DOColor(Color.white, 2f))
        .Join(logo.transform.DOMoveY(0,1.2f))
        .OnComplete(OnShowLogoComplete);

        // Subscribing before Init means a Ready raised during Init is still caught.
        PogoChickManager.Instance.Ready += OnManagerReady;
        PogoChickManager.Instance.Init();
    }

    void InitGameInput()
    {
        var fakePointerData = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        fakePointerData.eligibleForClick = true;
        fakePointerData.delta = Vector2.zero;
        fakePointerData.dragging = false;
        fakePointerData.useDragThreshold = true;
        fakePointerData.pressPosition = new Vector2(100, 100);
        fakePointerData.pointerPressRaycast = new UnityEngine.EventSystems.RaycastResult();

        // important : must be pointerDown event!!!
        UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(fakeEventTarget, fakePointerData, UnityEngine.EventSystems.ExecuteEvents.pointerDownHandler);
    }

    void OnManagerReady()
    {
        PogoChickManager.Instance.Ready -= OnManagerReady;
        managerReady = true;
    }

    void OnShowLogoComplete()
    {
        logoReady = true;
    }

    void LoadGame()
    {
        InitGameInput();
        UIStateManager.Instance.SwitchState(UIStateManager.UIState.WelcomeView,true, 1);
    }

    void Update()
    {
        if (managerReady && logoReady && !gameLoading)
        {
            // Set before LoadGame so later frames skip the block.
            gameLoading = true;
            LoadGame();
        }
    }
}
