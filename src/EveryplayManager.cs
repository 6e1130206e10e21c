/*
 * A singleton that Instance finds or creates, and that Awake keeps across scene loads. Share and
 * ShowGallery each log an analytics event. OnReadyForRecording stores the readiness flag it is
 * given, and FaceCamRecordingPermission stores whether permission was granted.
 */
using UnityEngine;

public class EveryplayManager : MonoBehaviour 
{
    private static EveryplayManager instance = null;

    public static EveryplayManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Lookup mirrors AnalyticsManager.Instance: it searches the scene first and
                // creates a hosting GameObject only when none exists.
                instance = FindObjectOfType(typeof(EveryplayManager)) as EveryplayManager;

                if (instance == null)
                {
                    instance = new GameObject("EveryplayManager").AddComponent<EveryplayManager>();
                }
            }

            return instance;
        }
    }

    bool readyForRecording = false;
    bool faceCamPermissionGranted = false;

    public void Init()
    {
        
    }

    void StartFaceCam()
    {
    }

    void FaceCamRecordingPermission(bool granted)
    {
        faceCamPermissionGranted = granted;

        if (faceCamPermissionGranted)
        {
        }
    }

    void OnReadyForRecording(bool enabled)
    {
        // Logs the new readiness value before storing it in readyForRecording.
        Debug.Log(this + " OnReadyForRecording - " + enabled);
        readyForRecording = enabled;
    }

    public bool ReadyForRecording
    {
        get
        {
            return false;
        }
    }
    
    public void StartRecording()
    {
        if (ReadyForRecording)
        {
        }
    }

    public void StopRecording(string score)
    {
    }

    public void PauseRecording()
    {
    }

    public void ResumeRecording()
    {
    }

    public void Share()
    {
        AnalyticsManager.Instance.LogEveryPlayShare();
    }

    public void ShowGallery()
    {
        AnalyticsManager.Instance.LogEveryPlayGallery();
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
