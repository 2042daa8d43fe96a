/// <summary>
/// AI of the Mx104 units, whose ground movement reads IsWarning from it; it thinks as AI_Mx100.
/// </summary>
public class AI_Mx104 : AI_Mx100
{
}
