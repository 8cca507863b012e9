/*
 * Holds the settings of an animation action (an animation name, a play time and two flags) and
 * carries the name and time through a binary stream and between instances. Load and Save handle
 * these after the base class's own fields, and in the same order. CloneData copies from the
 * instance passed in, once the base copy has succeeded.
 */
namespace BelraVex
{
    [UEDisplayName("角色动作")]
    [UEActionDataTypeName(UEActionDataType.AnimationQueue)]
    public class UEActionAnimationData : UEActionData
    {
        protected float mAnimTime;
        protected bool  mDynTime;


        protected bool mIsLoop;

        /// <summary>
        /// 动作名
        /// </summary>
        protected string mAnim1 = string.Empty;

        public UEActionAnimationData()
            : base(UEActionType.AnimationQueue)
        {
        }

        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        [UEEditorField(UEEditorFieldTypes.ActionAnimation)]
        [UEDisplayName("动作名")]
        public string Animation
        {
            get { return this.mAnim1; }
            set { this.mAnim1 = value; }
        }

        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        [UEDisplayName("动作资源是否循环")]
        public string IsLoop
        {
            get { return this.mIsLoop.ToString(); }
            // The property grid edits this value as text. The setter uses bool.Parse, so it
            // accepts only "True" or "False" in any case, with surrounding spaces allowed. Any
            // other text, null included, throws.
            set { this.mIsLoop = bool.Parse(value); }
        }

        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        [UEDisplayName("动作时间")]
        public float AnimTime
        {
            get { return this.mAnimTime; }
            set { this.mAnimTime = value; }
        }

        [UEDisplayName("是否同步动作条时间")]
        public bool DynTime
        {
            get { return this.mDynTime; }
            set { this.mDynTime = value; }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }
            this.Animation = EditSLBinary.LoadString(fs);

            // 兼容以往版本
            if (version == 11)
            {
                // Streams of version 11 store the time as a 32-bit integer, which
                // UEMathUtil.ConvertToFloat turns into the float. Every other version stores a raw
                // single.
                this.AnimTime = UEMathUtil.ConvertToFloat(fs.Reader.ReadInt32());
            }
            else
            {
                this.AnimTime = fs.Reader.ReadSingle();
            }

            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;
            }
            EditSLBinary.SaveString(fs, this.mAnim1);
            // The time is always written as a raw single, which matches the non-11 branch of Load.
            fs.Writer.Write(this.AnimTime);
            return true;
        }

        internal override bool CloneData(UEActionData clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }

            // The argument is the source, and its values are copied into this instance.
            this.mAnim1 = (clone as UEActionAnimationData).Animation;
            this.AnimTime = (clone as UEActionAnimationData).AnimTime;

            return true;
        }
    }
}
