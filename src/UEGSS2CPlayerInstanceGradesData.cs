/*
 * Carries a count followed by that many grade entries, each an instance_tid as a uint and a grade
 * as an int. The outer command handles the count, and each nested entry serializes itself.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 109.
/// </summary>
public class UEGSS2CPlayerInstanceGradesData : UEGSCmd
{
    public int count;
    public GradesInfo[] grades;

    public UEGSS2CPlayerInstanceGradesData() : base(109) { }

    public class GradesInfo
    {
        public uint instance_tid;
        public int grade;

        public void UnMarshal(OctetsStreamLE os)
        {
            instance_tid = os.unmarshal_uint();
            grade = os.unmarshal_int();
        }

        public void Marshal(OctetsStreamLE os)
        {
            os.marshal(instance_tid);
            os.marshal(grade);
        }
    }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        // count and grades.Length must match, since the count tells the reader how many pairs to
        // take. grades must also be non-null.
        os.marshal(count);
        for (int i = 0; i < grades.Length; i++)
            grades[i].Marshal(os);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        count = os.unmarshal_int();
        // A zero count gives an empty array. A negative count makes the allocation throw before
        // any entry is read.
        grades = new GradesInfo[(int)count];
        for (int i = 0; i < grades.Length; i++)
        {
            grades[i] = new GradesInfo();
            grades[i].UnMarshal(os);
        }
    }
}
