/*
 * Sorts FileInfo objects by creation time, earliest first, through the non-generic IComparer, for
 * example with Array.Sort.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;

namespace telteTra
{
    public class FileComparer : IComparer
    {
        int IComparer.Compare(object o1, object o2)
        {
            FileInfo fi1 = o1 as FileInfo;
            FileInfo fi2 = o2 as FileInfo;
            return fi1.CreationTime.CompareTo(fi2.CreationTime);
        }
    }
}
