// Stand-in for EasyStorage's SharedSaveDevice (EasyStorage is not served as a package): a small
// working save device over real files. PromptForDevice picks a per-user folder, one subfolder a
// container. Saves and loads finish before they return, and SaveCompleted follows each save.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public class SharedSaveDevice : IGameComponent, IAsyncSaveDevice
    {
        string folder;

        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;

        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        public event SaveCompletedEventHandler SaveCompleted;

        public bool IsReady
        {
            get { return folder != null; }
        }

        public void Initialize()
        {
        }

        public void PromptForDevice()
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), AppDomain.CurrentDomain.FriendlyName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(Path.Combine(folder, containerName, fileName));
        }

        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            Directory.CreateDirectory(Path.Combine(folder, containerName));
            using (Stream stream = File.Create(Path.Combine(folder, containerName, fileName)))
                saveAction(stream);

            if (SaveCompleted != null)
                SaveCompleted(this, new FileActionCompletedEventArgs());
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (Stream stream = File.OpenRead(Path.Combine(folder, containerName, fileName)))
                loadAction(stream);
        }
    }
}
