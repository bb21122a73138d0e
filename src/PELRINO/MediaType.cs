namespace PELRINO
{
    /// <summary>
    /// The kind of file CommonUtils.SaveMedia saves to the album.
    /// </summary>
    public enum MediaType
    {
        Image,
        Video
    }
}
