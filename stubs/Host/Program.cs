// Stand-in host program for AutoCAD 2025 with Advance Steel 2025, not the real product: a console command line that
// loads the five plug-ins, opens the drawing given as argument (else an unsaved "Drawing1.dwg") and runs typed lines:
// [CommandMethod] commands, the host commands below, and "(command ...)" lines sent by the plug-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using As = Autodesk.AdvanceSteel.Geometry;
using Point3d = Autodesk.AutoCAD.Geometry.Point3d;
using Vector3d = Autodesk.AutoCAD.Geometry.Vector3d;
using AsObjectId = Autodesk.AdvanceSteel.CADLink.Database.ObjectId;

namespace Host
{
    public static class Program
    {
        static readonly string[] Parts = { "Chameleon", "Cocoon", "CocoonMaker", "Dragonfly", "Flamingo" };
        static Dictionary<string, MethodInfo> commands;
        static List<Type> types;
        static TextReader input;
        static bool echo;
        static readonly Queue<string> typedAhead = new Queue<string>();
        static string sent = "";

        public static TextWriter Out { get; private set; } = Console.Out;

        public static void Main(string[] args) => Run(args.FirstOrDefault(), Console.In, Console.Out, Console.IsInputRedirected);

        public static void Run(string drawing, TextReader reader, TextWriter writer, bool echoInput = true)
        {
            input = reader;
            Out = writer;
            echo = echoInput;
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager = new DocumentCollection();
            if (drawing == null) Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.New("Drawing1.dwg");
            else Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.Open(drawing, false);
            LoadParts();
            string line;
            while ((line = Read("\nCommand: ")) != null)
            {
                Execute(line);
                while (sent != "")
                {
                    string[] lines = sent.Split('\n');
                    sent = "";
                    foreach (string l in lines) Execute(l);
                }
            }
            Out.WriteLine();
            Out.Flush();
        }

        /// <summary>The next typed line for a prompt, or null at the end of input.</summary>
        public static string Read(string prompt)
        {
            Out.Write(prompt);
            bool typed = typedAhead.Count > 0;
            string line = typed ? typedAhead.Dequeue() : input.ReadLine();
            if (line != null && (echo || typed)) Out.Write(line);
            return line?.Trim();
        }

        /// <summary>SendStringToExecute: the text runs as typed lines once the current command has ended.</summary>
        public static void Send(string text) { sent += text; }

        static void LoadParts()
        {
            if (commands != null) return;
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            types = Parts.Select(p => Assembly.LoadFrom(Path.Combine(folder, p + ".dll"))).SelectMany(a => a.GetTypes()).ToList();
            commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var method in types.SelectMany(t => t.GetMethods()))
            {
                var attribute = method.GetCustomAttribute<CommandMethodAttribute>();
                if (attribute != null) commands[attribute.GlobalName] = method;
            }
        }

