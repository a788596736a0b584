// Replacement for the SevenZip archive library (not served here). The program names the type only as a property
// type and calls nothing on it, so it is an empty class.
namespace SevenZip
{
    /// <summary>
    /// An archive reader; no member is used.
    /// </summary>
    public class SevenZipExtractor
    {
    }
}
