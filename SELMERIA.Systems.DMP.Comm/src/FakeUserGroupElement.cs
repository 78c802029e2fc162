using System;
using System.Collections;
using System.Collections.Generic;

namespace SELMERIA.Systems.DMP.Comm
{
    /// <summary>
    /// One user group of a fake device with its users and their passwords.
    /// </summary>
    public class FakeUserGroupElement
    {
        public String GroupName;
        private Dictionary<String, String> mUsers = new Dictionary<String, String>();

        public void AddUserName(String aUname, String aPwd)
        {
            mUsers[aUname] = aPwd;
        }

        public void DeleteUser(String aUname)
        {
            mUsers.Remove(aUname);
        }

        public bool IsValidPassword(String aUname, String aPwd)
        {
            String lPwd;
            return mUsers.TryGetValue(aUname, out lPwd) && lPwd == aPwd;
        }

        /// <summary>
        /// Returns false only when the group holds the user and the old password is wrong; a group
        /// without the user has nothing to change.
        /// </summary>
        public bool ChangePwd(String aUname, String aOldPwd, String aNewPwd)
        {
            if (!mUsers.ContainsKey(aUname))
                return true;
            if (!IsValidPassword(aUname, aOldPwd))
                return false;
            mUsers[aUname] = aNewPwd;
            return true;
        }

        public bool EmptyUserList()
        {
            return mUsers.Count == 0;
        }

        public ArrayList GetUsersArray()
        {
            return new ArrayList(mUsers.Keys);
        }
    }
}
