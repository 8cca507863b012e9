using UnityEngine;
using System;
using System.Collections.Generic;

namespace BelraVex
{
    public class UEScnDataRegion : UEScnData
    {
        public delegate bool RegionEventReqCheck(UEScnDataRegion region);
        
        // shape
        public REGION_SHAPE RegionShape { get; set; }

        // PkType
        public REGION_PKTYPE RegionPKType { get; set; }

        // property
        private Vector3 mPosition;
        public Vector3 Position 
        { 
            get
            {
                return mPosition;
            }
            set 
            { 
                mPosition = value; 
                BuildBound();
            }
        }
        private float mRadius;  // 半径
        public float Radius
        {
            get
            {
                return mRadius;
            }
            set
            {
                mRadius = value;
                BuildBound();
            }
        }
        private float mLength;
        public float Length
        {
            get
            {
                return mLength;
            }
            set
            {
                mLength = value;
                BuildBound();
            }
        }
        private float mWidth;
        public float Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
                BuildBound();
            }
        }
        private float mHeight;
        public float MinHeight
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
                BuildBound();
            }
        }
        private float mMaxHeight;
        public float MaxHeight
        {
            get
            {
                return mMaxHeight;
            }
            set
            {
                mMaxHeight = value;
                BuildBound();
            }
        }
        private List<Vector2> mLstPoints;	// 点集合
        public List<Vector2> LstPoints
        {
            get
            {
                return mLstPoints;
            }
            set
            {
                mLstPoints = value;
                BuildBound();
            }
        }
        // 区域内最大人数（0为不限制）
        private int mMaxHoldPlayerNum;
        public int MaxHoldPlayerNum
        {
            get
            {
                return mMaxHoldPlayerNum;
            }
            set
            {
                mMaxHoldPlayerNum = value;
            }
        }

        // 建筑物使用的
        private uint mControllerID;
        public uint ControllerID
        {
            get
            {
                return mControllerID;
            }
            set
            {
                mControllerID = value;
            }
        }
        private bool mInitValid;
        public bool InitValid
        {
            get
            {
                return mInitValid;
            }
            set
            {
                mInitValid = value;
            }
        }

        // 区域外接盒
        private Bounds mAABB;

        // 事件触发条件
        public UEScnRegionEventReq EventRequire { get; set; }
        // 进区域触发事件
        public List<UEScnRegionEvent> LstEnterRegionEvent { get; set; }
        // 出区域触发事件
        public List<UEScnRegionEvent> LstLeaveRegionEvent { get; set; }
        // 区域中触发事件
        public List<UEScnRegionEvent> LstStayRegionEvent { get; set; }

        public UEScnDataRegion()
            : base(ScnDataType.SDT_REGION)
        {
            RegionShape = REGION_SHAPE.SHAPE_CIRCLE;
            Radius = 2.0f;

            EventRequire = new UEScnRegionEventReq();
            LstEnterRegionEvent = new List<UEScnRegionEvent>();
            LstLeaveRegionEvent = new List<UEScnRegionEvent>();
            LstStayRegionEvent = new List<UEScnRegionEvent>();

            mLstPoints = new List<Vector2>();
        }

        public void SetScaleValue(Vector3 scale)
        {
            mLength = scale.x;
            mWidth = scale.z;
            if (!Is2DRegion())
            {
                mMaxHeight = Position.y + scale.y/2;
                mHeight = Position.y - scale.y/2;
                BuildBound();
            }
        }

        public Bounds GetAABB()
        {
            return mAABB;
        }

        public bool Is2DRegion()
        {
            return UEMathUtil.FloatEqual(MinHeight, 0.0f) && UEMathUtil.FloatEqual(MaxHeight, 0.0f);
        }

        private void BuildBound()
        {
            mAABB.center = Vector3.zero;
            mAABB.extents = Vector3.zero;
            if (Is2DRegion())
            {
                return;
            }
            if(RegionShape == REGION_SHAPE.SHAPE_CIRCLE)
            {
                Vector3 vMin = new Vector3(Position.x - Radius, MinHeight, Position.z - Radius);
                Vector3 vMax = new Vector3(Position.x + Radius, MaxHeight, Position.z + Radius);

                mAABB.center = Position;
                mAABB.SetMinMax(vMin, vMax);
            }
            else if (RegionShape == REGION_SHAPE.SHAPE_RECT)
            {
                Vector3 vMin = new Vector3(Position.x - Length*0.5f, MinHeight, Position.z - Width * 0.5f);
                Vector3 vMax = new Vector3(Position.x + Length*0.5f, MaxHeight, Position.z + Width * 0.5f);

                mAABB.center = Position;
                mAABB.SetMinMax(vMin, vMax);
            }
            else if(RegionShape == REGION_SHAPE.SHAPE_POLYGON)
            {
                if (LstPoints != null && LstPoints.Count > 0)
                {
                    mAABB.center = new Vector3(LstPoints[0].x, 0.5f * (MinHeight + MaxHeight), LstPoints[0].y);

                    for (int i = 0; i < LstPoints.Count; ++i)
                    {
                        Vector3 pMin = new Vector3(LstPoints[i].x, MinHeight, LstPoints[i].y);
                        Vector3 pMax = new Vector3(LstPoints[i].x, MaxHeight, LstPoints[i].y);
                        mAABB.Encapsulate(pMin);
                        mAABB.Encapsulate(pMax);
                    }
                }
            }
        }
            
        // public functions
        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);
            UEScnDataRegion r = data as UEScnDataRegion;
            if (r != null)
            {
                RegionShape = r.RegionShape;
                RegionPKType = r.RegionPKType;
                Position = r.Position;
                Radius = r.Radius;
                Length = r.Length;
                Width = r.Width;
                MinHeight = r.MinHeight;
                MaxHeight = r.MaxHeight;
                int pointNum = r.LstPoints.Count;
                List<Vector2> lstPoints = new List<Vector2>();
                for (int i = 0; i < pointNum; ++i)
                {
                    Vector2 v;
                    v.x = r.LstPoints[i].x;
                    v.y = r.LstPoints[i].y;
                    lstPoints.Add(v);
                }
                LstPoints = lstPoints;
                MaxHoldPlayerNum = r.MaxHoldPlayerNum;
                ControllerID = r.ControllerID;
                InitValid = r.InitValid;
                EventRequire.CloneData(r.EventRequire);
            }
        }

        #region IO
        public override bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }

            RegionShape = (REGION_SHAPE)fs.Reader.ReadInt32();
            RegionPKType = (REGION_PKTYPE)fs.Reader.ReadInt32();
            Position = EditSLBinary.LoadVector3(fs);

            Radius = fs.Reader.ReadSingle();
            Length = fs.Reader.ReadSingle();
            Width = fs.Reader.ReadSingle();
            MinHeight = fs.Reader.ReadSingle();
            MaxHeight = fs.Reader.ReadSingle();
            Int32 pointNum = fs.Reader.ReadInt32();
            List<Vector2> lstPoints = new List<Vector2>();
            for(int i =0; i < pointNum;++i)
            {
                Vector2 v;
                v.x = fs.Reader.ReadSingle();
                v.y = fs.Reader.ReadSingle();
                lstPoints.Add(v);
            }
            LstPoints = lstPoints;

            MaxHoldPlayerNum = fs.Reader.ReadInt32();
            ControllerID = fs.Reader.ReadUInt32();
            InitValid = EditSLBinary.LoadBool(fs);
            EventRequire.Load(fs, version);
            for (int i = fs.Reader.ReadInt32(); i-- > 0; )
            {
                REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                UEScnRegionEvent regionEvent = UEScnRegionEvent.CreateEvent(eventType);
                if (regionEvent == null)
                {
                    return false;
                }
                regionEvent.Load(fs, version);
                LstEnterRegionEvent.Add(regionEvent);
            }
            for (int i = fs.Reader.ReadInt32(); i-- > 0; )
            {
                REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                UEScnRegionEvent regionEvent = UEScnRegionEvent.CreateEvent(eventType);
                if (regionEvent == null)
                {
                    return false;
                }
                regionEvent.Load(fs, version);
                LstLeaveRegionEvent.Add(regionEvent);
            }
            if (version > 1)
            {
                for (int i = fs.Reader.ReadInt32(); i-- > 0; )
                {
                    REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                    UEScnRegionEvent regionEvent = UEScnRegionEvent.CreateEvent(eventType);
                    if (regionEvent == null)
                    {
                        return false;
                    }
                    regionEvent.Load(fs, version);
                    LstStayRegionEvent.Add(regionEvent);
                }
            }
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            if(!base.Save(fs))
            {
                return false;
            }

            fs.Writer.Write((int)RegionShape);
            fs.Writer.Write((int)RegionPKType);
            EditSLBinary.SaveVector3(fs, Position);

            fs.Writer.Write((float)Radius);
            fs.Writer.Write((float)Length);
            fs.Writer.Write((float)Width);
            fs.Writer.Write((float)MinHeight);
            fs.Writer.Write((float)MaxHeight);
            fs.Writer.Write((Int32)LstPoints.Count);
            for (int i = 0; i < LstPoints.Count; ++i)
            {
                fs.Writer.Write((float)LstPoints[i].x);
                fs.Writer.Write((float)LstPoints[i].y);
            }
            fs.Writer.Write((Int32)MaxHoldPlayerNum);
            fs.Writer.Write((UInt32)ControllerID);
            EditSLBinary.SaveBool(fs, InitValid);
            EventRequire.Save(fs);
            fs.Writer.Write((Int32)LstEnterRegionEvent.Count);
            for (int i = 0; i < LstEnterRegionEvent.Count; ++i)
            {
                fs.Writer.Write((int)LstEnterRegionEvent[i].EventType);
                LstEnterRegionEvent[i].Save(fs);
            }
            fs.Writer.Write((Int32)LstLeaveRegionEvent.Count);
            for (int i = 0; i < LstLeaveRegionEvent.Count; ++i)
            {
                fs.Writer.Write((int)LstLeaveRegionEvent[i].EventType);
                LstLeaveRegionEvent[i].Save(fs);
            }
            fs.Writer.Write((Int32)LstStayRegionEvent.Count);
            for (int i = 0; i < LstStayRegionEvent.Count; ++i)
            {
                fs.Writer.Write((int)LstStayRegionEvent[i].EventType);
                LstStayRegionEvent[i].Save(fs);
            }
            return true;
        }
        #endregion

        #region Helpers
        public bool IsPointIn(Vector3 pos)
        {
            bool b = false;
            do
            {
                if (!Is2DRegion() && !mAABB.Contains(pos))
                {
                    break;
                }

                if (RegionShape == REGION_SHAPE.SHAPE_CIRCLE)
                {
                    Vector3 dir = new Vector3(Position.x - pos.x, 0.0f, Position.z - pos.z);
                    float lsq = dir.magnitude;
                    b = lsq <= Radius;
                    break;
                }
                if (RegionShape == REGION_SHAPE.SHAPE_RECT)
                {
                    Rect r = new Rect(Position.x - Length*0.5f, Position.z-Width*0.5f, Length, Width);
                    b = r.Contains(new Vector2(pos.x, pos.z));
                    break;
                }
                if (RegionShape == REGION_SHAPE.SHAPE_POLYGON)
                {
                    int count = 0;
                    for (int i = 0; i < LstPoints.Count; ++i )
                    {
                        if (IsCrossLine(pos.x, pos.z, i))
                        {
                            ++count;
                        }
                    }
                    b = count %2 > 0;
                }
            } while (false);
            return b;
        }

        protected bool IsCrossLine(float x, float y, int idx)
        {
            int count =LstPoints.Count;

            if(count < 2)
            {
                return false;
            }

            if (idx < 0 || idx >= count)
            {
                return false;
            }
            Vector2 p1 = LstPoints[idx];
            Vector2 p2 = LstPoints[(idx + 1)%count];

            if ((p1.y == p2.y))//与x轴重合
                return false;

            if ((p1.x < x && p2.x < x))//射线的左边
                return false;

            if ((p1.y < y && p2.y < y) || (p1.y > y && p2.y > y))//射线的上下
                return false;

            if (p1.y == y)//是否为顶点，是的话并且p0.y!=p2.y 那么向上移一点避免交点重复问题
            {
                bool b = false;
                Vector2 p0 = Vector2.zero;
                for (int i = 1; i < count; ++i )
                {
                    p0 = LstPoints[(idx + count - i)%count];
                    if(p0.y != y)
                    {
                        b = true;
                        break;
                    }
                }
                if(!b)
                    return false;

                if ((p0.y < y && p2.y > y) || (p0.y > y && p2.y < y))//p0对应的线与p2对应的线分布在射线的上下的两侧，就会有两个与射线的交点
                    return false;
            }

            float xMark = (p2.x - p1.x) / (p2.y - p1.y);
            //两边同时除以 (p1.y-Y) 即得公式交点的x
            float xIntersection = (y - p1.y) * xMark + p1.x;
            if (xIntersection <= x)
                return false;
            return true;
        }
        #endregion
    } 
}
