/*
 * Models a device's file system in memory as a tree: each FakeDirectory holds its own element, the
 * file elements directly inside it, and its child directories. Paths use backslashes and start
 * with one. Each public path method splits the path and acts on this node's own lists when only
 * one name follows the leading backslash. Otherwise it passes the remainder to the child whose
 * name matches the first segment, and throws when no child matches. Entries arrive as message
 * strings parsed by FakeDirQueryElement or through CreateFakeDir, and listings leave as message
 * strings from GetDirList.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Comm
{
    public class FakeDirectory
    {
        private FakeDirQueryElement mMyDQE;
        /// <summary>
        /// File elements directly in this directory; AddFakeFileToParent keeps folders out.
        /// </summary>
        ArrayList mFileList;
        /// <summary>
        /// Child FakeDirectory nodes, each holding its own subtree.
        /// </summary>
        ArrayList mDirList;

        public FakeDirectory(string aDIDMsg, bool aIsRoot)
        {
            if (aIsRoot)
            {
                // A root carries only the device ID; the other fields of its element stay null.
                mMyDQE = new FakeDirQueryElement();
                mMyDQE.DeviceID = aDIDMsg;
                mMyDQE.ElementName = null;
                mMyDQE.FileSize = null;
                mMyDQE.FileType = null;
                mMyDQE.ModifiedDate = null;
                mFileList = new ArrayList();
                mDirList = new ArrayList();
            }
            else
            {
                // A non-root node is parsed from a message string and must describe a folder.
                FakeDirQueryElement dqe = new FakeDirQueryElement(aDIDMsg);
                if (!dqe.IsFolder()) throw new Exception("constructor for FakeDirectory must use Folder element");
                mMyDQE = dqe;
                mFileList = new ArrayList();
                mDirList = new ArrayList();
            }
        }

        public FakeDirectory(FakeDirQueryElement aDQE)
        {
            if (!aDQE.IsFolder()) throw new Exception("constructor for FakeDirectory must use Folder element");
            mMyDQE = aDQE;
            mFileList = new ArrayList();
            mDirList = new ArrayList();
        }

        public FakeDirQueryElement MyDQE
        {
            get { return mMyDQE; }
        }

        public void AddFakeFileToParent(string aMsg)
        {
            FakeDirQueryElement dqe = new FakeDirQueryElement(aMsg);
            // Folder elements are ignored here, without error.
            if (dqe.IsFolder()) return; // not file

            foreach (FakeDirQueryElement f in mFileList)
            {
                if (!f.IsFolder())
                {
                    if (f.ElementName.Equals(dqe.ElementName))
                    {
                        // When a name repeats, the first element is kept and the new one
                        // discarded.
                        return; // duplicated file elements
                    }
                }
            }
            
            mFileList.Add(dqe);
        }

        public void AddFakeDirToParent(FakeDirectory aDir)
        {
            // no loop check
            foreach (FakeDirectory d in mDirList)
            {
                // A child counts as a duplicate only when both its device ID and its name match.
                if (d.MyDQE.DeviceID.Equals(aDir.MyDQE.DeviceID) &&
                    d.MyDQE.ElementName.Equals(aDir.MyDQE.ElementName))
                {
                    return; // duplicate dir elements
                }
            }

            mDirList.Add(aDir);
        }

        public ArrayList GetDirList(string aPath)
        {
            ArrayList fAL = new ArrayList();

            // The path \ lists this node: child directories first, then files, each as a message
            // string.
            if (aPath.Equals(@"\"))
            {
                foreach (FakeDirectory fd in mDirList)
                {
                    fAL.Add(fd.MyDQE.ToMsgString());
                }

                foreach (FakeDirQueryElement fdqe in mFileList)
                {
                    fAL.Add(fdqe.ToMsgString());
                }
                return fAL;
            }

            char[] delimiter = { '\\' };
            string[] mySubdir = aPath.Split(delimiter);

            // For \a\b the split is "", "a", "b", and Substring(2) leaves \b for the child named
            // a; for \a the remainder is empty, so the next line substitutes \ and the child lists
            // itself.
            string rFolderPath = aPath.Substring(mySubdir[1].Length + 1);
            if (mySubdir.Length == 2)
            {
                rFolderPath = @"\";
            }
            foreach (FakeDirectory fd in mDirList)
            {
                if (fd.MyDQE.ElementName.Equals(mySubdir[1]))
                {
                    return fd.GetDirList(rFolderPath);
                }
            }

            // No child of that name, so the path cannot be resolved.
            throw new Exception("fake file system error 001");
        }


        public bool IsEmpty()
        {
            if (mFileList.Count == 0 && mDirList.Count == 0) return true;
            else return false;
        }

        private bool DelFileFromParentFileList(string aFname)
        {
            foreach (FakeDirQueryElement f in mFileList)
            {
                if (f.ElementName.Equals(aFname))
                {
                    mFileList.Remove(f);
                    return true;
                }
            }

            return false;
        }

        private bool RemoveDirFromParentDirList(string aDirName)
        {
            foreach (FakeDirectory fd in mDirList)
            {
                if (fd.MyDQE.ElementName.Equals(aDirName))
                {
                    // A non-empty directory is left in place and false is returned.
                    if (!fd.IsEmpty()) return false;
                    // Returning right after Remove keeps the foreach from advancing over the
                    // changed ArrayList, which would throw.
                    mDirList.Remove(fd);
                    return true;
                }
            }
            return false;
        }

        private bool RenameDirPathFromParentList(string aOldName, string aNewName)
        {
            foreach (FakeDirQueryElement fdqe in mFileList)
            {
                if (fdqe.ElementName.Equals(aOldName))
                {
                    // Files are searched before directories, and only the first match is renamed.
                    fdqe.ElementName = aNewName;
                    return true;
                }
            }
            foreach (FakeDirectory fd in mDirList)
            {
                if (fd.MyDQE.ElementName.Equals(aOldName))
                {
                    fd.MyDQE.ElementName = aNewName;
                    return true;
                }
            }
            
            return false;
        }

        private bool AddEmptyDirIntoParentDirList(string aDirName)
        {
            foreach (FakeDirectory fd in mDirList)
            {
                // Only directory names are checked for clashes, not file names.
                if (fd.MyDQE.ElementName.Equals(aDirName)) return false;
            }
            FakeDirQueryElement fdqe = new FakeDirQueryElement();
            // The new folder element takes this node's device ID, size 0, type 1 and today's date
            // as yyyy/MM/dd; the FakeDirectory constructor throws unless IsFolder accepts it.
            fdqe.DeviceID = this.MyDQE.DeviceID;
            fdqe.ElementName = aDirName;
            fdqe.FileSize = "0";
            fdqe.FileType = "1";
            fdqe.ModifiedDate = DateTime.Now.ToString("yyyy/MM/dd");
            FakeDirectory newFd = new FakeDirectory(fdqe);
            mDirList.Add(newFd);
            return true;
        }

        public bool DelFakeFile(string aPath)
        {
            // A bare name with no backslash names a file directly in this node.
            if (!aPath.Contains('\\'))
            {
                return DelFileFromParentFileList(aPath);
            }
            else
            {
                char[] delimiter = { '\\' };
                string[] pathfn = aPath.Split(delimiter);
                if (pathfn.Length == 2)
                {
                    return DelFileFromParentFileList(pathfn[1]);
                }
                string rPath = aPath.Substring(pathfn[1].Length + 1);
                foreach (FakeDirectory d in mDirList)
                {
                    if (d.MyDQE.ElementName.Equals(pathfn[1]))
                    {
                        return d.DelFakeFile(rPath);
                    }
                }
                throw new Exception("fake file system error 010");
            }
        }

        public bool RemoveFakeDir(string aPath)
        {
            char[] delimiter = { '\\' };
            // Needs a leading backslash: a bare name splits into one part, and indexing pathfn[1]
            // throws.
            string[] pathfn = aPath.Split(delimiter);
            if (pathfn.Length == 2)
            {
                return RemoveDirFromParentDirList(pathfn[1]);                
            }
            string rPath = aPath.Substring(pathfn[1].Length + 1);
            foreach (FakeDirectory d in mDirList)
            {
                if (d.MyDQE.ElementName.Equals(pathfn[1]))
                {
                    return d.RemoveFakeDir(rPath);
                }
            }
            throw new Exception("fake file system error 020");
        }

        public bool CreateFakeDir(string aPath)
        {
            char[] delimiter = { '\\' };
            string[] pathfn = aPath.Split(delimiter);
            if (pathfn.Length == 2)
            {
                // False when a directory of that name already exists; missing intermediate
                // directories are never created, so the search below throws for them.
                return AddEmptyDirIntoParentDirList(pathfn[1]);
            }
            string rPath = aPath.Substring(pathfn[1].Length + 1);
            foreach (FakeDirectory d in mDirList)
            {
                if (d.MyDQE.ElementName.Equals(pathfn[1]))
                {
                    return d.CreateFakeDir(rPath);
                }
            }
            throw new Exception("fake file system error 030");
        }

        public bool RenameDirFile(string aOldPath, string aNewPath)
        {
            char[] delimiter = { '\\' };
            string[] oldPathfn = aOldPath.Split(delimiter);
            // Both paths are walked in step, but only the old path chooses the route; the new path
            // gives just its segment at the depth where the rename happens, so \a\x to \z\y
            // renames x inside a to y.
            string[] newPathfn = aNewPath.Split(delimiter);
            if (oldPathfn.Length == 2)
            {
                return RenameDirPathFromParentList(oldPathfn[1], newPathfn[1]);            
            }
            string rOldPath = aOldPath.Substring(oldPathfn[1].Length + 1);
            string rNewPath = aNewPath.Substring(newPathfn[1].Length + 1);
            foreach (FakeDirectory d in mDirList)
            {
                if (d.MyDQE.ElementName.Equals(oldPathfn[1]))
                {
                    return d.RenameDirFile(rOldPath, rNewPath);
                }
            }
            throw new Exception("fake file system error 020");
        }
   
        public bool ParseAndAddWholePath(string aPath)
        {

            return true;
        }
    }
}