        static void Execute(string line)
        {
            line = line.Trim();
            if (line == "") return;
            string[] words;
            if (line.StartsWith("(command", StringComparison.OrdinalIgnoreCase))
                words = Regex.Matches(line, "\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value.TrimStart('_', '.')).ToArray();
            else
            {
                int space = line.IndexOf(' ');
                words = space < 0 ? new[] { line } : new[] { line.Substring(0, space), line.Substring(space + 1).Trim() };
            }
            foreach (string word in words.Skip(1)) typedAhead.Enqueue(word);
            try
            {
                var document = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                switch (words[0].ToUpperInvariant())
                {
                    case "LIST": List(document); break;
                    case "BEAM": Beam(document); break;
                    case "PLATE": Plate(document); break;
                    case "BOX": Box(document); break;
                    case "VPOINT": document.View.ViewDirection = ReadVector("\nView direction (x,y,z): ") ?? document.View.ViewDirection; break;
                    case "JOINT": Joint(document); break;
                    case "ATTSYNC": AttSync(document); break;
                    case "ERASE":
                        foreach (var id in document.Editor.GetSelection(new PromptSelectionOptions { MessageForAdding = "\nSelect objects: " }).Value?.GetObjectIds() ?? new ObjectId[0]) id.Object.Erase();
                        break;
                    default:
                        if (!commands.TryGetValue(words[0], out var method)) { Out.Write($"\nUnknown command \"{words[0].ToUpperInvariant()}\"."); break; }
                        method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
                        break;
                }
            }
            catch (System.Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Out.Write($"\n{e.GetType().Name}: {e.Message}");
            }
            typedAhead.Clear();
        }

        static void List(Document document)
        {
            foreach (var entity in document.Database.Entities)
                Out.Write($"\n{entity.Handle} {(entity is FilerObject ? entity.GetType().Name : entity.DxfName)} layer {entity.Layer} {entity.Describe()}");
            var layers = (LayerTable)document.Database.LayerTableId.Object;
            foreach (LayerTableRecord layer in layers.Records) Out.Write($"\nLayer {layer.Name} colour {layer.Color.ColorIndex}");
        }

        static Vector3d? ReadVector(string prompt)
        {
            string line = Read(prompt);
            double[] xyz = line?.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return xyz == null ? (Vector3d?)null : new Vector3d(xyz[0], xyz[1], xyz[2]);
        }

        static Point3d ReadPoint(string prompt) => Point3d.Origin + (ReadVector(prompt) ?? throw new OperationCanceledException("*Cancel*"));

        static void Beam(Document document)
        {
            string profile = Read("\nProfile (<section type>#@§@#<section name>): ") ?? throw new OperationCanceledException("*Cancel*");
            Point3d start = ReadPoint("\nStart point (x,y,z): "), end = ReadPoint("\nEnd point (x,y,z): ");
            Vector3d axis = end - start, up = Math.Abs(axis.Cross(Vector3d.ZAxis).Length) < 1e-9 * axis.Length ? Vector3d.XAxis : Vector3d.ZAxis;
            var beam = new StraightBeam(profile, new As.Point3d(start), new As.Point3d(end), new As.Vector3d(up));
            beam.WriteToDb();
            Out.Write($"\nStraight beam {beam.Handle} created.");
        }

        static void Plate(Document document)
        {
            string line = Read("\nCorner points (x,y,z x,y,z ...): ") ?? throw new OperationCanceledException("*Cancel*");
            var corners = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray())
                .Select(c => new As.Point3d(c[0], c[1], c[2])).ToArray();
            string thickness = Read("\nThickness: ") ?? throw new OperationCanceledException("*Cancel*");
            var plate = new Plate(new As.Plane(corners[0], corners[1], corners[2]), corners) { Thickness = double.Parse(thickness, CultureInfo.InvariantCulture) };
            plate.WriteToDb();
            Out.Write($"\nPlate {plate.Handle} created.");
        }

