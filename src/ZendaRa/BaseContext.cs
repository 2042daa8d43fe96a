namespace ZendaRa
{
    /// <summary>
    /// What a screen is opened with: the UIType of its view, plus whatever fields a subclass adds.
    /// </summary>
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}
