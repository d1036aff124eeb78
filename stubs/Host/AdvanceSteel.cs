// Stand-in of the Advance Steel 2025 .NET API (Autodesk.AdvanceSteel.*), not the real product: only the types and
// members that this project's plug-ins call. Beams and plates are entities of the AutoCAD stand-in's drawing; a beam's
// solid is a box of its section's depth and width, read from profiles.txt beside this assembly (type;name;depth;width).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Geometry;
using Acad = Autodesk.AutoCAD.Geometry;

namespace Autodesk.AdvanceSteel.Geometry
{
    public class Point3d
    {
        public double x, y, z;
        public Point3d() { }
        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        internal Point3d(Acad.Point3d p) : this(p.X, p.Y, p.Z) { }
        internal Acad.Point3d Acad => new Acad.Point3d(x, y, z);
        public double DistanceTo(Point3d p) => Acad.DistanceTo(p.Acad);
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.x + v.x, p.y + v.y, p.z + v.z);
        public static bool operator ==(Point3d a, Point3d b) => a is null ? b is null : !(b is null) && a.DistanceTo(b) < 1e-9;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d p && this == p;
        public override int GetHashCode() => 0;
        public override string ToString() => Acad.ToString();
    }

    public class Vector3d
    {
        public double x, y, z;
        public Vector3d() { }
        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3d(Acad.Vector3d v) : this(v.X, v.Y, v.Z) { }
        internal Acad.Vector3d Acad => new Acad.Vector3d(x, y, z);
        public static Vector3d kXAxis => new Vector3d(1, 0, 0);
        public static Vector3d kYAxis => new Vector3d(0, 1, 0);
        public static Vector3d kZAxis => new Vector3d(0, 0, 1);
        public double GetLength() => Math.Sqrt(x * x + y * y + z * z);
        public Vector3d Normalize()
        {
            double l = GetLength();
            x /= l; y /= l; z /= l;
            return this;
        }
    }

    public class Vector2d
    {
        public double x, y;
        public Vector2d(double x, double y) { this.x = x; this.y = y; }
    }

    public class Plane
    {
        internal Point3d Origin;
        internal Vector3d Normal;
        public Plane(Point3d p1, Point3d p2, Point3d p3)
        {
            Origin = p1;
            Normal = new Vector3d((p2.Acad - p1.Acad).Cross(p3.Acad - p1.Acad)).Normalize();
        }
    }

    public class Matrix3d
    {
        internal Acad.Matrix3d M;
        public static Matrix3d GetAlignCoordSys(Point3d fromOrigin, Vector3d fromX, Vector3d fromY, Vector3d fromZ,
            Point3d toOrigin, Vector3d toX, Vector3d toY, Vector3d toZ) => new Matrix3d
            {
                M = Acad.Matrix3d.AlignCoordinateSystem(fromOrigin.Acad, fromX.Acad, fromY.Acad, fromZ.Acad, toOrigin.Acad, toX.Acad, toY.Acad, toZ.Acad)
            };
        internal Point3d Apply(Point3d p) => new Point3d(M.Apply(p.Acad));
        internal Vector3d Apply(Vector3d v) => new Vector3d(M.Apply(v.Acad));
    }

    /// <summary>An axis-aligned box: its lowest corner and its edges along X, Y and Z.</summary>
    public class Box3d
    {
        internal Box3d(Autodesk.AutoCAD.DatabaseServices.Extents3d e) { MinPoint = new Point3d(e.MinPoint); MaxPoint = new Point3d(e.MaxPoint); }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
        public void Get(out Point3d minPoint, out Vector3d xAxis, out Vector3d yAxis, out Vector3d zAxis)
        {
            minPoint = MinPoint;
            xAxis = new Vector3d(MaxPoint.x - MinPoint.x, 0, 0);
            yAxis = new Vector3d(0, MaxPoint.y - MinPoint.y, 0);
            zAxis = new Vector3d(0, 0, MaxPoint.z - MinPoint.z);
        }
    }
}

namespace Autodesk.AdvanceSteel.CADLink.Database
{
    public struct ObjectId
    {
        internal readonly long Id;
        public ObjectId(IntPtr oldId) { Id = oldId.ToInt64(); }
        public IntPtr AsOldId() => new IntPtr(Id);
        public string Handle => Autodesk.AutoCAD.DatabaseServices.Database.Get(Id).Handle;
    }
}

