/*
 * Service contract for fetching files by id and saving a file.
 */
namespace OnlineImza.Core.Infra.Base
{
    public interface ICustomService
    {
        FileDetailsCollection GetFilesFromServer(string fileId);
        void SaveFile(FileDetails file, object tag);
    }
}
