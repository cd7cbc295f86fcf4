// Stand-in for EasyStorage's device event arguments (EasyStorage is not served as a package).
using System;

namespace EasyStorage
{
    public enum SaveDeviceEventResponse
    {
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }
}
