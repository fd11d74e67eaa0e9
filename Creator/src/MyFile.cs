namespace Creator
{
    /// <summary>
    /// One picture or video clip in the file list.
    /// </summary>
    public class MyFile
    {
        public string FileName { get; set; }
    }
}