namespace Autodesk.AdvanceSteel.CADAccess
{
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using ObjectId = Autodesk.AdvanceSteel.CADLink.Database.ObjectId;

    public class FilerObject : Autodesk.AutoCAD.DatabaseServices.Entity
    {
        public enum eObjectType { kUnknown, kBeam, kStraightBeam, kBentBeam, kPlate, kConnection }
        public virtual eObjectType Type() => eObjectType.kUnknown;
        public new string Handle => base.Handle;
        public ObjectId GetObjectId() => new ObjectId(ObjectId.OldIdPtr);
        public void WriteToDb() { Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.AppendEntity(this); }
        public void DelFromDb() { Erase(); }
        public virtual void TransformBy(Matrix3d matrix) { }
    }

    public static class DatabaseManager
    {
        public static ObjectId GetFilerObjectId(ObjectId id, bool create) => id;

        /// <summary>The Advance Steel object of the id; an entity of another kind reads as an object of unknown type.</summary>
        public static FilerObject Open(ObjectId id) =>
            Autodesk.AutoCAD.DatabaseServices.Database.Get(id.Id) as FilerObject ?? new FilerObject();
    }
}

namespace Autodesk.AdvanceSteel.DocumentManagement
{
    /// <summary>The stand-in's drawing takes no lock, so neither Commit nor Dispose has anything to do.</summary>
    public class DocumentAccess : IDisposable
    {
        public DocumentAccess(object document, bool locked) { }
        public void Commit() { }
        public void Dispose() { }
    }
}

namespace Autodesk.AdvanceSteel.Contract
{
    /// <summary>Chameleon imports this namespace without using a type of it.</summary>
    internal class NamespaceInUse { }
}

namespace Autodesk.AdvanceSteel.Modelling
{
    /// <summary>A structural part. Its numbering, material and list values are filled by Advance Steel's other tools; here they stay as set.</summary>
    public class AtomicElement : FilerObject
    {
        public string ApprovalStatus = "", RequisitionNumber = "", Material = "", Coating = "", ItemNumber = "", ApprovalStatusCode = "",
            PreliminaryPartNumber = "", FabricationStation = "", Role = "", MaterialDescription = "", CoatingDescription = "", ApprovalComment = "",
            PreliminaryPartPositionNumber = "", GalvanizingConfidence = "", RoleDescription = "", LoadNumber = "", Assembly = "", MainPartNumber = "",
            GalvanizingConstructionClass = "", Runname = "", HeatNumber = "", DeliveryDate = "", GalvanizingDetailClass = "", Supplier = "",
            Denotation = "", PONumber = "", Deviation = "", Note = "", MainPartPositionNumber = "", SinglePartPositionNumber = "";
        public int NumberOfDrivenConObj, NumberOfHoles, ExplicitQuantity, QuantityInModel, UniqueId;
        public bool IsAttachedPart, IsMainPart = true;
        public double PaintArea;
        public string[] UserAttributes = Enumerable.Repeat("", 10).ToArray();
        public int GetQuantityInModel() => QuantityInModel;
        public string GetUserAttribute(int index) => UserAttributes[index];
        public int GetUniqueId() => UniqueId;
        public string GetMainPartPositionNumber() => MainPartPositionNumber;
        public string GetSinglePartPositionNumber() => SinglePartPositionNumber;
        public double GetPaintArea() => PaintArea;
        public int NumFeatures() => 0;
        public long ASId => ObjectId.OldIdPtr.ToInt64();
    }

