namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A buff to apply: its data, and optionally a value that replaces the data's value.
    /// </summary>
    public class BuffInfo
    {
        public BuffData BuffData { get; private set; }
        public bool OverrideValue { get; private set; }
        public float OverridedValue { get; private set; }

        public BuffInfo(BuffData buffData)
        {
            BuffData = buffData;
        }

        public BuffInfo(BuffData buffData, float value)
        {
            BuffData = buffData;
            OverrideValue = true;
            OverridedValue = value;
        }
    }
}
