namespace JALRITIA.Logs
{
    /// <summary>
    /// Lets the program shape the log file name: GetFileName receives the log file pattern
    /// (which holds {0} to {5}) and returns the name to write to.
    /// </summary>
    public interface FileNameFormater
    {
        string GetFileName(string fileName);
    }
}
