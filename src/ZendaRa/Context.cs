namespace ZendaRa
{
    /// <summary>
    /// A context under its plain name; HomeSceneManager holds its first context as a Context.
    /// </summary>
    public class Context : BaseContext
    {
        public Context(UIType viewType) : base(viewType)
        {
        }
    }
}
