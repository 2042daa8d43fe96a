/// <summary>
/// Unit categories: ground, sky, building, base and magic.
/// </summary>
public enum CharacterType
{
    Ground,
    Sky,
    Building,
    Base,
    Magic
}
