namespace FenroRa
{
    /// <summary>
    /// The folder of the user's theme files.
    /// </summary>
    public interface IThemeFilesDirectoryPath : IFilesDirectoryPath
    {
    }
}
