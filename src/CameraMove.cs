using UnityEngine;

/// <summary>
/// The battle camera; the leader's death calls PauseMove.
/// </summary>
public class CameraMove : MonoBehaviour
{
    public static CameraMove Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// The camera does not move here, so there is nothing to stop.
    /// </summary>
    public void PauseMove()
    {
    }
}
