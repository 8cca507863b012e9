/*
 * Carries command 272's two jagged int tables, towers and then strongpoints. Both tables go
 * through one shared pair of helpers, MarshalRows and UnMarshalRows. These write or read a row
 * count and then, for each row, its own length followed by its values.
 */
using System.Collections.Generic;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Server-to-client game command 272.
/// </summary>
public class UEGSS2CCampWarProgress : UEGSCmd
{
    // One row per camp; 1 marks a tower or strong point that camp holds.
    public int[][] towers;
    public int[][] strongpoints;

    public UEGSS2CCampWarProgress() : base(272) { }

    public override OctetsStreamLE Marshal()
    {
        OctetsStreamLE os = base.Marshal();
        MarshalRows(os, towers);
        MarshalRows(os, strongpoints);
        return os;
    }

    public override void UnMarshal(OctetsStreamLE os)
    {
        base.UnMarshal(os);
        towers = UnMarshalRows(os);
        strongpoints = UnMarshalRows(os);
    }

    private static void MarshalRows(OctetsStreamLE os, int[][] rows)
    {
        os.marshal(rows.Length);
        for (int j = 0; j < rows.Length; j++)
        {
            os.marshal(rows[j].Length);
            for (int i = 0; i < rows[j].Length; i++)
                os.marshal(rows[j][i]);
        }
    }

    private static int[][] UnMarshalRows(OctetsStreamLE os)
    {
        // Rows can differ in length. For example, rows {1,0} and {1} are encoded as 2, 2, 1, 0, 1,
        // 1, and an outer count of 0 gives an empty table.
        int[][] rows = new int[os.unmarshal_int()][];
        for (int j = 0; j < rows.Length; j++)
        {
            rows[j] = new int[os.unmarshal_int()];
            for (int i = 0; i < rows[j].Length; i++)
                rows[j][i] = os.unmarshal_int();
        }
        return rows;
    }
}
