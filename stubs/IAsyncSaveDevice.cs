// Stand-in for EasyStorage's save device interface (EasyStorage is not served as a package),
// with only the members that the game calls.
using System.IO;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public delegate void SaveCompletedEventHandler(object sender, FileActionCompletedEventArgs args);

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }

        event SaveCompletedEventHandler SaveCompleted;

        bool FileExists(string containerName, string fileName);

        void SaveAsync(string containerName, string fileName, FileAction saveAction);

        void Load(string containerName, string fileName, FileAction loadAction);
    }
}
