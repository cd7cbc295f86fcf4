// Stand-in for EasyStorage's save completion arguments (EasyStorage is not served as a package).
using System;

namespace EasyStorage
{
    public class FileActionCompletedEventArgs : EventArgs
    {
    }
}
