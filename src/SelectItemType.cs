/// <summary>
/// What a home-screen carousel item stands for; PlayerScrollHelper builds Character items only.
/// </summary>
public enum SelectItemType
{
    Character,
    Props,
    Tower,
    Player
}
