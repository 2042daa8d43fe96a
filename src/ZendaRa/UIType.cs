namespace ZendaRa
{
    /// <summary>
    /// A view's prefab path; Name is the path's last segment and becomes the view object's name.
    /// </summary>
    public class UIType
    {
        public string Path { get; private set; }

        public string Name { get; private set; }

        public UIType(string path)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
