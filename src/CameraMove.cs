using UnityEngine;

/// <summary>
/// The battle camera's movement; PauseMove stops it (when the leader dies).
/// </summary>
public class CameraMove : MonoBehaviour
{
    public static CameraMove Instance;

    private bool isPaused;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void PauseMove()
    {
        isPaused = true;
    }
}
