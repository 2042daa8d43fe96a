/// <summary>
/// Character animation states; the names are the Spine clip names. Declared globally so it is
/// chosen over UnityEngine.AnimationState and Spine.AnimationState.
/// </summary>
public enum AnimationState
{
    IDLE0,
    IDLE1,
    IDLE2,
    MOBILE0,
    MOBILE1,
    ATTACK0,
    ATTACK1,
    HIT,
    DIE,
    FLY0,
    FLY1,
    FLY2,
    FLY3,
    STOP,
    BACK
}
