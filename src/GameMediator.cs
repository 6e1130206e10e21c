using UnityEngine;
using System.Collections;
using DG.Tweening;
using Zenrorel.Model;
using UnityEngine.UI;

public class GameMediator : MonoBehaviour {

    GameModel model;
    public ChickController chickPrefab;
    ChickController chick;

    public GameObject chickFTUE;

    public CamScroll cameraScroll;

    public Transform StartSign;

    public Image leftButton;
    public Image rightButton;

    public Canvas gameCanvas;

    public GameObject LeftThumb;
    public GameObject RightThumb;

    public SpriteRenderer blackBackground;


    void Start () {
        model = PogoChickManager.Instance.model;
        
        model.GameStart += GameStart;
        model.GamePaused += Pause;
        if (model.profile.IsTutorialCompleted)
        {
            LeftThumb.SetActive(false);
            RightThumb.SetActive(false);
        }
        gameCanvas.worldCamera = UIStateManager.Instance.UICamera;
        Time.timeScale = PogoChickManager.Instance.config.TimeStep;
        chick = Instantiate(chickPrefab.gameObject).GetComponent<ChickController>();
#if UNITY_WEBPLAYER
        RightThumb.SetActive(false);
        LeftThumb.SetActive(false);
#endif
    }

    void Pause() {
        DOTween.Kill(leftButton);
        DOTween.Kill(rightButton);
        if (leftButton.color.a == 0) {
            leftButton.DOFade(1, 0.5f).SetUpdate(true);
            rightButton.DOFade(1, 0.5f).SetUpdate(true);
        }
        else {
            leftButton.DOFade(0, 0.5f).SetUpdate(true);
            rightButton.DOFade(0, 0.5f).SetUpdate(true);
        }

    }

    IEnumerator StartGameDelay() {
        yield return new WaitForSeconds(1);
        model.OnGameStart();
    }

    void OnDestroy() {
        model.GameStart -= GameStart;
        model.GamePaused -= Pause;
        
    }

    void GameStart() {
        model.GameStart -= GameStart;
        Invoke("PlayGame", 0.1f);
    }

    public void PlayGame() {
        AnalyticsManager.Instance.LogNewGame();
        EveryplayManager.Instance.StartRecording();
        if (chick == null)
        {
            chick = Instantiate(chickPrefab.gameObject).GetComponent<ChickController>();
        }
        
        chick.inputs.Enabled = true;
        LeaderboardManager.Instance.SendAchievementProgress(LeaderboardManager.Achievements.PlayGames,1);
        chick.ChickExploded += OnChickExploded;
        cameraScroll.followTarget = chick.transform;
    }

    void FixedUpdate () {
        if (chick != null && chick.rBody != null ) {
            if (chick.inputs.enabled && Time.timeScale > 0)
            {
                CheckButtonInputs();
            }
        }
    }

    void CheckButtonInputs() {
        if (chick.inputs.Direction == -1)
        {
            leftButton.DOFade(1, 0.1f);
        }
        else
        {
            if (leftButton.color.a == 1)
                leftButton.DOFade(.5f, .25f);
        }

        if (chick.inputs.Direction == 1)
        {
            rightButton.DOFade(1, 0.1f);
        }
        else
        {
            if (rightButton.color.a == 1)
                rightButton.DOFade(.5f, .25f);
        }

        
            if (chick.inputs.enabled == false)
            {
                DOTween.Kill(leftButton);
                DOTween.Kill(rightButton);
                leftButton.DOFade(0, 1).SetUpdate(true);
                rightButton.DOFade(0, 1).SetUpdate(true);
            }
        
    }

    void OnChickExploded() {
        StartCoroutine(TriggerGameOver());
        model.SetTutorialCompleted();
        DOTween.Kill(leftButton);
        DOTween.Kill(rightButton);
        leftButton.DOFade(0, 1);
        rightButton.DOFade(0, 1);
        gameCanvas.gameObject.SetActive(false);
    }

    IEnumerator TriggerGameOver () {
        yield return new WaitForSeconds(.1f);
        ScoreManager.SubmitScore (Camera.main.transform.position);
        PogoChickManager.Instance.model.OnGameOver ();
        Time.timeScale = 1;
        LeaderboardManager.Instance.SendAchievementProgress (LeaderboardManager.Achievements.Reach10,0);
        LeaderboardManager.Instance.SendAchievementProgress (LeaderboardManager.Achievements.Reach50,0);
        LeaderboardManager.Instance.SendAchievementProgress (LeaderboardManager.Achievements.Reach100,0);
    }
}
