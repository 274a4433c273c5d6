/*
 * Orders FileInfo objects by ascending CreationTime for non-generic sorts that take an IComparer;
 * both arguments must be FileInfo.
 */
using System;
using System.Collections;
using System.IO;

namespace selreTia
{
    // Compares files by their creation time.
    public class FileComparer : IComparer
    {
        int IComparer.Compare(object o1, object o2)
        {
            FileInfo lvThis = o1 as FileInfo;
            FileInfo lvThat = o2 as FileInfo;
            return lvThis.CreationTime.CompareTo(lvThat.CreationTime);
        }
    }
}
