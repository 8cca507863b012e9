/*
 * Holds a reference to an att file by name, plus a flag for using the target position taken at the
 * start, and streams both after the base class fields.
 */
namespace BelraVex
{
    [UEDisplayName("Att文件")]
    [UEActionDataTypeName(UEActionDataType.AttackAction)]
    public class UEActionAttackActionData : UEActionData
    {
        private string    mAttackActionName = string.Empty;

        private bool mUsingBeginTargetPos = false;

        public UEActionAttackActionData() : base(UEActionType.AttackAction)
        { }

        [UEDisplayName("att文件名")]
        [UEEditorField(UEEditorFieldTypes.NameOfObject)]
        public string AttackActionName
        {
            get { return mAttackActionName; }
            set { mAttackActionName = value; }
        }
        [UEDisplayName("是否使用开始时目标位置")]
        public bool UsingBeginTargetPos
        {
            get { return mUsingBeginTargetPos; }
            set { mUsingBeginTargetPos = value; }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null ||(object)fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }
            AttackActionName  = EditSLBinary.LoadString(fs);
            // The flag only exists in streams newer than version 8. For version 8 or below it is
            // not read and keeps its default of false.
            if (version > 8)
            {
                UsingBeginTargetPos = fs.Reader.ReadBoolean();
            }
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
            
            EditSLBinary.SaveString(fs, AttackActionName);
            // The flag is written unconditionally, so data saved here always contains it and must
            // be loaded with a version above 8 to stay aligned.
            fs.Writer.Write(UsingBeginTargetPos);
            return true;
        }

        internal override bool CloneData(UEActionData clone)
        {
			if (!base.CloneData(clone)) 
			{
                return false;
            }

            // Copies both values from the argument into this instance after the base copy.
            AttackActionName  = (clone as UEActionAttackActionData).AttackActionName;
            UsingBeginTargetPos = (clone as UEActionAttackActionData).UsingBeginTargetPos;
            return true;
        }
    }
}
