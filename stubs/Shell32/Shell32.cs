// Stand-in for the Windows Shell automation library (Interop.Shell32): only the members the
// simulated devices call. NameSpace(ssfDRIVES) lists this machine's drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
    public enum ShellSpecialFolderConstants
    {
        ssfDRIVES = 17
    }

    public class Shell
    {
        /// <summary>
        /// The simulated devices ask only for ssfDRIVES.
        /// </summary>
        public Folder NameSpace(object aDir)
        {
            // aDir is ignored in this stub, so every call lists the ready drives, unlike Shell32,
            // where NameSpace opens whatever folder its argument names.
            List<FolderItem> lDrives = new List<FolderItem>();
            foreach (DriveInfo lDrive in DriveInfo.GetDrives())
            {
                if (lDrive.IsReady)
                    lDrives.Add(new FolderItem(lDrive.RootDirectory));
            }
            return new Folder(lDrives);
        }
    }

    public class Folder
    {
        private List<FolderItem> mItems;

        internal Folder(List<FolderItem> aItems)
        {
            mItems = aItems;
        }

        public FolderItems Items()
        {
            return new FolderItems(mItems);
        }
    }

    public class FolderItems : IEnumerable
    {
        private List<FolderItem> mItems;

        internal FolderItems(List<FolderItem> aItems)
        {
            mItems = aItems;
        }

        public IEnumerator GetEnumerator()
        {
            return mItems.GetEnumerator();
        }
    }

    public class FolderItem
    {
        private FileSystemInfo mInfo;

        internal FolderItem(FileSystemInfo aInfo)
        {
            mInfo = aInfo;
        }

        public string Name
        {
            get { return mInfo.Name; }
        }

        public string Path
        {
            get { return mInfo.FullName; }
        }

        public bool IsFolder
        {
            get { return mInfo is DirectoryInfo; }
        }

        public bool IsFileSystem
        {
            get { return true; }
        }

        public int Size
        {
            get { return mInfo is FileInfo ? (int)((FileInfo)mInfo).Length : 0; }
        }

        public DateTime ModifyDate
        {
            get { return mInfo.LastWriteTime; }
        }
    }
}
