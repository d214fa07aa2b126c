/*
 * Holds a file's name and its raw bytes as settable properties.
 */
namespace OnlineImza.Core
{
    public class FileDetails
    {
        public string FileName { get; set; }
        public byte[] RawData { get; set; }
    }
}
