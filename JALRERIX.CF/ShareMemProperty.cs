/*
 * Holds the name and byte size of the shared-memory region that ShareMem opens, as unchecked
 * get/set properties; Reset supplies defaults and Clone makes a shallow copy.
 */
using System;
using System.Xml.Serialization;
namespace JALRERIX.CF
{
    /// <summary>
    ///     共享内存通讯参数编辑类
    /// </summary>
    [Serializable]
    public class ShareMemProperty : CommunicationProperty
    {
        #region ...Variables

        private string _shareMemName;
        private long _memSize;
        #endregion

        #region ...Constructor

        /// <summary>
        ///     构造函数
        /// </summary>
        public ShareMemProperty()
        {

        }

        #endregion

        #region ...Properties

        public string ShareMemName
        {
            get => _shareMemName;
            set => _shareMemName = value;
        }

        public long MemSize
        {
            get => _memSize;
            set => _memSize = value;
        }
      
        #endregion

        #region ...Methods

        public override object Clone()
        {
            return MemberwiseClone();
        }

        public override void Reset()
        {
            CommName = "ShareMem";
            CommType = CommType.ShareMem;
            CommParaVolatility = false;
            ShareMemName = "Global\\ZQShareMem";
            // The L suffix makes the product long: 1024 × 5 × 1024 × 1024 = 5,368,709,120 bytes (5
            // GiB), which would overflow an int.
            MemSize = 1024L * 5 * 1024 * 1024;
        }

        #endregion
    }
}
