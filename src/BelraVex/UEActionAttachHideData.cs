/*
 * Holds the two flags of an attachment-hide action (whether to hide the attachment and whether to
 * restore it at the end) and carries them through a binary stream after the base class fields, and
 * between instances.
 */
namespace BelraVex
{
    [UEDisplayName("挂件隐藏")]
    [UEActionDataTypeName(UEActionDataType.AttachVisible)]
    public class UEActionAttachHideData : UEActionData
    {
        // 默认开始时隐藏指定挂件，结束时恢复指定挂件
        protected bool mRecover = true;
        protected bool mHide    = true;
        public UEActionAttachHideData()
            : base(UEActionType.AttachVisible)
        { }

        [UEDisplayName("是否隐藏挂件")]
        public bool Hide
        {
            get { return mHide; }
            set { mHide = value; }
        }
        
		[UEDisplayName("是否结束时恢复隐藏的挂件")]
        public bool Recover
        {
            get { return mRecover; }
            set { mRecover = value; }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if(fs == null ||(object)fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }
            // The flags are read in the order Save writes them, hide first and then recover.
            // Swapping the order on only one side would exchange the two flags.
            mHide = fs.Reader.ReadBoolean();
            mRecover = fs.Reader.ReadBoolean();
            return true;
        }
        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || (object)fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;
            }
            fs.Writer.Write(mHide);
            fs.Writer.Write(mRecover);
            return true;
        }

        internal override bool CloneData(UEActionData clone)
        {
			if (!base.CloneData(clone)) 
			{
                return false;
            }

            // Copies both flags from the argument into this instance, only after the base copy has
            // succeeded.
            mHide    = (clone as UEActionAttachHideData).mHide;
            mRecover = (clone as UEActionAttachHideData).mRecover;

            return true;
        }
    }
}
