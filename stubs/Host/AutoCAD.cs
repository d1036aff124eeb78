// Stand-in of the AutoCAD 2025 .NET API (Autodesk.AutoCAD.*), not the real product: only the types and members
// that this project's plug-ins call, doing their work on an in-memory drawing. Prompts and messages go through
// the console host in Program.cs. There is no undo: objects are written when created, transactions only group calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => (this - p).Length;
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public override string ToString() => $"({X:0.###},{Y:0.###},{Z:0.###})";
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        internal double Length => Math.Sqrt(Dot(this));
        internal double Dot(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        internal Vector3d Cross(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        internal Vector3d Unit => this * (1 / Length);
        public static Vector3d operator *(Vector3d v, double f) => new Vector3d(v.X * f, v.Y * f, v.Z * f);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public override string ToString() => $"({X:0.###},{Y:0.###},{Z:0.###})";
    }

    /// <summary>4x4 transformation, row-major; points are columns.</summary>
    public class Matrix3d
    {
        internal readonly double[] M;
        public Matrix3d() : this(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }) { }
        public Matrix3d(double[] data) { M = (double[])data.Clone(); }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i * 4 + j] += a.M[i * 4 + k] * b.M[k * 4 + j];
            return new Matrix3d(r);
        }

        public Matrix3d Inverse()
        {
            var a = (double[])M.Clone();
            var r = new Matrix3d().M;
            for (int c = 0; c < 4; c++)
            {
                int p = Enumerable.Range(c, 4 - c).OrderByDescending(i => Math.Abs(a[i * 4 + c])).First();
                for (int j = 0; j < 4; j++)
                {
                    (a[c * 4 + j], a[p * 4 + j]) = (a[p * 4 + j], a[c * 4 + j]);
                    (r[c * 4 + j], r[p * 4 + j]) = (r[p * 4 + j], r[c * 4 + j]);
                }
                double d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    double f = a[i * 4 + c];
                    if (i == c || f == 0) continue;
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            return new Matrix3d(r);
        }

        internal static Matrix3d Frame(Point3d o, Vector3d x, Vector3d y, Vector3d z) =>
            new Matrix3d(new[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });

        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromX, Vector3d fromY, Vector3d fromZ,
            Point3d toOrigin, Vector3d toX, Vector3d toY, Vector3d toZ) =>
            Frame(toOrigin, toX, toY, toZ) * Frame(fromOrigin, fromX, fromY, fromZ).Inverse();

        public static Matrix3d Displacement(Vector3d v) => Frame(new Point3d(v.X, v.Y, v.Z), Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis);

        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.Unit;
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Vector3d Turn(Vector3d v) => v * c + u.Cross(v) * s + u * (u.Dot(v) * (1 - c));
            Point3d o = Point3d.Origin + (center - Point3d.Origin) + Turn(Point3d.Origin - center);
            return Frame(o, Turn(Vector3d.XAxis), Turn(Vector3d.YAxis), Turn(Vector3d.ZAxis));
        }

        /// <summary>The plane's own axes by the DXF arbitrary axis rule, mapped to the world.</summary>
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d n = normal.Unit;
            Vector3d ax = (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? Vector3d.YAxis : Vector3d.ZAxis).Cross(n).Unit;
            return Frame(Point3d.Origin, ax, n.Cross(ax), n);
        }

        internal Point3d Apply(Point3d p) => new Point3d(Row(0, p, 1), Row(1, p, 1), Row(2, p, 1));
        internal Vector3d Apply(Vector3d v) => new Vector3d(Row(0, Point3d.Origin + v, 0), Row(1, Point3d.Origin + v, 0), Row(2, Point3d.Origin + v, 0));
        double Row(int i, Point3d p, double w) => M[i * 4] * p.X + M[i * 4 + 1] * p.Y + M[i * 4 + 2] * p.Z + M[i * 4 + 3] * w;

        public override string ToString() => ToString(null);
        public string ToString(IFormatProvider provider) =>
            "(" + string.Join(",", Enumerable.Range(0, 4).Select(i => "(" + string.Join(",", M.Skip(i * 4).Take(4).Select(d => d.ToString("R", provider))) + ")")) + ")";
    }

    public class Point3dCollection : List<Point3d> { }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByAci = 195 }

    public class Color
    {
        public short ColorIndex { get; private set; }
        public static Color FromColorIndex(ColorMethod method, short index) => new Color { ColorIndex = index };
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }
    public enum FindFileHint { Default }
    public enum DxfCode { Start = 0, LayerName = 8 }

    public struct ObjectId
    {
        internal readonly long Id;
        public ObjectId(IntPtr oldId) { Id = oldId.ToInt64(); }
        public IntPtr OldIdPtr => new IntPtr(Id);
        public bool IsNull => Id == 0;
        public static ObjectId Null => default;
        public Database Database => Database.Get(Id)?.Database;
        internal DBObject Object => Database.Get(Id);
    }

    public class ObjectIdCollection : List<ObjectId> { }
    public class AttributeCollection : List<ObjectId>
    {
        internal DBObject Owner;
        public ObjectId AppendAttribute(AttributeReference attribute) { ObjectId id = Owner.Database.Add(attribute); Add(id); return id; }
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = typeCode; Value = value; }
        public int TypeCode { get; }
        public object Value { get; }
    }

    public class Database
    {
        static readonly List<DBObject> objects = new List<DBObject> { null };
        internal static DBObject Get(long id) => id > 0 && id < objects.Count ? objects[(int)id] : null;
        int handles;

        /// <summary>Ids are unique in the session; handles, as in AutoCAD, in the drawing.</summary>
        internal ObjectId Add(DBObject o)
        {
            if (o.Database == null) { o.Database = this; o.ObjectId = new ObjectId(new IntPtr(objects.Count)); o.Handle = (++handles).ToString("X"); objects.Add(o); }
            return o.ObjectId;
        }

        public Database()
        {
            LayerTableId = Add(new LayerTable());
            BlockTableId = Add(new BlockTable());
            ((LayerTable)LayerTableId.Object).Add(new LayerTableRecord { Name = "0", Color = Color.FromColorIndex(ColorMethod.ByAci, 7) });
            ModelSpace = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
            ((BlockTable)BlockTableId.Object).Add(ModelSpace);
        }

        public ObjectId LayerTableId { get; }
        public ObjectId BlockTableId { get; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();
        internal BlockTableRecord ModelSpace { get; }
        internal IEnumerable<Entity> Entities => ModelSpace.Entities;
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }

    /// <summary>Ended without Commit, it aborts: the objects that it added are erased again.</summary>
    public class Transaction : IDisposable
    {
        readonly List<DBObject> added = new List<DBObject>();
        bool committed;
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.Object ?? throw new Runtime.Exception("eNullObjectId");
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { if (add) added.Add(obj); }
        public void Commit() { committed = true; }
        public void Dispose() { if (!committed) added.ForEach(o => o.Erase()); }
    }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database { get; internal set; }
        internal bool IsErased { get; private set; }
        internal string Handle { get; set; }
        public void Erase() { IsErased = true; }
        public void UpgradeOpen() { }
        public void DowngradeOpen() { }
    }

    public class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public int ColorIndex { get; set; } = 256;
        internal virtual string DxfName => GetType().Name.ToUpperInvariant();
        internal virtual string Describe() => "";
        public virtual void TransformBy(Matrix3d m) { }
        public virtual void GetStretchPoints(Point3dCollection points) { }
    }

    public class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class SymbolTable : DBObject
    {
        readonly Dictionary<string, ObjectId> records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        internal IEnumerable<SymbolTableRecord> Records => records.Values.Select(i => (SymbolTableRecord)i.Object).Where(r => !r.IsErased);
        public bool Has(string name) => records.TryGetValue(name, out var id) && !id.Object.IsErased;
        public ObjectId this[string name] => Has(name) ? records[name] : throw new Runtime.Exception("eKeyNotFound");
        public ObjectId Add(SymbolTableRecord record) => records[record.Name] = Database.Add(record);
    }

    public class LayerTable : SymbolTable { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
    }

    public class BlockTable : SymbolTable { }

    public class BlockTableRecord : SymbolTableRecord
    {
        public const string ModelSpace = "*Model_Space";
        readonly List<Entity> entities = new List<Entity>();
        internal IEnumerable<Entity> Entities => entities.Where(e => !e.IsErased);

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(entity);
            return Database.Add(entity);
        }

        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            var ids = new ObjectIdCollection();
            ids.AddRange(Database.Entities.OfType<BlockReference>().Where(r => r.BlockId.Equals(ObjectId)).Select(r => r.ObjectId));
            return ids;
        }
    }

    public class BlockReference : Entity
    {
        Matrix3d transform;
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            BlockId = blockTableRecord;
            transform = Matrix3d.Displacement(position - Point3d.Origin);
            AttributeCollection = new AttributeCollection { Owner = this };
        }
        internal ObjectId BlockId { get; }
        public string Name => ((BlockTableRecord)BlockId.Object).Name;
        public AttributeCollection AttributeCollection { get; }
        public Matrix3d BlockTransform => transform;
        internal override string DxfName => "INSERT";
        public override void TransformBy(Matrix3d m) { transform = m * transform; }
        public override void GetStretchPoints(Point3dCollection points) { points.Add(transform.Apply(Point3d.Origin)); }
        internal override string Describe() =>
            $"block {Name} at {transform.Apply(Point3d.Origin)} x-axis {transform.Apply(Vector3d.XAxis)} normal {transform.Apply(Vector3d.ZAxis)} " +
            string.Join("", ((BlockTableRecord)BlockId.Object).Entities.OfType<MText>().Select(t => $"text \"{t.Contents}\" colour {t.ColorIndex}")) +
            string.Join("", AttributeCollection.Select(a => (AttributeReference)a.Object).Select(a => $" attribute {a.Tag}"));
    }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public double TextHeight { get; set; }
        public string Contents { get; set; }
    }

    public class AttributeDefinition : Entity
    {
        public bool Invisible { get; set; }
        public Point3d Position { get; set; }
        public string Tag { get; set; }
        public string Prompt { get; set; }
        public string TextString { get; set; }
    }

    public class AttributeReference : Entity
    {
        public bool Invisible { get; set; }
        public string Tag { get; set; }
        public string TextString { get; set; }

        /// <summary>Takes the definition's tag, text, visibility and layer; the stand-in's attributes have no position to place.</summary>
        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            Tag = definition.Tag; TextString = definition.TextString; Invisible = definition.Invisible; Layer = definition.Layer;
        }
    }

    /// <summary>A solid held as a box: a corner and three perpendicular edges.</summary>
    public class Solid3d : Entity
    {
        internal Point3d Corner;
        internal Vector3d[] Edges;
        internal Solid3d(Point3d corner, params Vector3d[] edges) { Corner = corner; Edges = edges; }
        internal override string DxfName => "3DSOLID";
        internal IEnumerable<Point3d> Corners =>
            Enumerable.Range(0, 8).Select(i => Corner + Edges[0] * (i & 1) + Edges[1] * ((i >> 1) & 1) + Edges[2] * (i >> 2));
        public Solid3dMassProperties MassProperties => new Solid3dMassProperties(this);
        public override void TransformBy(Matrix3d m)
        {
            Corner = m.Apply(Corner);
            Edges = Edges.Select(m.Apply).ToArray();
        }
        public override void GetStretchPoints(Point3dCollection points) { points.AddRange(Corners); }
        internal override string Describe() { var e = MassProperties.Extents; return $"extents {e.MinPoint} {e.MaxPoint}"; }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
        internal static Extents3d Of(IEnumerable<Point3d> points) => new Extents3d(
            new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
            new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
    }

    /// <summary>Mass properties of a box of unit density; moments of inertia about the WCS axes; principal axes: the longest
    /// edge's first (the smallest moment), then the other edges in the box's order.</summary>
    public class Solid3dMassProperties
    {
        readonly Vector3d[] axes;
        internal Solid3dMassProperties(Solid3d solid)
        {
            double[] l = solid.Edges.Select(e => e.Length).ToArray();
            Volume = l[0] * l[1] * l[2];
            Centroid = solid.Corner + (solid.Edges[0] + solid.Edges[1] + solid.Edges[2]) * 0.5;
            Extents = Extents3d.Of(solid.Corners);
            int longest = Array.IndexOf(l, l.Max());
            var order = new[] { longest }.Concat(new[] { 0, 1, 2 }.Where(i => i != longest)).ToArray();
            double Moment(int i) => Volume * (l.Sum(x => x * x) - l[i] * l[i]) / 12;
            axes = order.Select(i => solid.Edges[i].Unit).ToArray();
            axes[2] = axes[0].Cross(axes[1]);
            PrincipalMoments = new Vector3d(Moment(order[0]), Moment(order[1]), Moment(order[2]));
            Vector3d c = Centroid - Point3d.Origin;
            double[] pm = { PrincipalMoments.X, PrincipalMoments.Y, PrincipalMoments.Z };
            double AboutWorld(Vector3d w) => Enumerable.Range(0, 3).Sum(i => pm[i] * Math.Pow(axes[i].Dot(w), 2)) + Volume * (c.Dot(c) - Math.Pow(c.Dot(w), 2));
            MomentsOfIntertia = new Vector3d(AboutWorld(Vector3d.XAxis), AboutWorld(Vector3d.YAxis), AboutWorld(Vector3d.ZAxis));
            RadiiOfGyration = new Vector3d(Math.Sqrt(MomentsOfIntertia.X / Volume), Math.Sqrt(MomentsOfIntertia.Y / Volume), Math.Sqrt(MomentsOfIntertia.Z / Volume));
        }
        public double Volume { get; }
        public Point3d Centroid { get; }
        public Vector3d MomentsOfIntertia { get; }
        public Vector3d RadiiOfGyration { get; }
        public Vector3d PrincipalMoments { get; }
        public Vector3d get_PrincipalAxes(int index) => axes[index];
        public Extents3d Extents { get; }
    }

    public class ViewTableRecord : IDisposable
    {
        public double ViewTwist { get; set; }
        public Vector3d ViewDirection { get; set; }
        public Point3d Target { get; set; }
        public void Dispose() { }
    }

    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();
        public string FindFile(string fileName, Database database, FindFileHint hint) =>
            File.Exists(fileName) ? Path.GetFullPath(fileName) : null;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Window
    {
        public void Focus() { }
    }

    public class Document
    {
        internal Document(string name)
        {
            Name = name;
            Editor = new Editor(this);
        }
        public string Name { get; }
        public Database Database { get; } = new Database();
        public Editor Editor { get; }
        public Window Window { get; } = new Window();
        public TransactionManager TransactionManager => Database.TransactionManager;
        internal ViewTableRecord View { get; } = new ViewTableRecord { ViewDirection = Vector3d.ZAxis, Target = Point3d.Origin };
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) { Host.Program.Send(command); }
    }

    public class DocumentCollection
    {
        internal readonly List<Document> Documents = new List<Document>();
        public Document MdiActiveDocument => Documents.FirstOrDefault();

        public Document Open(string fileName, bool forReadOnly)
        {
            if (!File.Exists(fileName)) throw new Runtime.Exception("eFileNotFound: " + fileName);
            var doc = new Document(Path.GetFullPath(fileName));
            Documents.Add(doc);
            Host.Program.Out.Write("\nOpened " + doc.Name);
            return doc;
        }

        internal Document New(string name) { var d = new Document(name); Documents.Add(d); return d; }
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; internal set; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.ApplicationServices;
    using Host;

    public enum PromptStatus { OK = 5100, None = 5000, Error = -5001, Cancel = -5002 }

    public class PromptOptions
    {
        public PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public bool AppendKeywordsToMessage { get; set; }
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public string DefaultValue { get; set; } = "";
    }

    public class KeywordCollection : List<string>
    {
        public string Default { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public double DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
        public bool AllowZero { get; set; } = true;
        public bool AllowNegative { get; set; } = true;
        public bool AllowNone { get; set; }
    }

    public class PromptSelectionOptions
    {
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public string MessageForAdding { get; set; } = "\nSelect objects: ";
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value) : base(status, null) { Value = value; }
        public double Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class SelectionSet
    {
        readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.ToList(); }
        public int Count => ids.Count;
        public SelectedObject this[int index] => index < ids.Count ? new SelectedObject(ids[index]) : null;
        public ObjectId[] GetObjectIds() => ids.ToArray();
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(List<ObjectId> ids) { Status = ids.Count > 0 ? PromptStatus.OK : PromptStatus.Error; Value = ids.Count > 0 ? new SelectionSet(ids) : null; }
        internal PromptSelectionResult() { Status = PromptStatus.Cancel; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectionFilter
    {
        public SelectionFilter(TypedValue[] values) { Values = values; }
        internal TypedValue[] Values { get; }
    }

    public class Editor
    {
        readonly Document document;
        internal Editor(Document document) { this.document = document; }

        public void WriteMessage(string message, params object[] parameters) =>
            Program.Out.Write(parameters.Length > 0 ? string.Format(message, parameters) : message);

        public PromptResult GetString(PromptStringOptions options)
        {
            string line = Program.Read(options.Message + (options.DefaultValue != "" ? " <" + options.DefaultValue + ">: " : ""));
            return line == null ? new PromptResult(PromptStatus.Cancel, null) : new PromptResult(PromptStatus.OK, line == "" ? options.DefaultValue : line);
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            string prompt = options.Message + (options.AppendKeywordsToMessage ? " [" + string.Join("/", options.Keywords) + "]" : "")
                + (options.Keywords.Default != null ? " <" + options.Keywords.Default + ">" : "") + ": ";
            while (true)
            {
                string line = Program.Read(prompt);
                if (line == null) return new PromptResult(PromptStatus.Cancel, null);
                if (line == "" && options.Keywords.Default != null) return new PromptResult(PromptStatus.OK, options.Keywords.Default);
                var found = options.Keywords.Where(k => k.StartsWith(line, StringComparison.OrdinalIgnoreCase) && line != "").ToList();
                var exact = found.FirstOrDefault(k => k.Equals(line, StringComparison.OrdinalIgnoreCase));
                if (exact != null || found.Count == 1) return new PromptResult(PromptStatus.OK, exact ?? found[0]);
                WriteMessage("\nInvalid option keyword.");
            }
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            string prompt = options.Message + (options.UseDefaultValue ? " <" + options.DefaultValue + ">: " : ": ");
            while (true)
            {
                string line = Program.Read(prompt);
                if (line == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
                if (line == "" && options.UseDefaultValue) return new PromptDoubleResult(PromptStatus.OK, options.DefaultValue);
                if (line == "" && options.AllowNone) return new PromptDoubleResult(PromptStatus.None, 0);
                if (!double.TryParse(line, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value))
                    WriteMessage("\nRequires numeric value.");
                else if (value == 0 && !options.AllowZero) WriteMessage("\nValue must be nonzero.");
                else if (value < 0 && !options.AllowNegative) WriteMessage("\nValue must be positive.");
                else return new PromptDoubleResult(PromptStatus.OK, value);
            }
        }

        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions());

        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Program.Read(options.MessageForAdding + " (handles or ALL): ");
            if (line == null) return new PromptSelectionResult();
            var all = document.Database.Entities.ToList();
            if (line.Trim().Equals("ALL", StringComparison.OrdinalIgnoreCase)) return new PromptSelectionResult(all.Select(e => e.ObjectId).ToList());
            var ids = new List<ObjectId>();
            foreach (string handle in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var entity = all.FirstOrDefault(e => e.Handle.Equals(handle, StringComparison.OrdinalIgnoreCase));
                if (entity == null) WriteMessage("\n" + handle + " not found.");
                else if (!ids.Contains(entity.ObjectId)) ids.Add(entity.ObjectId);
            }
            return new PromptSelectionResult(ids);
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter) =>
            new PromptSelectionResult(document.Database.Entities.Where(e => filter.Values.All(v =>
                string.Equals(v.Value as string, v.TypeCode == (int)DxfCode.Start ? e.DxfName : v.TypeCode == (int)DxfCode.LayerName ? e.Layer : null,
                    StringComparison.OrdinalIgnoreCase))).Select(e => e.ObjectId).ToList());

        public ViewTableRecord GetCurrentView() =>
            new ViewTableRecord { ViewDirection = document.View.ViewDirection, Target = document.View.Target, ViewTwist = document.View.ViewTwist };
    }
}

namespace Autodesk.AutoCAD.Windows
{
    using System.Windows.Forms;

    /// <summary>A file dialog as AutoCAD shows it with FILEDIA 0: a prompt for a file name, empty for Cancel.</summary>
    public class FileDialogPrompt
    {
        readonly string title;
        internal FileDialogPrompt(string title) { this.title = title; }
        public string Filename { get; private set; }
        public DialogResult ShowDialog()
        {
            Filename = Host.Program.Read("\n" + title + ": ");
            return string.IsNullOrEmpty(Filename) ? DialogResult.Cancel : DialogResult.OK;
        }
    }

    public class OpenFileDialog : FileDialogPrompt
    {
        public enum OpenFileDialogFlags { DoNotTransferRemoteFiles = 1 }
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags) : base(title) { }
    }

    public class SaveFileDialog : FileDialogPrompt
    {
        public enum SaveFileDialogFlags { DoNotTransferRemoteFiles = 1 }
        public SaveFileDialog(string title, string defaultName, string extension, string dialogName, SaveFileDialogFlags flags) : base(title) { }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices.Filters
{
    /// <summary>Chameleon imports this namespace without using a type of it.</summary>
    internal class NamespaceInUse { }
}
