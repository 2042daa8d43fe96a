using UnityEngine;

/// <summary>
/// The battle scene's input controller; isSkillRelease tells whether a magic skill may be released.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController Instance;

    public bool isSkillRelease = true;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