    public class Beam : AtomicElement
    {
        internal Point3d Start, End;
        Vector3d zVector;
        public Beam(string profName, Point3d start, Point3d end, Vector3d zVector)
        {
            ProfName = profName;
            Start = start;
            End = end;
            this.zVector = zVector;
        }
        public override eObjectType Type() => eObjectType.kBeam;
        public string ProfName { get; }
        public string ProfSectionType => ProfName.Split(new[] { "#@§@#" }, StringSplitOptions.None)[0];
        public string ProfSectionName => ProfName.Split(new[] { "#@§@#" }, StringSplitOptions.None).Last();
        public string GetProfType() => ProfSectionType;
        public double Angle { get; set; }
        public double GetWeightPerMeter() => 0;
        public Vector2d Offsets { get; set; } = new Vector2d(0, 0);
        public double SysLength => Start.DistanceTo(End);
        public Point3d GetPointAtStart() => Start;
        public Point3d GetPointAtEnd() => End;
        public Point3d CenterPoint => new Point3d((Start.x + End.x) / 2, (Start.y + End.y) / 2, (Start.z + End.z) / 2);
        public void SetSysStart(Point3d point) { Start = point; }
        public void SetSysEnd(Point3d point) { End = point; }
        public override void TransformBy(Matrix3d matrix) { Start = matrix.Apply(Start); End = matrix.Apply(End); zVector = matrix.Apply(zVector); }
        public double Volume => Body()?.MassProperties.Volume ?? 0;
        public Box3d GeomExtents => new Box3d(Body()?.MassProperties.Extents ?? AutoCAD.DatabaseServices.Extents3d.Of(new[] { Start.Acad, End.Acad }));

        /// <summary>The beam's box: along the system line moved by the offsets, the section's depth along the z vector.</summary>
        internal AutoCAD.DatabaseServices.Solid3d Body()
        {
            double[] size = Profiles.Size(ProfName);
            if (size == null) return null;
            Acad.Vector3d u = (End.Acad - Start.Acad).Unit;
            Acad.Vector3d w = (zVector.Acad + u * -u.Dot(zVector.Acad)).Unit, v = w.Cross(u);
            Acad.Point3d corner = Start.Acad + v * (Offsets.x - size[1] / 2) + w * (Offsets.y - size[0] / 2);
            return new AutoCAD.DatabaseServices.Solid3d(corner, End.Acad - Start.Acad, v * size[1], w * size[0]);
        }

        public IEnumerable<CADLink.Database.ObjectId> CreateACIS()
        {
            var body = Body();
            if (body == null) return new CADLink.Database.ObjectId[0];
            AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.AppendEntity(body);
            return new[] { new CADLink.Database.ObjectId(body.ObjectId.OldIdPtr) };
        }

        internal override string Describe() => $"profile {ProfName} start {Start} end {End}";
    }

    public class StraightBeam : Beam
    {
        public StraightBeam(string profName, Point3d start, Point3d end, Vector3d zVector) : base(profName, start, end, zVector) { }
        public override eObjectType Type() => eObjectType.kStraightBeam;
    }

    public class Plate : AtomicElement
    {
        Point3d[] corners;
        Plane plane;
        public Plate(Plane plane, Point3d[] corners) { this.plane = plane; this.corners = corners; }
        public override eObjectType Type() => eObjectType.kPlate;
        public double Thickness { get; set; }
        public override void TransformBy(Matrix3d matrix)
        {
            corners = corners.Select(matrix.Apply).ToArray();
            plane.Origin = matrix.Apply(plane.Origin);
            plane.Normal = matrix.Apply(plane.Normal);
        }
        internal override string Describe() => $"corners {string.Join(" ", corners.Select(c => c.ToString()))} thickness {Thickness:0.###}";
    }

    /// <summary>The section sizes of profiles.txt: "type;name;depth;width" by "type#@§@#name".</summary>
    static class Profiles
    {
        static Dictionary<string, double[]> sizes;
        internal static double[] Size(string profName)
        {
            if (sizes == null)
                sizes = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "profiles.txt"))
                    .Select(l => l.Split(';')).Where(f => f.Length == 4)
                    .ToDictionary(f => f[0] + "#@§@#" + f[1], f => new[] { double.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture), double.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture) });
            return sizes.TryGetValue(profName, out var size) ? size : null;
        }
    }
}

namespace Autodesk.AdvanceSteel.ConstructionTypes
{
    using ObjectId = Autodesk.AdvanceSteel.CADLink.Database.ObjectId;

    public enum eUIErrorCodes { UIOk, UICancel }

    public interface IFiler
    {
        object ReadItem(string name);
        void WriteItem(object value, string name);
    }

    public interface IRuleUIBuilder
    {
        int SheetPromptId { get; set; }
        int FirstPageBitmapIdx { get; set; }
        int BuildRulePage(int titleId, int bitmapId, int helpId);
        void AddSelectorCustom(int page, string label, string name, Type type, string[] items);
        void AddCheckBox(int page, string label, string name);
        void AddTextBox(int page, string label, string name, Type type);
    }

