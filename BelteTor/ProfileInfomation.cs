/*
 * Lightweight notifying record of a profile's list ID, profile number and name, filled through its
 * single constructor.
 */
using System;
using ToolLibrary;

namespace BelteTor
{
    [Serializable]
    public class ProfileInfomation : NotificationBase
    {
        private byte _profileId;
        /// <summary>
        /// 配置序号
        /// </summary>
        public byte ProfileId
        {
            get => _profileId;
            set
            {
                // Like the other setters in this class, this passes false to SetValue where
                // ProfileBase passes true.
                SetValue(ref _profileId, value, false, "ProfileId");
            }
        }

        private string _name;
        /// <summary>
        /// 配置名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                SetValue(ref _name, value, false, "Name");
            }
        }

        private int _id;
        /// <summary>
        /// 配置项在调节器选择列表中的ID
        /// </summary>
        public int ID
        {
            get => _id;
            set
            {
                SetValue(ref _id, value, false, "ID");
            }
        }

        /// <summary>
        /// Each assignment goes through its property setter, so SetValue runs for all three values.
        /// </summary>
        public ProfileInfomation(int id, byte profileid, string name)
        {
            ID = id;
            ProfileId = profileid;
            Name = name;
        }
    }
}
