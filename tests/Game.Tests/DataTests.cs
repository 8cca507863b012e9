/*
 * Checks the game's data loaders against inputs built in memory and against the data files on
 * disk. TemplateFile writes a binary template file in the layout DataMan.Load reads, with a
 * header, text tables and sections framed by WriteSection, and the first two tests look records up
 * by id, id space and type. Tab-separated UI tables and small XML configs are parsed from strings.
 * The last test starts the engine over the repository's Assets folder and loads the shipped data
 * through its resource manager, failing on any logged error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BelraVex;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, so these don't race other tests that touch
/// the engine's global state.
/// </summary>
[Collection("Engine")]
public class DataTests
{
    // A template file as DataMan.Load reads it: header, text tables, then sections.
    static MemoryStream TemplateFile(bool withUnknownSection)
    {
        MemoryStream ms = new MemoryStream();
        // BinaryWriter writes each string as a 7-bit-encoded length followed by its UTF-8 bytes,
        // so names and texts need no padding.
        BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8, true);
        w.Write(3);   // version
        w.Write(7);   // dataVersion
        // One text entry with id 500; WriteRefine stores 500 as each refine record's text id,
        // which is why GetTextByID(refine.desc_text) returns "refine text".
        w.Write(1); w.Write(500u); w.Write("refine text");   // text table
        w.Write(0); w.Write(0); w.Write(0);                   // path, skill text, talk text
        // The count must match the sections written below: the three known ones, plus the unknown
        // one when it is asked for.
        int sections = withUnknownSection ? 4 : 3;
        w.Write(sections);

        if (withUnknownSection)
        {
            // A kind this client does not know is skipped by its size.
            WriteSection(w, (DATA_TYPE)9999, 1, b => { b.Write(1u); b.Write(new byte[12]); });
        }

        // Two refine addon configs (first-commit record class).
        WriteSection(w, DATA_TYPE.DT_REFINE_ADDON_CONFIG, 2, b =>
        {
            // Ids 10 and 11 in the config space; the test later reads back the second record's
            // name and its high value of 1.5.
            WriteRefine(b, 10u, "first", 0.5f);
            WriteRefine(b, 11u, "second", 1.5f);
        });

        // One random essence under the same id 10, in the essence space.
        WriteSection(w, DATA_TYPE.DT_RANDOM_ESSENCE, 1, b =>
        {
            b.Write(10u); b.Write("box");
            // Ten ints, of which only the first is non-zero; the test reads that 4 as
            // item_prop.item_quality.
            for (int i = 0; i < 10; i++) b.Write(i == 0 ? 4 : 0);   // ITEM_PROP, quality 4
            b.Write(2);                                              // item_count
            // Thirty uints: 900 and 901 first, then zeros, so item_list[1] reads as 901.
            for (int i = 0; i < 30; i++) b.Write((uint)(i < 2 ? 900 + i : 0));
        });

        // A return-role config: days .. charge_award_partner as 1..11, the two mails, the
        // brackets and level list, then 5 x 5 award brackets.
        WriteSection(w, DATA_TYPE.DT_RETURNROLE_CONFIG, 1, b =>
        {
            b.Write(20u); b.Write("return");
            // Eleven ints valued 1 to 11; bind_award reads 8 and bound_award reads 9, so those are
            // the eighth and ninth of these fields.
            for (int i = 1; i <= 11; i++) b.Write(i);
            // Two longs for the two mails; the second, 31, is read back as charge_mail.
            b.Write(30L); b.Write(31L);
            for (int i = 0; i < 7; i++) b.Write(0);
            // 25 brackets, read as 5 x 5, each an int 1 followed by ten longs of 100 + i; bracket
            // [4][4] is i = 24, so its mail_ids[9] is 124.
            for (int i = 0; i < 25; i++) { b.Write(1); for (int j = 0; j < 10; j++) b.Write(100L + i); }
        });
        // Rewind so Load starts from the header instead of the end of the stream.
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// Writes the id and name, the text id 500, four uints, then the fields whose second float is
    /// high and whose 40 is read back as combat.
    /// </summary>
    static void WriteRefine(BinaryWriter b, uint id, string name, float high)
    {
        b.Write(id); b.Write(name);
        b.Write(500u); b.Write(0u); b.Write(2u); b.Write(0u);
        b.Write(0.1f); b.Write(high); b.Write(3); b.Write(40); b.Write(1.0f); b.Write(0);
    }

    /// <summary>
    /// Frames a section as type, record count, body length in bytes, then the body. The body goes
    /// into its own stream first so its length is known before the header is written.
    /// </summary>
    static void WriteSection(BinaryWriter w, DATA_TYPE type, int count, System.Action<BinaryWriter> body)
    {
        MemoryStream part = new MemoryStream();
        BinaryWriter b = new BinaryWriter(part, Encoding.UTF8, true);
        body(b);
        // Flush before part.Length is read, so every byte the body wrote is counted.
        b.Flush();
        w.Write((int)type);
        w.Write(count);
        w.Write((int)part.Length);
        w.Write(part.ToArray());
    }

    [Fact]
    public void TemplateRecordsAreFoundByIdSpaceAndType()
    {
        DataMan dm = new DataMan();
        // Load returns true here because every section type in the file is a known one.
        Assert.True(dm.Load(TemplateFile(false)));
        Assert.Equal(3, dm.version);
        Assert.Equal(7, dm.dataVersion);

        DATA_TYPE type;
        REFINE_ADDON_CONFIG refine = dm.GetData(11, ID_SPACE.ID_SPACE_CONFIG, out type) as REFINE_ADDON_CONFIG;
        Assert.Equal(DATA_TYPE.DT_REFINE_ADDON_CONFIG, type);
        Assert.Equal("second", refine.name);
        Assert.Equal(1.5f, refine.high);
        Assert.Equal(40, refine.combat);
        Assert.Equal("refine text", dm.GetTextByID(refine.desc_text));

        // The same id names another record in the essence space.
        RANDOM_ESSENCE box = dm.GetData(10, ID_SPACE.ID_SPACE_ESSENCE, out type) as RANDOM_ESSENCE;
        Assert.Equal(DATA_TYPE.DT_RANDOM_ESSENCE, type);
        Assert.Equal(4, box.item_prop.item_quality);
        Assert.Equal(901u, box.item_list[1]);
        // Id 10 names both a refine record and an essence; asking in the config space gives the
        // refine's name, "first".
        Assert.Equal("first", dm.GetNameByID(ID_SPACE.ID_SPACE_CONFIG, 10));

        RETURNROLE_CONFIG back = dm.GetData(20, ID_SPACE.ID_SPACE_CONFIG, out type) as RETURNROLE_CONFIG;
        Assert.Equal(8, back.bind_award);
        Assert.Equal(9, back.bound_award);
        Assert.Equal(31L, back.charge_mail);
        Assert.Equal(124L, back.award_breackets[4][4].mail_ids[9]);

        // Id 11 was written only in the config space, so an essence-space lookup gives null and
        // DT_INVALID.
        Assert.Null(dm.GetData(11, ID_SPACE.ID_SPACE_ESSENCE, out type));
        Assert.Equal(DATA_TYPE.DT_INVALID, type);
        // Id 12 was never written in any space.
        Assert.Equal(DATA_TYPE.DT_INVALID, dm.GetDataType(12, ID_SPACE.ID_SPACE_CONFIG));
    }

    [Fact]
    public void UnknownSectionIsSkippedAndReported()
    {
        DataMan dm = new DataMan();
        // Load reports false when it meets an unknown section, yet the lookups below show that the
        // sections after it were still read.
        Assert.False(dm.Load(TemplateFile(true)));
        DATA_TYPE type;
        Assert.NotNull(dm.GetData(10, ID_SPACE.ID_SPACE_CONFIG, out type));
        Assert.Equal(DATA_TYPE.DT_RANDOM_ESSENCE, dm.GetDataType(10, ID_SPACE.ID_SPACE_ESSENCE));
    }

    [Fact]
    public void UiTableLoadsGoodRowsAndSkipsABadRow()
    {
        UIExcel excel = new UIExcel(UIDataType.LevelInterval);
        // The middle row's first cell is not a number, and it is the row that gets dropped; the
        // third row has only three of its four cells.
        List<string> lines = new List<string>
        {
            "1\tlow\t1\t30",
            "level\tname\tfrom\tto",
            "2\thigh\t31",
        };
        Assert.True(excel.LoadData(lines));

        List<UIDataLevelInterval> rows = excel.GetDataList<UIDataLevelInterval>();
        Assert.Equal(2, rows.Count);
        UIDataLevelInterval high = excel.GetData(2) as UIDataLevelInterval;
        Assert.Equal("high", high.name);
        Assert.Equal(31, high.lowLevel);
        // A missing cell reads as 0, as UIDataBase.ReadInt gives.
        Assert.Equal(0, high.topLevel);
        Assert.Equal(UIDataType.LevelInterval, high.dataType);
    }

    [Fact]
    public void UiTableSheetsKeepTheirRows()
    {
        UIExcel excel = new UIExcel(UIDataType.LevelInterval);
        // A line starting with '#' opens a new sheet named by the rest of the line, so sheet 1 is
        // "hard", and id 1 can occur in both sheets.
        Assert.True(excel.LoadData(new List<string> { "#normal", "1\ta\t1\t2", "#hard", "1\tb\t3\t4" }));
        Assert.Equal("hard", excel.GetSheetName(1));
        Assert.Equal("b", ((UIDataLevelInterval)excel.GetData(1, 1)).name);
        Assert.Equal(2, excel.GetDataLists<UIDataLevelInterval>().Count);
    }

    [Fact]
    public void XmlConfigParses()
    {
        UEMountConf mounts = new UEMountConf();
        Assert.True(mounts.LoadXml("<Minions><MountConf><Mount id=\"7\"/><Mount id=\"9\"/></MountConf></Minions>"));
        Assert.Equal(new List<int> { 7, 9 }, mounts.LstMountConf);

        UEItemPriceConf prices = new UEItemPriceConf();
        Assert.True(prices.LoadXml("<Root><Item id=\"5\" price=\"30\" costType=\"1\" maxCount=\"9\"/></Root>"));
        Assert.Equal(30, prices.GetPrice(5));
        // costType 1 maps to CASH, and an id with no entry gives INVALID.
        Assert.Equal(UEItemPriceConf.CostType.CASH, prices.GetCostType(5));
        Assert.Equal(UEItemPriceConf.CostType.INVALID, prices.GetCostType(6));

        // Malformed XML makes LoadXml return false instead of throwing.
        Assert.False(new UEItemPriceConf().LoadXml("<Root><Item"));
    }

    // The files shipped under Assets/ load through the engine's resource manager without errors.
    [Fact]
    public void ShippedDataFilesLoad()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up from the test binary's folder to the first folder that contains
        // Assets/Resources; dir becomes null if no folder does.
        while (dir != null && !Directory.Exists(Path.Combine(dir, "Assets", "Resources")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        Assert.NotNull(dir);
        // A fresh temporary folder for persistent data keeps runs from sharing it.
        string persistent = Path.Combine(Path.GetTempPath(), "DataTests", Guid.NewGuid().ToString("N"));
        List<string> errors = new List<string>();
        Application.LogCallback onLog = (condition, stack, type) => { if (type == LogType.Error) errors.Add(condition); };
        EngineLoop.Initialize(Path.Combine(dir, "Assets"), persistent);
        Application.logMessageReceived += onLog;
        // Resources mode reads assets from Assets/Resources instead of from bundles.
        UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES;
        BelraVexRoot.Init();
        try
        {
            Assert.True(new DataMan().LoadData(DataMan.DATA_PATH));
            Assert.True(new SkillsMan().LoadData(SkillsMan.DATA_PATH));
            Assert.True(new IDStringMap().LoadData(SkillExpressionMan.DATA_PATH, IDStringMap.StringFormat.UNICODE));
            UIDataMan ui = new UIDataMan();
            Assert.True(ui.Init("UIData", "UIData&Text&", "uidata_text_global"));
            Assert.NotNull(ui.GetExcel(UIDataType.Dungeon));
            // a row's text id reads its text from the table of its own kind
            Assert.Equal("Whirlwind", ((UIDataSkill)ui.GetData(UIDataType.Skill, 16002)).name);
            Assert.NotNull(UEXmlConfigMan.GetInstance().GetConfig<UEClientSpecialConf>(UEXmlConfigMan.ConfigType.UEClientSpecialConf));
            Assert.NotNull(UEXmlConfigMan.GetInstance().GetConfig<UEChargeConf>(UEXmlConfigMan.ConfigType.Charge));
            Assert.Empty(errors);
        }
        finally
        {
            // Undoes the setup even when an assertion fails, so later tests in the collection
            // start in bundle mode with no root and no log hook.
            BelraVexRoot.Release();
            Application.logMessageReceived -= onLog;
            UEPlatform.Platform.CurResLoadType = RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE;
        }
    }
}
