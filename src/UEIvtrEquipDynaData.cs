/*
 * Decodes the serialized dynamic state of an equipment item and holds it in flat public fields.
 * UEIvtrEquipDynaData.SetItemInfo first resets the fields through DefaultInfo. It then walks a
 * list of essences, each a four-byte header followed by a payload whose length the header gives.
 * Each payload goes to a nested reader class, and the values it reads are copied onto the item.
 * Every nested reader works on a private copy of exactly that many bytes, so the outer reader
 * always ends at the next header. EquipSoulDynaBaseData and UEIvtrEquipSoulDynaData read and hold
 * the same soul layout, and SuiteInfo copies a soul count and an addon list.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class UEIvtrEquipDynaData
{
    /// <summary>
    /// The list and equip_advance must exist before DefaultInfo runs: DefaultInfo clears
    /// enhance_value, which would throw on null, and it only sets advance defaults when
    /// equip_advance is non-null.
    /// </summary>
    public UEIvtrEquipDynaData()
    {
        enhance_value = new List<short>();
        equip_advance = new UEIvtrEquipAdvance();
        DefaultInfo();
    }
    
    /// <summary>
    /// Builds a new instance, whose constructor already applies defaults, and then overwrites it
    /// field by field. prop_ratio and equip_advance get their own copies through Clone,
    /// enhance_value gets a new list and inlay_id a new array, so changing those on the copy leaves
    /// this item untouched.
    /// </summary>
    public UEIvtrEquipDynaData Clone()
    {
        var dynData = new UEIvtrEquipDynaData();
        dynData.enhance_level = this.enhance_level;
        dynData.prop_ratio = this.prop_ratio.Clone();
        dynData.flags = this.flags;
        // Both arrays hold six slots, because the field initializer and the parsed essence array
        // each allocate six. The loop copies the element references, so the RefineAddOn objects
        // themselves are shared with the clone.
        for ( int i = 0; i < this.refine_addon.Length; i++ )
        {
            dynData.refine_addon[i] = this.refine_addon[i];
        }
        dynData.spec_addon_group = this.spec_addon_group;
        dynData.id_combo_suit = this.id_combo_suit;
        dynData.name = this.name;
        dynData.enhance_value = new List<short>( this.enhance_value );
        dynData.merge_enhance_type = this.merge_enhance_type;
        dynData.merge_enhance_value = this.merge_enhance_value;
        for ( int mg = 0; mg < this.merge_enhance_addon_group.Length; mg++ )
        {
            dynData.merge_enhance_addon_group[mg] = this.merge_enhance_addon_group[mg];
        }
        dynData.process_addon_group = this.process_addon_group;
        dynData.process_addon_expire_time = this.process_addon_expire_time;
        dynData.inlay_num = this.inlay_num;
        // Gem ids are copied into an array of the same length; for two inlaid gems the clone gets
        // its own two-element array.
        if ( this.inlay_id != null )
        {
            dynData.inlay_id = new uint[this.inlay_id.Length];
            for ( int ig = 0; ig < this.inlay_id.Length; ig++ )
            {
                dynData.inlay_id[ig] = this.inlay_id[ig];
            }
        }
        dynData.magic_weapon_level = this.magic_weapon_level;
        dynData.magic_weapon_exp = this.magic_weapon_exp;
        dynData.upgrade_level = this.upgrade_level;
        dynData.recast_refine_addon = this.recast_refine_addon;
        dynData.recast_flags_complete = this.recast_flags_complete;
        dynData.recast_spec_addon_group = this.recast_spec_addon_group;
        dynData.recast_prop_ratio = this.recast_prop_ratio;
        dynData.equip_soul = this.equip_soul;
        dynData.equip_advance = this.equip_advance.Clone();
        dynData.special_merge_item_num = this.special_merge_item_num;
        return dynData;
    }

    /// <summary>
    /// Returns the parsed fields to their empty values before a new parse. recast_flags_complete
    /// starts true, the same value a parsed upgrade essence with a recast byte of 0 produces.
    /// prop_ratio and recast_prop_ratio get fresh zeroed objects instead of being cleared, so
    /// objects handed out earlier keep their values. equip_soul stays null until an EQUIP_SOUL
    /// essence arrives.
    /// </summary>
    public void DefaultInfo()
    {
        enhance_level = 0;
        id_combo_suit = 0;
        inlay_num = 0;
        spec_addon_group = 0;
        name = string.Empty;
        enhance_value.Clear();
        merge_enhance_type = 0;
        merge_enhance_value = 0;
        process_addon_group = 0;
        process_addon_expire_time = 0;
        magic_weapon_level = 0;
        magic_weapon_exp = 0;
        recast_flags_complete = true;
        prop_ratio = new equip_base_prop_ratio();
        upgrade_level = 0;

        recast_spec_addon_group = 0;
        recast_prop_ratio = new equip_base_prop_ratio();
        equip_soul = null;
        special_merge_item_num = 0;
        if ( equip_advance != null )
        {
            equip_advance.SetDefaultValueInDynaData();
        }
    }

    /// <summary>
    /// Returns false for null or empty input, with the item already reset to defaults. Otherwise it
    /// reads a ushort entry count and a ushort capacity, then that many essences. Each essence
    /// starts with an id byte, a reserved byte, a payload length and another reserved byte. A later
    /// essence with the same id overwrites the values of an earlier one. A buffer too short for a
    /// header or a known payload makes the reader throw EndOfStreamException, which propagates
    /// instead of returning false.
    /// </summary>
    public bool SetItemInfo( byte[] infoData )
    {
        DefaultInfo();
        if ( infoData == null )
            return false;
        if ( infoData.Length <= 0 )
            return false;
        using ( var ms = new MemoryStream( infoData ) )
        {
            using ( var br = new BinaryReader( ms ) )
            {
                ushort count = br.ReadUInt16();
                ushort capcity = br.ReadUInt16();
                for ( ushort id = 0;
                      id < count;
                      id++ )
                {
                    ESSENCE_ID id_ess = (ESSENCE_ID)br.ReadSByte();
                    sbyte ess_reserved0 = br.ReadSByte();
                    // The length is a signed byte, so one payload spans at most 127 bytes. For
                    // example, header bytes 3, 0, 9, 0 select INLAY with a 9-byte payload: a count
                    // byte of 2 followed by two uint gem ids.
                    sbyte data_len = br.ReadSByte();
                    sbyte ess_reserved1 = br.ReadSByte();

                    switch ( id_ess )
                    {
                        case ESSENCE_ID.EQUIP:
                            {
                                // The item takes over the parsed prop_ratio object and
                                // refine_addon array directly, not copies of them.
                                equip_essence essence = new equip_essence();
                                essence.ReadData( br, data_len );
                                this.enhance_level = essence.enhance_level;
                                this.prop_ratio = essence.prop_ratio;
                                this.flags = essence.flags;
                                this.refine_addon = essence.refine_addon;
                                this.spec_addon_group = essence.spec_addon_group;
                                this.id_combo_suit = essence.id_combo_suit;
                            }
                            break;
                        case ESSENCE_ID.NAME:
                            {
                                // NAME, MERGE and PROCESS payloads are read and discarded so the
                                // stream stays aligned. The name, merge and process fields keep
                                // their DefaultInfo values.
                                br.ReadBytes( data_len );
                            }
                            break;

                        case ESSENCE_ID.MERGE:
                            {
                                br.ReadBytes( data_len );
                            }
                            break;

                        case ESSENCE_ID.PROCESS:
                            {
                                br.ReadBytes( data_len );
                            }
                            break;
                        case ESSENCE_ID.INLAY:
                            {
                                var essence = new inlay_essence();
                                essence.ReadData( br, data_len );
                                inlay_num = essence.num;
                                this.inlay_id = essence.gem_id ;
                            }
                            break;
                        case ESSENCE_ID.EQUIP_UPGRADE:
                            {
                                var essence = new equip_upgrade_essence();
                                essence.ReadData( br, data_len );
                                this.upgrade_level = essence.level;
                                // A recast byte of 0 marks the recast as complete; any other value
                                // sets the flag false.
                                this.recast_flags_complete = essence.recast == 0 ;
                                this.recast_refine_addon = essence.addons;
                                this.recast_spec_addon_group = essence.spec_addon_group;
                                this.recast_prop_ratio = essence.prop_ratio;
                            }
                            break;
                        case ESSENCE_ID.EQUIP_SOUL:
                            {
                                EquipSoulDynaBaseData essence = new EquipSoulDynaBaseData();
                                essence.ReadData( br, data_len );
                                // The soul object is built from the parsed tid, with 0 as its
                                // second argument, and then receives the full parsed data.
                                equip_soul = new UEIvtrEquipSoul( essence.tid, 0 );
                                equip_soul.SetSoulBaseData( essence );
                            }
                            break;
                        case ESSENCE_ID.EQUIP_ADVANCE:
                            {
                                var essence = new EquipAdvanceDynamicaData();
                                essence.ReadData( br, data_len );
                                if ( equip_advance != null )
                                {
                                    equip_advance.ReadAdvanceDynaData( essence );
                                }
                                // special_merge_item_num is taken from the payload even when
                                // equip_advance is null.
                                this.special_merge_item_num = essence.special_merge_item_num ;
                            }
                            break;
                        // Ids with no case of their own, including MAGIC_WEAPON (6), still consume
                        // their payload, so the next header is read at the right offset.
                        default:
                            br.ReadBytes( data_len );
                            break;
                    }
                }
                ms.Close();
                br.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Values as stored in the first header byte. The byte is read signed and cast, so any value
    /// outside this list lands in the default branch.
    /// </summary>
    public enum ESSENCE_ID
    {
        EQUIP = 1,
        NAME = 2,
        INLAY = 3,
        MERGE = 4,
        PROCESS = 5,
        MAGIC_WEAPON = 6,
        EQUIP_UPGRADE = 7,
        EQUIP_SOUL= 8,
        EQUIP_ADVANCE = 9,
    }

    /// <summary>
    /// Seven float ratios, read in field order, 28 bytes in all; Clone gives an independent copy.
    /// </summary>
    public class equip_base_prop_ratio
    {
        public float max_hp;
        public float max_mp;
        public float attack;
        public float armor;
        public float dmg;
        public float dmg_var;
        public float def;
        
        public equip_base_prop_ratio()
        {
            max_hp = 0.0f;
            max_mp = 0.0f;
            attack = 0.0f;
            armor = 0.0f;
            max_hp = 0.0f;
            dmg = 0.0f;
            dmg_var = 0.0f;
            def = 0.0f;
        }

        public equip_base_prop_ratio Clone()
        {
            return new equip_base_prop_ratio()
            {
                max_hp = max_hp,
                max_mp = max_mp,
                attack = attack,
                armor = armor,
                dmg = dmg,
                dmg_var = dmg_var,
                def = def,
            };
        }

        public void ReadData( BinaryReader br )
        {
            max_hp = br.ReadSingle();
            max_mp = br.ReadSingle();
            attack = br.ReadSingle();
            armor = br.ReadSingle();
            dmg = br.ReadSingle();
            dmg_var = br.ReadSingle();
            def = br.ReadSingle();
        }
    }

    public class RefineAddOn
    {
        public short id;
        public float ratio;
        public RefineAddOn()
        {
        }
        /// <summary>
        /// Reads a 6-byte entry: a short id, then a float ratio. A ratio within 0.0001 of 1 is
        /// snapped to exactly 1.0, so 0.99995 becomes 1.0 while 0.9998 is kept, and equality tests
        /// against 1 then hold.
        /// </summary>
        public void ReadData( BinaryReader br )
        {
            id = br.ReadInt16();
            ratio = br.ReadSingle();
            if ( Math.Abs( 1.0f - ratio ) < 0.0001f )
            {
                ratio = 1.0f;
            }
        }
    }

    /// <summary>
    /// The refine_addon array is allocated with six empty slots at construction, and ReadData fills
    /// each slot with a new object.
    /// </summary>
    public class equip_essence
    {
        public sbyte name_len;
        public sbyte enhance_level;
        public equip_base_prop_ratio prop_ratio;
        public uint flags;
        public RefineAddOn[] refine_addon = new RefineAddOn[6];
        public short spec_addon_group;
        public uint id_combo_suit;
        public int unused0;
        public equip_essence()
        {
        }
        /// <summary>
        /// The layout is: name_len byte, enhance_level byte, 28 bytes of ratios, uint flags, six
        /// 6-byte refine entries, short spec_addon_group, uint id_combo_suit and a final int, 80
        /// bytes in all. Reading happens on a private copy of data_len bytes, so extra payload
        /// bytes are left unread without shifting the outer stream.
        /// </summary>
        public void ReadData( BinaryReader br, sbyte data_len )
        {
            byte[] tmp = br.ReadBytes( data_len );
            using ( var ms = new MemoryStream( tmp ) )
            {
                using ( var br2 = new BinaryReader( ms ) )
                {
                    name_len = br2.ReadSByte();
                    enhance_level = br2.ReadSByte();
                    prop_ratio = new equip_base_prop_ratio();
                    prop_ratio.ReadData( br2 );
                    flags = br2.ReadUInt32();
                    for ( int i = 0; i < refine_addon.Length; i++ )
                    {
                        refine_addon[i] = new RefineAddOn();
                        refine_addon[i].ReadData( br2 );
                    }
                    spec_addon_group = br2.ReadInt16();
                    id_combo_suit = br2.ReadUInt32();
                    unused0 = br2.ReadInt32();
                }
            }
        }
    }

    public class merge_essence
    {
        public ushort merge_enhance_type;
        public int merge_enhance_value;
        public ushort[] merge_enhance_addon_group = new ushort[4];

        public merge_essence()
        {
        }
    }

    public class process_essence
    {
        public ushort process_addon_group;
        public uint process_addon_expire_time;

        public process_essence()
        {
        }
    }

    public class inlay_essence
    {
        public byte num;
        public uint[] gem_id;

        public inlay_essence()
        {
        }

        /// <summary>
        /// The payload is a count byte followed by that many uint gem ids. A count of 0 yields an
        /// empty array, never null, which the caller stores directly as inlay_id.
        /// </summary>
        public void ReadData( BinaryReader br, sbyte data_len )
        {
            byte[] tmp = br.ReadBytes( data_len );
            using ( var ms = new MemoryStream( tmp ) )
            {
                using ( var br2 = new BinaryReader( ms ) )
                {
                    num = br2.ReadByte();
                    gem_id = new uint[num];
                    for ( uint i = 0;
                          i < num;
                          ++i )
                    {
                        gem_id[i] = br2.ReadUInt32();
                    }
                }
            }
        }
    }

    public class equip_upgrade_essence
    {
        public int level;
        public byte recast;
        public RefineAddOn[] addons = new RefineAddOn[6];
        public short spec_addon_group;
        public equip_base_prop_ratio prop_ratio;
        public equip_upgrade_essence()
        {
        }

        /// <summary>
        /// The layout is: int level, recast byte, six 6-byte addons, short spec_addon_group and 28
        /// bytes of ratios, 71 bytes in all.
        /// </summary>
        public void ReadData( BinaryReader br, sbyte data_len )
        {
            byte[] tmp = br.ReadBytes( data_len );
            using ( var ms = new MemoryStream( tmp ) )
            {
                using ( var br2 = new BinaryReader( ms ) )
                {
                    this.level = br2.ReadInt32();
                    this.recast = br2.ReadByte();
                    for ( int i = 0;
                          i < this.addons.Length;
                          i++ )
                    {
                        this.addons[i] = new RefineAddOn();
                        this.addons[i].ReadData( br2 );
                    }
                    spec_addon_group = br2.ReadInt16();
                    prop_ratio = new equip_base_prop_ratio();
                    prop_ratio.ReadData( br2 );
                }
            }
        }
    }

    public class magic_weapon_essence
    {
        public int level;
        public int exp;
        public int unused0;
        public int unused1;

        public magic_weapon_essence()
        {
        }
    }

    ///////////////////////////////////////////////////////////////////////////////

    // Attributes
    public sbyte enhance_level;
    public equip_base_prop_ratio prop_ratio;
    public uint flags;
    public RefineAddOn[] refine_addon = new RefineAddOn[6];
    public short spec_addon_group;
    public uint id_combo_suit;
    public string name;
    public List<short> enhance_value;
    public ushort merge_enhance_type;
    public int merge_enhance_value;
    public ushort[] merge_enhance_addon_group = new ushort[4];
    public ushort process_addon_group;
    public uint process_addon_expire_time;
    public byte inlay_num;
    public uint[] inlay_id = new uint[1];
    public int magic_weapon_level;
    public int magic_weapon_exp;
    public int upgrade_level;
    public RefineAddOn[] recast_refine_addon = new RefineAddOn[6];
    public bool recast_flags_complete;
    public short recast_spec_addon_group;
    public equip_base_prop_ratio recast_prop_ratio;
    public UEIvtrEquipSoul equip_soul;
    public UEIvtrEquipAdvance equip_advance ;
    public int special_merge_item_num;
}

public class SuiteInfo
{
    public SuiteInfo()
    {

    }
    /// <summary>
    /// A null source leaves SoulNum at 0 and addonLst null, and a null addon list stays null.
    /// Otherwise each entry is copied through AddonProp.Clone into a new list, so adding or
    /// removing entries on the copy does not touch the source list.
    /// </summary>
    public SuiteInfo( SuiteInfo info )
    {
        if ( info == null )
        {
            return ;
        }

        this.SoulNum = info.SoulNum ;
        if ( info.addonLst != null )
        {
            this.addonLst = new List<AddonProp>() ;
            for ( int i = 0 ; i < info.addonLst.Count ; i++ )
            {
                this.addonLst.Add( info.addonLst[i].Clone() ) ;
            }
        }
    }
    public SuiteInfo Clone()
    {
        return new SuiteInfo( this ) ;
    }
    public int SoulNum ;
    public List<AddonProp> addonLst ;
}

/// <summary>
/// Parsed form of one soul payload. addon_prop always has four slots, whatever addon_prop_num
/// holds.
/// </summary>
public class EquipSoulDynaBaseData
{
    public uint tid;
    public int reinforceLv;
    public int stars;
    public uint suit_id;
    public EquipSoulProp baseProp ;
    public int addon_prop_num;
    public EquipSoulProp[] addon_prop = new EquipSoulProp[4];
    public int power;
    public float base_prop_ratio;
    public int equip_mask;

    public EquipSoulDynaBaseData()
    {
    }
    ///////////////////////////////////////////////////////////
    public void ReadData(BinaryReader br, int data_len)
    {
        byte[] tmp = br.ReadBytes(data_len);
        using (var ms = new MemoryStream(tmp))
        {
            using (var br2 = new BinaryReader(ms))
            {
                tid = br2.ReadUInt32();
                reinforceLv = br2.ReadByte();
                stars = br2.ReadInt32();
                suit_id = br2.ReadUInt32();
                baseProp = new EquipSoulProp();
                baseProp.ReadInfo( br2 );
                addon_prop_num = br2.ReadInt32();
                for ( int i = 0 ; i < addon_prop.Length; i++ )
                {
                    addon_prop[i] = new EquipSoulProp ();
                    addon_prop[i].ReadInfo( br2 );
                }
                power = br2.ReadInt32();
                base_prop_ratio = br2.ReadSingle();
                equip_mask = br2.ReadInt32();
            }
        }
    }

    public  class EquipSoulProp
    {
        public uint id;
        public float ratio;

        public EquipSoulProp()
        {
        }
        public EquipSoulProp( EquipSoulProp prop )
        {
            id = prop.id;
            ratio = prop.ratio;
        }

        /// <summary>
        /// Each prop is 8 bytes: a uint id followed by a float ratio.
        /// </summary>
        public void ReadInfo( BinaryReader br )
        {
            id = br.ReadUInt32();
            ratio = br.ReadSingle();
        }

        public EquipSoulProp Clone()
        {
            return new EquipSoulProp(this);
        }
    }
}

public class UEIvtrEquipSoulDynaData
{
    public uint tid ;
    public int reinforceLv ;
    public int stars ;
    public uint suit_id ;

    public EquipSoulDynaBaseData.EquipSoulProp baseProp ;
    public int addon_prop_num ;
    public EquipSoulDynaBaseData.EquipSoulProp[] addon_prop = new EquipSoulDynaBaseData.EquipSoulProp[4];
    public int power;
    public float base_prop_ratio ;
    public int equipMask ;

    public UEIvtrEquipSoulDynaData()
    {
    }

    /// <summary>
    /// A null source leaves every field at its default. Otherwise baseProp and each non-null addon
    /// entry are cloned into this instance's own four-slot array, so the copy shares no
    /// EquipSoulProp with the source.
    /// </summary>
    public UEIvtrEquipSoulDynaData( UEIvtrEquipSoulDynaData dynaData )
    {
        if ( dynaData == null )
        {
            return;
        }
        tid = dynaData.tid ;
        reinforceLv = dynaData.reinforceLv ;
        stars = dynaData.stars ;
        suit_id = dynaData.suit_id;
        if ( dynaData.baseProp != null )
        {
            baseProp = dynaData.baseProp.Clone();
        }
        addon_prop_num = dynaData.addon_prop_num ;
        for ( int i = 0 ; i < addon_prop.Length ; i++ )
        {
            if ( dynaData.addon_prop[i] != null )
            {
                addon_prop[i]= dynaData.addon_prop[i].Clone();
            }
        }
        power = dynaData.power ;
        base_prop_ratio = dynaData.base_prop_ratio ;
        equipMask = dynaData.equipMask ;
    }

    public UEIvtrEquipSoulDynaData Clone()
    {
        return new UEIvtrEquipSoulDynaData( this );
    }

    /// <summary>
    /// This enum is separate from the one on UEIvtrEquipDynaData: here the soul essence has id 1,
    /// there it has id 8.
    /// </summary>
    public enum ESSENCE_ID
    {
        EQUIP_SOUL = 1,
    }
    /// <summary>
    /// Reads from the caller's reader, starting at its current position, using the same four-byte
    /// header layout as the equipment parser. Fields are not reset first, so values from an earlier
    /// read remain unless an EQUIP_SOUL essence replaces them. When several soul essences appear,
    /// the last one wins. The method returns true whenever it completes without an exception.
    /// </summary>
    public bool SetItemInfo( BinaryReader br )
    {
        ushort count = br.ReadUInt16();
        ushort capcity = br.ReadUInt16();
        for ( ushort id = 0;
              id < count;
              id++ )
        {
            ESSENCE_ID id_ess = (ESSENCE_ID)br.ReadSByte();
            sbyte ess_reserved0 = br.ReadSByte();
            sbyte data_len = br.ReadSByte();
            sbyte ess_reserved1 = br.ReadSByte();

            switch ( id_ess )
            {
                case ESSENCE_ID.EQUIP_SOUL:
                    {
                        EquipSoulDynaBaseData essence = new EquipSoulDynaBaseData ();
                        essence.ReadData( br, data_len );
                        SetBaseInfo( essence ) ;                    
                    }
                    break;
                default:
                    break;
            }
        }

        return true;
    }

    /// <summary>
    /// Copies the scalar fields and takes baseData's baseProp object and addon_prop array by
    /// reference, so later changes to those props on baseData show up here too. Calling Clone on
    /// this object is what produces independent copies.
    /// </summary>
    public void SetBaseInfo( EquipSoulDynaBaseData baseData )
    {
        this.tid = baseData.tid;
        this.reinforceLv = baseData.reinforceLv;
        this.stars = baseData.stars;
        this.suit_id = baseData.suit_id;
        baseProp = baseData.baseProp;
        addon_prop_num = baseData.addon_prop_num;
        this.addon_prop = baseData.addon_prop;
        this.power = baseData.power;
        this.base_prop_ratio = baseData.base_prop_ratio ;
        this.equipMask = baseData.equip_mask ;
    }
}
