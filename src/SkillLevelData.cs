using ZendaRa;
/// <summary>
/// Per-level skill effect, with up to two typed bonuses plus extra skill damage.
/// </summary>
[System.Serializable()]
public class SkillLevelData:ZendaRaObject
{
    public string id;//技能ID
    public string describe;//技能type1描述
    public string skillType1;//技能类型
    public float addValue1;//增加的值
    public string skillType2;//技能type2
    public float addValue2;//增加的值
    public float skillDamageAdditionalValue;//技能产生的特殊伤害附加值
}