    public interface IUI
    {
        ObjectId[] SelectObjects(int promptId, ref eUIErrorCodes error);
    }

    public interface IJoint
    {
        IEnumerable<FilerObject> InputObjects { get; }
        void SetInputObjects(ObjectId[] objects, int[] indices);
    }

    public interface IRule
    {
        ObjectId JointId { get; set; }
        void Query(IUI ui);
        void GetRulePages(IRuleUIBuilder builder);
        void Save(IFiler filer);
        void Load(IFiler filer);
        void CreateObjects();
    }

    public class CreatedObjectInformation
    {
        public FilerObject CreatedObject { get; set; }
        public string JointTransferId { get; set; }
        public List<eObjectsAttribute> Attributes { get; set; }
    }

    public enum eObjectsAttribute
    {
        OA_ATT10, OA_ATT14, OA_ATT15, OA_ATT16, OA_ATT17, OA_ATT18, OA_ATT80, OA_ATT81, OA_ATT82, OA_ATT351, OA_ATT352, OA_ATT353,
        OA_ATT354, OA_ATT355, OA_ATT356, OA_ATT357, OA_ATT358, OA_ATT359, OA_ATT360, OA_ATT400, OA_ATT401, OA_ATT402, OA_ATT600,
        OA_ATT601, OA_ATT602, OA_ATT603, OA_ATT604, OA_ATT605, OA_ATT606, OA_ATT607, OA_ATT708, OA_ATT716, OA_ATT717, OA_ATT980,
        OA_ATT981, OA_ATT982, OA_ATT983, OA_ATT984, OA_ATT985, OA_ATT986, OA_ATT987, OA_ATT988, OA_ATT989,
        OTI_USERCLASS1, OTI_USERCLASS2, OTI_USERCLASS3, OTI_USERCLASS4, OTI_USERCLASS5, OTI_USERCLASS6, OTI_USERCLASS7, OTI_USERCLASS8,
        OTI_USERCLASS9, OTI_APPLICATIONATTRIB2, OTI_APPLICATIONATTRIB3, OTI_APPLICATIONATTRIB4, OTI_BOLTGRIPLENGTHSTART, OTI_BOLTGRIPLENGTHEND,
        OTI_PLATE_ORIENTATION_FLAGS, OTI_PLATE_TYPE, OTI_BILLOFMATERIAL_ATTRIBUTEA, OTI_BILLOFMATERIAL_ATTRIBUTEB, OTI_BILLOFMATERIAL_ATTRIBUTEC,
        OTI_START_CLASH_VOLUME_OFFSET, OTI_START_CLASH_VOLUME_DISTANCE_TO_PLANIMETRY, OTI_START_CLASH_VOLUME_USA_PLANIMETRY,
        OTI_START_CLASH_VOLUME_COLUMN_MEMBER, OTI_START_CLASH_VOLUME_USE_LENGTH, OTI_START_CLASH_VOLUME_LENGTH, OTI_START_CLASH_VOLUME_ROTATION,
        OTI_START_CLASH_VOLUME_PLANIMETRY_ROTATION, OTI_FORMULAELINK_OFFSET_START_X, OTI_FORMULAELINK_OFFSET_START_Y, OTI_FORMULAELINK_OFFSET_START_Z,
        OTI_FORMULAELINK_OFFSET_END_X, OTI_FORMULAELINK_OFFSET_END_Y, OTI_FORMULAELINK_OFFSET_END_Z, OTI_FORMULAELINK_ROTATIONANGLE,
        OTI_FORMULAELINK_ROLLANGLE_START, OTI_FORMULAELINK_ROLLANGLE_END, OTI_EXTERNAL_ID_START, OTI_EXTERNAL_ID_END, OTI_TECHNOLOGICAL_OFFSET_START,
        OTI_TECHNOLOGICAL_OFFSET_X_START, OTI_TECHNOLOGICAL_OFFSET_Y_START, OTI_TECHNOLOGICAL_OFFSET_Z_START, OTI_TECHNOLOGICAL_OFFSET_X_END,
        OTI_TECHNOLOGICAL_OFFSET_Y_END, OTI_TECHNOLOGICAL_OFFSET_Z_END
    }
}
