/*
 * Holds the names that describe returning a weapon attachment to the hand: the attachment name and
 * two attach node names, with defaults for the right-hand weapon. Load and Save move the three
 * strings through a binary stream after the base fields. CloneData copies them from another
 * instance of the same type.
 */
namespace BelraVex
{
    [UEDisplayName("武器回归手部")]
    [UEActionDataTypeName(UEActionDataType.AttachHoming)]
    public class UEActionAttachHomingData : UEActionData
    {
        protected bool   mCanChangeHanger = false;

        /// <summary>
        /// These defaults stay in place until the editor or Load overwrites them.
        /// </summary>
        protected string mAttachName   = "RightHand";
        protected string mAttachedNode = "HH_RightHandWeapon";
        protected string mAttachNode   = "CC_Weapon";

        public UEActionAttachHomingData()
            : base(UEActionType.AttachHoming)
        { }

        [UEPropertyShow(UEPropertyShowType.ReadOnly)]
        [UEEditorField(UEEditorFieldTypes.AttachHanger)]
        [UEDisplayName("挂件名称")]
        public string AttachName
        {
            get { return mAttachName; }
            set { mAttachName = value; }
        }

        [UEDisplayName("CC挂点名称")]
        public string AttachNode
        {
            get { return mAttachNode; }
            set { mAttachNode = value; }
        }

        [UEDisplayName("HH挂点名称")]
        public string AttachedNode
        {
            get { return mAttachedNode; }
            set { mAttachedNode = value; }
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
            // The strings are read as name, HH node, then CC node, which is not the order the
            // properties are declared in. Save writes the same sequence, and the two methods must
            // stay in step.
            this.AttachName = EditSLBinary.LoadString(fs);
            this.AttachedNode = EditSLBinary.LoadString(fs);
            this.AttachNode = EditSLBinary.LoadString(fs);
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
            // 以下为自动保存生成进entrybuffer里
            EditSLBinary.SaveString(fs, this.AttachName);
            EditSLBinary.SaveString(fs, this.AttachedNode);
            EditSLBinary.SaveString(fs, this.AttachNode);
            return true;
        }

        internal override bool CloneData(UEActionData clone)
        {
            if (!base.CloneData(clone))
            {
                return false;
            }

            // Copies from the argument into this instance through the property setters, once the
            // base copy has returned true.
            this.AttachName = (clone as UEActionAttachHomingData).AttachName;
            this.AttachedNode = (clone as UEActionAttachHomingData).AttachedNode;
            this.AttachNode = (clone as UEActionAttachHomingData).AttachNode;

            return true;
        }
    }
}