        static void Box(Document document)
        {
            Point3d a = ReadPoint("\nFirst corner (x,y,z): "), b = ReadPoint("\nOther corner (x,y,z): ");
            var min = new Point3d(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
            var solid = new Solid3d(min, new Vector3d(Math.Abs(b.X - a.X), 0, 0), new Vector3d(0, Math.Abs(b.Y - a.Y), 0), new Vector3d(0, 0, Math.Abs(b.Z - a.Z)));
            document.Database.ModelSpace.AppendEntity(solid);
            Out.Write($"\n3D solid {solid.Handle} created.");
        }

        /// <summary>Advance Steel's joint creation: the rule's Query, its pages as prompts, then CreateObjects.</summary>
        static void Joint(Document document)
        {
            string name = Read("\nJoint rule: ");
            var ruleType = types.FirstOrDefault(t => typeof(IRule).IsAssignableFrom(t) && t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (ruleType == null) { Out.Write($"\nNo joint rule \"{name}\"."); return; }
            var joint = new JointObject();
            document.Database.Add(joint);
            var rule = (IRule)Activator.CreateInstance(ruleType);
            rule.JointId = new AsObjectId(joint.ObjectId.OldIdPtr);
            try { rule.Query(new SelectionUI(document.Editor)); }
            catch (System.Exception e) { joint.Erase(); Out.Write("\n" + e.Message); return; }
            var filer = new Filer();
            rule.Save(filer);
            var pages = new RulePages();
            rule.GetRulePages(pages);
            foreach (var control in pages.Controls) control.Ask(filer);
            rule.Load(filer);
            rule.CreateObjects();
        }

        static void AttSync(Document document)
        {
            Read("\nEnter an option [?/Name/Select] <Select>: ");
            string pattern = Read("\nEnter name of block to synchronize: ") ?? "";
            var match = new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase);
            var blocks = ((BlockTable)document.Database.BlockTableId.Object).Records.Cast<BlockTableRecord>().Where(b => match.IsMatch(b.Name));
            foreach (var block in blocks.ToList())
            {
                foreach (var reference in block.GetBlockReferenceIds(true, true).Select(id => (BlockReference)id.Object))
                    foreach (var definition in block.Entities.OfType<AttributeDefinition>())
                    {
                        if (reference.AttributeCollection.Any(a => ((AttributeReference)a.Object).Tag == definition.Tag)) continue;
                        var attribute = new AttributeReference();
                        attribute.SetAttributeFromBlock(definition, reference.BlockTransform);
                        reference.AttributeCollection.AppendAttribute(attribute);
                    }
                Out.Write($"\nATTSYNC block {block.Name} synchronized.");
            }
        }

        class JointObject : FilerObject, IJoint
        {
            AsObjectId[] inputs = new AsObjectId[0];
            public IEnumerable<FilerObject> InputObjects => inputs.Select(DatabaseManager.Open);
            public void SetInputObjects(AsObjectId[] objects, int[] indices) { inputs = objects; }
        }

        class SelectionUI : IUI
        {
            readonly Editor editor;
            public SelectionUI(Editor editor) { this.editor = editor; }
            public AsObjectId[] SelectObjects(int promptId, ref eUIErrorCodes error)
            {
                var result = editor.GetSelection(new PromptSelectionOptions { MessageForAdding = "\nSelect beams: " });
                var beams = result.Status == PromptStatus.OK ? result.Value.GetObjectIds().Where(id => id.Object is Autodesk.AdvanceSteel.Modelling.Beam).ToArray() : new ObjectId[0];
                error = beams.Length > 0 ? eUIErrorCodes.UIOk : eUIErrorCodes.UICancel;
                return beams.Length > 0 ? beams.Select(id => new AsObjectId(id.OldIdPtr)).ToArray() : null;
            }
        }

        class Filer : IFiler
        {
            readonly Dictionary<string, object> items = new Dictionary<string, object>();
            public object ReadItem(string name) => items[name];
            public void WriteItem(object value, string name) { items[name] = value; }
        }

        class RulePages : IRuleUIBuilder
        {
            internal readonly List<Control> Controls = new List<Control>();
            public int SheetPromptId { get; set; }
            public int FirstPageBitmapIdx { get; set; }
            public int BuildRulePage(int titleId, int bitmapId, int helpId) => Controls.Count;
            public void AddSelectorCustom(int page, string label, string name, Type type, string[] items) => Controls.Add(new Control(label, name, typeof(int), items));
            public void AddCheckBox(int page, string label, string name) => Controls.Add(new Control(label, name, typeof(int), new[] { "Off", "On" }));
            public void AddTextBox(int page, string label, string name, Type type) => Controls.Add(new Control(label, name, type, null));
        }

        /// <summary>A control of a rule page, asked as a prompt: a selector takes an item's index or name, a text box a value.</summary>
        class Control
        {
            readonly string label, name;
            readonly Type type;
            readonly string[] items;
            public Control(string label, string name, Type type, string[] items) { this.label = label; this.name = name; this.type = type; this.items = items; }

            public void Ask(IFiler filer)
            {
                while (true)
                {
                    object current = filer.ReadItem(name);
                    string shown = items == null ? current.ToString() : $"{current} {items[(int)current]}";
                    string line = Read($"\n{label} <{shown}>: ");
                    if (string.IsNullOrEmpty(line)) return;
                    int index = items == null ? -1 : Array.FindIndex(items, i => i.Equals(line, StringComparison.OrdinalIgnoreCase));
                    if (items != null && index < 0 && int.TryParse(line, out int typed) && typed >= 0 && typed < items.Length) index = typed;
                    if (items != null && index >= 0) { filer.WriteItem(index, name); return; }
                    if (items == null && type != typeof(int)) { filer.WriteItem(line, name); return; }
                    if (items == null && int.TryParse(line, out int number)) { filer.WriteItem(number, name); return; }
                    Out.Write("\nInvalid value.");
                }
            }
        }
    }
}
