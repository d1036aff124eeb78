using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Windows;

namespace Cocoon
{
    public class Cocoon
    {
        [CommandMethod("Cocoon")]
        public static void CocoonMain()
        {
            bool GoCrazyWithSteel = true;

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database dwg = doc.Database;

            try
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = dwg.TransactionManager.StartTransaction())
                {
                    ed.WriteMessage("\nCocoon 2025 metric by OblaLia.example for Advance Steel 2025");
                    ed.WriteMessage("\nBIMifying unknown 3D Solids to Advance Steel members.");

                    string[] languagePack = new string[] { "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????" };
                    try
                    {
                        languagePack = File.ReadAllLines("C:\\Program Files\\Autodesk\\ApplicationPlugins\\OblaLiaCocoonSuite2025.bundle\\languagepacks\\languagecocoon.txt");
                        if (languagePack.Length == 28)
                        {
                            ed.WriteMessage("\n" + languagePack[1].Substring(3));
                        }
                        else
                        {
                            ed.WriteMessage("\nLanguage pack seems to be incomplete, aborting!");
                            doc.Window.Focus();
                            doc.SendStringToExecute("", false, true, false);
                            return;
                        }
                    }
                    catch
                    {
                        ed.WriteMessage("\nLanguage pack not found, cannot continue without, aborting!");
                        doc.Window.Focus();
                        doc.SendStringToExecute("", false, true, false);
                        return;
                    }       

                    if (GoCrazyWithSteel)
                    {
                        ed.WriteMessage("\n" + languagePack[2].Substring(3));
                    }

                    var pso = new PromptStringOptions("");
                    pso.DefaultValue = languagePack[0].Substring(3);
                    pso.Message = "\n" + languagePack[3].Substring(3);
                    pso.AppendKeywordsToMessage = true;
                    string sectionCSVfile = ed.GetString(pso).StringResult;

                    if (sectionCSVfile == "F" | sectionCSVfile == "f")
                    {
                        Autodesk.AutoCAD.Windows.OpenFileDialog dialog = new Autodesk.AutoCAD.Windows.OpenFileDialog(languagePack[4].Substring(3) ?? "", null, "csv;txt", "CSV-FileToLoad", Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles);
                        System.Windows.Forms.DialogResult dr = dialog.ShowDialog();
                        if (dr != System.Windows.Forms.DialogResult.OK)
                            return;
                        sectionCSVfile = dialog.Filename;
                        ed.WriteMessage("\n" + languagePack[5].Substring(3) + " \"{0}\".", sectionCSVfile);
                    }

                    var pKeyOpts = new PromptKeywordOptions("");
                    pKeyOpts.Keywords.Add(languagePack[6].Substring(3));
                    pKeyOpts.Keywords.Add(languagePack[7].Substring(3));
                    pKeyOpts.Keywords.Default = languagePack[6].Substring(3);
                    pKeyOpts.Message = "\n" + languagePack[8].Substring(3);
                    pKeyOpts.AppendKeywordsToMessage = true;
                    PromptResult getResult = ed.GetKeywords(pKeyOpts);

                    string extractAs = getResult.StringResult;

                    bool oddFound = false;
                    if (extractAs == languagePack[6].Substring(3))
                    {
                        var pKeyOpts2 = new PromptKeywordOptions("");
                        pKeyOpts2.Keywords.Add(languagePack[12].Substring(3));
                        pKeyOpts2.Keywords.Add(languagePack[13].Substring(3));
                        pKeyOpts2.Keywords.Default = languagePack[13].Substring(3);
                        pKeyOpts2.Message = "\n" + languagePack[27].Substring(3);
                        pKeyOpts2.AppendKeywordsToMessage = true;
                        PromptResult getResult2 = ed.GetKeywords(pKeyOpts2);
                        if (getResult2.StringResult == languagePack[12].Substring(3))
                        {
                            oddFound = true;
                        }

                    }

                    var pdoA = new PromptDoubleOptions("\n" + languagePack[9].Substring(3));
                    pdoA.DefaultValue = 0.123;
                    pdoA.UseDefaultValue = true;
                    pdoA.AllowZero = true;
                    pdoA.AllowNegative = false;
                    pdoA.AllowNone = false;
                    PromptDoubleResult pdrA = ed.GetDouble(pdoA);
                    double tollerance = pdrA.Value/100;

                    var pdoB = new PromptDoubleOptions("\n" + languagePack[10].Substring(3));
                    pdoB.DefaultValue = 3;
                    pdoB.UseDefaultValue = true;
                    pdoB.AllowZero = false;
                    pdoB.AllowNegative = false;
                    pdoB.AllowNone = false;
                    PromptDoubleResult pdrB = ed.GetDouble(pdoB);
                    double tripod = pdrB.Value;

                    double dirtolerance = 20;
                    if (extractAs == languagePack[6].Substring(3))
                    {
                        var pdoB2 = new PromptDoubleOptions("\n" + languagePack[11].Substring(3));
                        pdoB2.DefaultValue = 20;
                        pdoB2.UseDefaultValue = true;
                        pdoB2.AllowZero = false;
                        pdoB2.AllowNegative = false;
                        pdoB2.AllowNone = false;
                        PromptDoubleResult pdrB2 = ed.GetDouble(pdoB2);
                        dirtolerance = pdrB2.Value;
                    }

                    var pKeyOpts3 = new PromptKeywordOptions("");
                    pKeyOpts3.Keywords.Add(languagePack[12].Substring(3));
                    pKeyOpts3.Keywords.Add(languagePack[13].Substring(3));
                    pKeyOpts3.Keywords.Default = languagePack[12].Substring(3);
                    pKeyOpts3.Message = "\n" + languagePack[14].Substring(3);
                    pKeyOpts3.AppendKeywordsToMessage = true;
                    PromptResult getResult3 = ed.GetKeywords(pKeyOpts3);

                    string runReport = getResult3.StringResult;

                    LayerTable lt = transaction.GetObject(dwg.LayerTableId, OpenMode.ForRead) as LayerTable;
                    if (runReport == languagePack[12].Substring(3))
                    {
                        if (!lt.Has(languagePack[15].Substring(3)))
                        {
                            LayerTableRecord PluginSolidsLayer = new LayerTableRecord();
                            PluginSolidsLayer.Name = languagePack[15].Substring(3);
                            PluginSolidsLayer.Color = Color.FromColorIndex(ColorMethod.ByAci, 3);
                            lt.UpgradeOpen();
                            lt.Add(PluginSolidsLayer);
                            transaction.AddNewlyCreatedDBObject(PluginSolidsLayer, true);
                            ed.WriteMessage("\n" + languagePack[16].Substring(3));
                        }

                        if (!lt.Has(languagePack[17].Substring(3)))
                        {
                            LayerTableRecord PluginNotSolidsLayer = new LayerTableRecord();
                            PluginNotSolidsLayer.Name = languagePack[17].Substring(3);
                            PluginNotSolidsLayer.Color = Color.FromColorIndex(ColorMethod.ByAci, 1);
                            lt.UpgradeOpen();
                            lt.Add(PluginNotSolidsLayer);
                            transaction.AddNewlyCreatedDBObject(PluginNotSolidsLayer, true);
                            ed.WriteMessage("\n" + languagePack[18].Substring(3));
                        }

                    }

                    if (!lt.Has(languagePack[19].Substring(3)))
                    {
                        LayerTableRecord PluginBeamsLayer = new LayerTableRecord();
                        PluginBeamsLayer.Name = languagePack[19].Substring(3);
                        PluginBeamsLayer.Color = Color.FromColorIndex(ColorMethod.ByAci, 5);
                        lt.UpgradeOpen();
                        lt.Add(PluginBeamsLayer);
                        transaction.AddNewlyCreatedDBObject(PluginBeamsLayer, true);
                        ed.WriteMessage("\n" + languagePack[20].Substring(3));
                    }

                    if (!lt.Has(languagePack[21].Substring(3)))
                    {
                        LayerTableRecord PluginPlatesLayer = new LayerTableRecord();
                        PluginPlatesLayer.Name = languagePack[21].Substring(3);
                        PluginPlatesLayer.Color = Color.FromColorIndex(ColorMethod.ByAci, 2);
                        lt.UpgradeOpen();
                        lt.Add(PluginPlatesLayer);
                        transaction.AddNewlyCreatedDBObject(PluginPlatesLayer, true);
                        ed.WriteMessage("\n" + languagePack[22].Substring(3));
                    }


                    string lbSolidSection = "AS-NZS Universal Beam;UB 200x25.4;50936165566.0543;1107.08679975605;1887230132705.69;1926453414366.19;90.8093105449008;7570574486624.91;1104.21515717434;50936165566.0543;6176827.76705691;7531351204964.41;3655028.946969";
                    string lcSolidSection = "AS-NZS Universal Column;UC 200x46.2;101248609694.829;958.891058413267;2250027341808.3;2300512856499.09;101.849728614695;8974450239417.93;956.190147387;101248609694.829;9760438.20279338;8923964724727.14;2735097.438969";
                    string lcSolidSectionB = "AS-NZS Parallel Flange Channel;PFC 200;41801754903.7957;1165.48751256414;1989119070324.73;2024255075679.63;84.3450365300612;7981613662434.94;1162.91937635001;41801754834.1427;5875914.30289174;7946477657149.7;4055442.798969";
                    string shssSolidSection = "AS-NZS SHS - CF C350;SHS 100x100x5.0;8044140930.91498;874.837780585255;528480242014.341;528480242014.341;54.1210251751169;2101854756661;874.837780585255;8044140930.91498;2746297.87997087;2101854756661;2291629.798969";
                    string rhssSolidSection = "AS-NZS RHS - CF C350;RHS 150x100x5.0;20375652589.0904;1084.98739145806;1282002496028.45;1288166618998.15;68.4933865459851;5112856812654.41;1084.33315714786;20375652589.0904;4343244.19329618;5106692689684.71;3522427.036969";
                    string chsSolidSection = "AS-NZS CHS - CF C350;CHS 114.3x3.6;7517362747.76342;1131.02196216799;786705695235.494;786705695235.494;55.3792605584435;3135546736820.35;1131.02196216799;7517362747.76342;2451157.41177294;3135546736820.35;3833031.742969";
                    string eacSolidSection = "AS-NZS_EA;EA 90x90x8;2931450092.25954;809.228717731203;316482767992.686;318212660555.789;38.9554603246757;1264993798721.25;809.228717731203;2931391710.91719;1931727.32659551;1264993798721.25;1962277.060969";
                    string uacSolidSection = "AS-NZS_UA;UA 100x75x6;2900087131.49606;1105.39461602611;594581243427.101;596465613077.096;38.6006263292008;2378247413372.03;1105.16041845795;2900081982.01735;1946356.29098599;2377239771848.22;3662680.198969";

                    string[] sectionArray = new string[] { lbSolidSection, lcSolidSection, lcSolidSectionB, shssSolidSection, rhssSolidSection, chsSolidSection, eacSolidSection, uacSolidSection };

                    if (GoCrazyWithSteel)
                    {       
                        if (File.Exists(sectionCSVfile))
                        {
                            sectionArray = File.ReadAllLines(sectionCSVfile);
                            ed.WriteMessage("\n"+languagePack[23].Substring(3));
                        }
                        else
                        {
                            ed.WriteMessage("\n" + languagePack[24].Substring(3));
                            doc.Window.Focus();
                            doc.SendStringToExecute("", false, true, false);
                        }
                    }

                    string[][] sectionArrayB = new string[sectionArray.Length][];
                    char[] delimiterChars = { ';' };
                    for (int yz = 0; yz < sectionArray.Length; yz++)
                    {
                        sectionArrayB[yz] = sectionArray[yz].Split(delimiterChars);
                    }
                    
                    ed.WriteMessage("\n" + languagePack[25].Substring(3));
                    PromptSelectionResult result = doc.Editor.GetSelection();
                    if (result.Status == PromptStatus.OK)
                    {
                        int idx = 0;
                        int jdx = 0;
                        SelectionSet set = result.Value;
                        int n = set.Count;
                        if (GoCrazyWithSteel==false) { n = 5; }

                        for (int i = 0; i < n; i++)
                        {
                            SelectedObject selectedObject = set[i];
                            if (selectedObject != null)
                            {
                                Entity ent = transaction.GetObject(selectedObject.ObjectId, OpenMode.ForWrite) as Entity;
                                if (ent != null && ent is Solid3d)
                                {
                                    //3DSolidSections (Beams)
                                    if (extractAs == languagePack[6].Substring(3))
                                    {
                                        Solid3d aSolid = transaction.GetObject(selectedObject.ObjectId, OpenMode.ForRead) as Solid3d;
                        
                                        Solid3dMassProperties mps = aSolid.MassProperties;

                                        Autodesk.AutoCAD.Geometry.Point3d Centroid = mps.Centroid;
                                        Autodesk.AutoCAD.Geometry.Point3d WCS = new Autodesk.AutoCAD.Geometry.Point3d(0,0,0);
                                        Autodesk.AutoCAD.Geometry.Vector3d vpa1 = new Autodesk.AutoCAD.Geometry.Vector3d(mps.get_PrincipalAxes(0).X, mps.get_PrincipalAxes(0).Y, mps.get_PrincipalAxes(0).Z);
                                        Autodesk.AutoCAD.Geometry.Vector3d vpa2 = new Autodesk.AutoCAD.Geometry.Vector3d(mps.get_PrincipalAxes(1).X, mps.get_PrincipalAxes(1).Y, mps.get_PrincipalAxes(1).Z);
                                        Autodesk.AutoCAD.Geometry.Vector3d vpa3 = new Autodesk.AutoCAD.Geometry.Vector3d(mps.get_PrincipalAxes(2).X, mps.get_PrincipalAxes(2).Y, mps.get_PrincipalAxes(2).Z);
                                        aSolid.TransformBy(Autodesk.AutoCAD.Geometry.Matrix3d.AlignCoordinateSystem(Centroid, vpa1, vpa2, vpa3, WCS, Autodesk.AutoCAD.Geometry.Vector3d.XAxis, Autodesk.AutoCAD.Geometry.Vector3d.YAxis, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis));
                        
                                        Solid3dMassProperties mpsRotated = aSolid.MassProperties;
                        
                                        Autodesk.AutoCAD.Geometry.Point3d[] cornerPoints = new Autodesk.AutoCAD.Geometry.Point3d[8];
                                        cornerPoints[0] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MinPoint.X, mpsRotated.Extents.MinPoint.Y, mpsRotated.Extents.MinPoint.Z);
                                        cornerPoints[1] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MinPoint.X, mpsRotated.Extents.MinPoint.Y, mpsRotated.Extents.MaxPoint.Z);
                                        cornerPoints[2] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MinPoint.X, mpsRotated.Extents.MaxPoint.Y, mpsRotated.Extents.MinPoint.Z);
                                        cornerPoints[3] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MinPoint.X, mpsRotated.Extents.MaxPoint.Y, mpsRotated.Extents.MaxPoint.Z);
                                        cornerPoints[4] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MaxPoint.X, mpsRotated.Extents.MinPoint.Y, mpsRotated.Extents.MinPoint.Z);
                                        cornerPoints[5] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MaxPoint.X, mpsRotated.Extents.MinPoint.Y, mpsRotated.Extents.MaxPoint.Z);
                                        cornerPoints[6] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MaxPoint.X, mpsRotated.Extents.MaxPoint.Y, mpsRotated.Extents.MinPoint.Z);
                                        cornerPoints[7] = new Autodesk.AutoCAD.Geometry.Point3d(mpsRotated.Extents.MaxPoint.X, mpsRotated.Extents.MaxPoint.Y, mpsRotated.Extents.MaxPoint.Z);

                                        double extrudeBy = 0;
                                        int solidSolidResult = 0;
                                        bool solidIsPlateX = false;
                                        bool solidIsPlateY = false;
                                        bool solidIsPlateZ = false;
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[1]) / cornerPoints[0].DistanceTo(cornerPoints[2])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[2]) / cornerPoints[0].DistanceTo(cornerPoints[1])) < 1))
                                        {
                                            solidIsPlateX = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[1]);
                                        }
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[2]) / cornerPoints[0].DistanceTo(cornerPoints[1])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[1]) / cornerPoints[0].DistanceTo(cornerPoints[2])) < 1))
                                        {
                                            solidIsPlateX = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[2]);
                                        }
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[1]) / cornerPoints[0].DistanceTo(cornerPoints[4])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[4]) / cornerPoints[0].DistanceTo(cornerPoints[1])) < 1))
                                        {
                                            solidIsPlateY = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[1]);
                                        }
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[4]) / cornerPoints[0].DistanceTo(cornerPoints[1])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[1]) / cornerPoints[0].DistanceTo(cornerPoints[4])) < 1))
                                        {
                                            solidIsPlateY = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[4]);
                                        }
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[4]) / cornerPoints[0].DistanceTo(cornerPoints[2])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[2]) / cornerPoints[0].DistanceTo(cornerPoints[4])) < 1))
                                        {
                                            solidIsPlateZ = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[4]);
                                        }
                                        if (((cornerPoints[0].DistanceTo(cornerPoints[2]) / cornerPoints[0].DistanceTo(cornerPoints[4])) < tripod) & ((cornerPoints[0].DistanceTo(cornerPoints[4]) / cornerPoints[0].DistanceTo(cornerPoints[2])) < 1))
                                        {
                                            solidIsPlateZ = true;
                                            extrudeBy = cornerPoints[0].DistanceTo(cornerPoints[2]);
                                        }

                                        if (((cornerPoints[0].DistanceTo(cornerPoints[4]) <= dirtolerance)) & (solidIsPlateX))
                                        {
                                            using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                            Autodesk.AdvanceSteel.Geometry.Point3d csap0 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[0].X, cornerPoints[0].Y, cornerPoints[0].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csap1 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[1].X, cornerPoints[1].Y, cornerPoints[1].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csap2 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[3].X, cornerPoints[3].Y, cornerPoints[3].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csap3 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[2].X, cornerPoints[2].Y, cornerPoints[2].Z);

                                            Autodesk.AdvanceSteel.Geometry.Point3d[] pointArray = { csap0, csap1, csap2, csap3 };
                                            double extrudeThickness = cornerPoints[0].DistanceTo(cornerPoints[4]);
                                            Autodesk.AdvanceSteel.Geometry.Plane plane = new Autodesk.AdvanceSteel.Geometry.Plane(csap1, csap0, csap3);                                            
                                            Plate createdPlate = CreatePlate(languagePack[21].Substring(3), plane, pointArray, extrudeThickness, "plate_" + (jdx++).ToString());
                                            documentAccess.Commit();
                                            if (runReport == languagePack[12].Substring(3))
                                            {
                                                ent.Layer = languagePack[15].Substring(3);
                                            }
                                            solidSolidResult = 1;

                                            Autodesk.AdvanceSteel.Geometry.Point3d csactg = new Autodesk.AdvanceSteel.Geometry.Point3d(Centroid.X, Centroid.Y, Centroid.Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csacwcs = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0);

                                            Vector3d csapa1 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(0).X, mps.get_PrincipalAxes(0).Y, mps.get_PrincipalAxes(0).Z);
                                            Vector3d csapa2 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(1).X, mps.get_PrincipalAxes(1).Y, mps.get_PrincipalAxes(1).Z);
                                            Vector3d csapa3 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(2).X, mps.get_PrincipalAxes(2).Y, mps.get_PrincipalAxes(2).Z);
                                            createdPlate.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(csacwcs, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, csactg, csapa1, csapa2, csapa3));

                                        }
                                        else if (((cornerPoints[0].DistanceTo(cornerPoints[2]) <= dirtolerance)) & (solidIsPlateY))
                                        {
                                            using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp0 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[4].X, cornerPoints[4].Y, cornerPoints[4].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp1 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[5].X, cornerPoints[5].Y, cornerPoints[5].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp2 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[1].X, cornerPoints[1].Y, cornerPoints[1].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp3 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[0].X, cornerPoints[0].Y, cornerPoints[0].Z);

                                            Autodesk.AdvanceSteel.Geometry.Point3d[] pointArray = { csbp0, csbp1, csbp2, csbp3 };
                                            double extrudeThickness = cornerPoints[0].DistanceTo(cornerPoints[2]);
                                            Autodesk.AdvanceSteel.Geometry.Plane plane = new Autodesk.AdvanceSteel.Geometry.Plane(csbp1, csbp0, csbp3);
                                            Plate createdPlate = CreatePlate(languagePack[21].Substring(3), plane, pointArray, extrudeThickness, "plate_" + (jdx++).ToString());
                                            documentAccess.Commit();
                                            if (runReport == languagePack[12].Substring(3))
                                            {
                                                ent.Layer = languagePack[15].Substring(3);
                                            }
                                            solidSolidResult = 1;

                                            Autodesk.AdvanceSteel.Geometry.Point3d cstg = new Autodesk.AdvanceSteel.Geometry.Point3d(Centroid.X, Centroid.Y, Centroid.Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d cswcs = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0);

                                            Vector3d vpa4 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(0).X, mps.get_PrincipalAxes(0).Y, mps.get_PrincipalAxes(0).Z);
                                            Vector3d vpa5 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(1).X, mps.get_PrincipalAxes(1).Y, mps.get_PrincipalAxes(1).Z);
                                            Vector3d vpa6 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(2).X, mps.get_PrincipalAxes(2).Y, mps.get_PrincipalAxes(2).Z);
                                            createdPlate.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(cswcs, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, cstg, vpa4, vpa5, vpa6));

                                        }
                                        else if (((cornerPoints[0].DistanceTo(cornerPoints[1]) <= dirtolerance)) & (solidIsPlateZ))
                                        {
                                            using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp0 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[2].X, cornerPoints[2].Y, cornerPoints[2].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp1 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[6].X, cornerPoints[6].Y, cornerPoints[6].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp2 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[4].X, cornerPoints[4].Y, cornerPoints[4].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d csbp3 = new Autodesk.AdvanceSteel.Geometry.Point3d(cornerPoints[0].X, cornerPoints[0].Y, cornerPoints[0].Z);

                                            Autodesk.AdvanceSteel.Geometry.Point3d[] pointArray = { csbp0, csbp1, csbp2, csbp3 };
                                            double extrudeThickness = cornerPoints[0].DistanceTo(cornerPoints[1]);
                                            Autodesk.AdvanceSteel.Geometry.Plane plane = new Autodesk.AdvanceSteel.Geometry.Plane(csbp1, csbp0, csbp3);
                                            Plate createdPlate = CreatePlate(languagePack[21].Substring(3), plane, pointArray, extrudeThickness, "plate_" + (jdx++).ToString());
                                            documentAccess.Commit();
                                            if (runReport == languagePack[12].Substring(3))
                                            {
                                                ent.Layer = languagePack[15].Substring(3);
                                            }
                                            solidSolidResult = 1;

                                            Autodesk.AdvanceSteel.Geometry.Point3d cstg = new Autodesk.AdvanceSteel.Geometry.Point3d(Centroid.X, Centroid.Y, Centroid.Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d cswcs = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0);

                                            Vector3d vpa4 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(0).X, mps.get_PrincipalAxes(0).Y, mps.get_PrincipalAxes(0).Z);
                                            Vector3d vpa5 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(1).X, mps.get_PrincipalAxes(1).Y, mps.get_PrincipalAxes(1).Z);
                                            Vector3d vpa6 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(2).X, mps.get_PrincipalAxes(2).Y, mps.get_PrincipalAxes(2).Z);
                                            createdPlate.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(cswcs, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, cstg, vpa4, vpa5, vpa6));

                                        }
                                        else
                                        {
                                            double xmid = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MinPoint.X) / 2;
                                            double ymid = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                            double zmid = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;

                                            Point3d newStartPoint = new Point3d(xmid, ymid, zmid);
                                            Point3d newEndPoint = newStartPoint;
                                            if (oddFound)
                                            {
                                                xmid = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MinPoint.X) / 2;
                                                ymid = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                newEndPoint = new Point3d(xmid, ymid, mpsRotated.Extents.MaxPoint.Z);
                                            }

                                            xmid = mpsRotated.Extents.MaxPoint.X;
                                            ymid = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                            zmid = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;

                                            Point3d newStartPointB = new Point3d(xmid, ymid, zmid);
                                            Point3d newEndPointB = newStartPointB;
                                            if (oddFound)
                                            {
                                                xmid = mpsRotated.Extents.MaxPoint.X;
                                                ymid = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                newEndPointB = new Point3d(xmid, ymid, mpsRotated.Extents.MaxPoint.Z);
                                            }
                                            Point3d[] axisPoints = { newStartPoint, newEndPoint, newStartPointB, newEndPointB };

                                            double volumeToCheck = mpsRotated.Volume;
                                            double xInMix = mpsRotated.MomentsOfIntertia.X;
                                            double yInMix = mpsRotated.MomentsOfIntertia.Y;
                                            double zInMix = mpsRotated.MomentsOfIntertia.Z;
                                            double xGyMix = mpsRotated.RadiiOfGyration.X;
                                            double yGyMix = mpsRotated.RadiiOfGyration.Y;
                                            double zGyMix = mpsRotated.RadiiOfGyration.Z;
                                            double p1MMix = mpsRotated.PrincipalMoments.X;
                                            double p2MMix = mpsRotated.PrincipalMoments.Y;
                                            double p3MMix = mpsRotated.PrincipalMoments.Z;

                                            double[] arr1 = { p1MMix, p2MMix, p3MMix };
                                            double[] arr2 = { p1MMix, p3MMix, p2MMix };
                                            double[] arr3 = { p2MMix, p1MMix, p3MMix };
                                            double[] arr4 = { p2MMix, p3MMix, p1MMix };
                                            double[] arr5 = { p3MMix, p2MMix, p1MMix };
                                            double[] arr6 = { p3MMix, p1MMix, p2MMix };
                                            double[][] mixSolidVolume = { arr1, arr2, arr3, arr4, arr5, arr6 };

                                            for (int xyz = 0; xyz < sectionArray.Length; xyz++)
                                            {
                                                double referenceVolume = double.Parse(sectionArrayB[xyz][10], CultureInfo.InvariantCulture);
                                                double referenceXMix = double.Parse(sectionArrayB[xyz][2], CultureInfo.InvariantCulture);
                                                double referenceYMix = double.Parse(sectionArrayB[xyz][7], CultureInfo.InvariantCulture);
                                                double referenceZMix = double.Parse(sectionArrayB[xyz][11], CultureInfo.InvariantCulture);
                                                double referenceXGyMix = double.Parse(sectionArrayB[xyz][6], CultureInfo.InvariantCulture);
                                                double referenceYGyMix = double.Parse(sectionArrayB[xyz][3], CultureInfo.InvariantCulture);
                                                double referenceZGyMix = double.Parse(sectionArrayB[xyz][8], CultureInfo.InvariantCulture);
                                                double referenceMainMoment = double.Parse(sectionArrayB[xyz][9], CultureInfo.InvariantCulture);
                                                double referenceMaxFlangeThickness = double.Parse(sectionArrayB[xyz][5], CultureInfo.InvariantCulture);
                                                double referenceMinFlangeThickness = double.Parse(sectionArrayB[xyz][4], CultureInfo.InvariantCulture);
                                                double referenceLength = Math.Sqrt(double.Parse(sectionArrayB[xyz][12], CultureInfo.InvariantCulture));

                                                double referenceVolumeTollerance = tollerance;
                                                double referenceMomentsOfInertiaXTollerance = tollerance;
                                                double referenceMomentsOfInertiaYTollerance = tollerance;
                                                double referenceMomentsOfInertiaZTollerance = tollerance;
                                                double referenceFlangeThicknessTollerance = tollerance;

                                                bool fthvalueOK2 = false;

                                                for (int zyx = 0; zyx < 6; zyx++)
                                                {
                                                    double referenceVolID1 = mixSolidVolume[zyx][0];
                                                    double referenceVolID2 = mixSolidVolume[zyx][1];
                                                    double referenceVolID3 = mixSolidVolume[zyx][2];

                                                    bool localValueCheckOK = false;
                                                    bool localVolumeOK = false;
                                                    bool localZvalueOK = false;
                                                    bool localYvalueOK = false;
                                                    bool localXvalueOK = false;
                                                    bool localfthvalueOK = false;

                                                    if (((referenceMainMoment / referenceVolume * (1 - referenceFlangeThicknessTollerance) < (referenceVolID1 / volumeToCheck)) & ((referenceVolID1 / volumeToCheck) < referenceMainMoment / referenceVolume * (1 + referenceFlangeThicknessTollerance))))
                                                    {
                                                        localValueCheckOK = true;
                                                    }

                                                    if ((((referenceMaxFlangeThickness - referenceMinFlangeThickness) / referenceVolume * (1 - referenceFlangeThicknessTollerance) < ((referenceVolID2 - referenceVolID3) / volumeToCheck)) & (((referenceVolID2 - referenceVolID3) / volumeToCheck) < (referenceMaxFlangeThickness - referenceMinFlangeThickness) / referenceVolume * (1 + referenceFlangeThicknessTollerance))))
                                                    {
                                                        localfthvalueOK = true;
                                                    }
                                                    if ((((-1 * referenceFlangeThicknessTollerance) < ((referenceVolID2 - referenceVolID3) / volumeToCheck)) & (((referenceVolID2 - referenceVolID3) / volumeToCheck) < (1 * referenceFlangeThicknessTollerance))) & !fthvalueOK2)
                                                    {
                                                        localfthvalueOK = true;
                                                        fthvalueOK2 = true;
                                                    }

                                                    if ((localValueCheckOK) & (localfthvalueOK))
                                                    {
                                                        newStartPoint = axisPoints[0]; newEndPoint = axisPoints[1]; newStartPointB = axisPoints[2]; newEndPointB = axisPoints[3];
                                                        string gotProfile = sectionArrayB[xyz][0] + "#@§@#" + sectionArrayB[xyz][1];

                                                        double rMixGot = mpsRotated.get_PrincipalAxes(2).X;
                                                        double rMixGot2 = mpsRotated.get_PrincipalAxes(2).Y;
                                                        Vector3d vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGot, rMixGot2, mpsRotated.get_PrincipalAxes(2).Z).Normalize();
                                                        switch (zyx)
                                                        {
                                                            case 1:
                                                                double rMixGotB = mpsRotated.get_PrincipalAxes(1).X;
                                                                double rMixGot2B = mpsRotated.get_PrincipalAxes(1).Y;
                                                                vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGotB, rMixGot2B, mpsRotated.get_PrincipalAxes(1).Z).Normalize();
                                                                break;
                                                            case 2:
                                                                double xmidB = mpsRotated.Extents.MinPoint.Y;
                                                                double ymidB = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                double zmidB = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;

                                                                newStartPoint = new Point3d(xmidB, ymidB, zmidB);
                                                                if (oddFound)
                                                                {
                                                                    xmidB = mpsRotated.Extents.MinPoint.Y;
                                                                    ymidB = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                    newEndPoint = new Point3d(xmidB, ymidB, mpsRotated.Extents.MaxPoint.Z);
                                                                }

                                                                xmidB = mpsRotated.Extents.MaxPoint.Y;
                                                                ymidB = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                zmidB = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;

                                                                newStartPointB = new Point3d(xmidB, ymidB, zmidB);
                                                                if (oddFound)
                                                                {
                                                                    xmidB = mpsRotated.Extents.MaxPoint.Y;
                                                                    ymidB = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                    newEndPointB = new Point3d(xmidB, ymidB, mpsRotated.Extents.MaxPoint.Z);
                                                                }
                                                                break;
                                                            case 3:
                                                                double xmidC = mpsRotated.Extents.MinPoint.Y;
                                                                double ymidC = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;
                                                                double zmidC = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;

                                                                newStartPoint = new Point3d(xmidC, ymidC, zmidC);
                                                                if (oddFound)
                                                                {
                                                                    xmidC = mpsRotated.Extents.MinPoint.Y;
                                                                    ymidC = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;
                                                                    newEndPoint = new Point3d(xmidC, ymidC, mpsRotated.Extents.MaxPoint.X);
                                                                }

                                                                xmidC = mpsRotated.Extents.MaxPoint.Y;
                                                                ymidC = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;
                                                                zmidC = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;

                                                                newStartPointB = new Point3d(xmidC, ymidC, zmidC);
                                                                if (oddFound)
                                                                {
                                                                    xmidC = mpsRotated.Extents.MaxPoint.Y;
                                                                    ymidC = (mpsRotated.Extents.MinPoint.Z + mpsRotated.Extents.MaxPoint.Z) / 2;
                                                                    newEndPointB = new Point3d(xmidC, ymidC, mpsRotated.Extents.MaxPoint.X);
                                                                }

                                                                double rMixGotC = mpsRotated.get_PrincipalAxes(1).X;
                                                                double rMixGot2C = mpsRotated.get_PrincipalAxes(1).Y;
                                                                vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGotC, rMixGot2C, mpsRotated.get_PrincipalAxes(1).Z).Normalize();
                                                                break;
                                                            case 4:
                                                                double xmidD = mpsRotated.Extents.MinPoint.Z;
                                                                double ymidD = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                                double zmidD = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;

                                                                newStartPoint = new Point3d(xmidD, ymidD, zmidD);
                                                                if (oddFound)
                                                                {
                                                                    xmidD = mpsRotated.Extents.MinPoint.Z;
                                                                    ymidD = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                                    newEndPoint = new Point3d(xmidD, ymidD, mpsRotated.Extents.MaxPoint.X);
                                                                }

                                                                xmidD = mpsRotated.Extents.MaxPoint.Z;
                                                                ymidD = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                                zmidD = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;

                                                                newStartPointB = new Point3d(xmidD, ymidD, zmidD);
                                                                if (oddFound)
                                                                {
                                                                    xmidD = mpsRotated.Extents.MaxPoint.Z;
                                                                    ymidD = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;
                                                                    newEndPointB = new Point3d(xmidD, ymidD, mpsRotated.Extents.MaxPoint.X);
                                                                }
                                                                break;
                                                            case 5:
                                                                double xmidF = mpsRotated.Extents.MinPoint.Z;
                                                                double ymidF = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                double zmidF = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;

                                                                newStartPoint = new Point3d(xmidF, ymidF, zmidF);
                                                                if (oddFound)
                                                                {
                                                                    xmidF = mpsRotated.Extents.MinPoint.Z;
                                                                    ymidF = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                    newEndPoint = new Point3d(xmidF, ymidF, mpsRotated.Extents.MaxPoint.Y);
                                                                }

                                                                xmidF = mpsRotated.Extents.MaxPoint.Z;
                                                                ymidF = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                zmidF = (mpsRotated.Extents.MinPoint.Y + mpsRotated.Extents.MaxPoint.Y) / 2;

                                                                newStartPointB = new Point3d(xmidF, ymidF, zmidF);
                                                                if (oddFound)
                                                                {
                                                                    xmidF = mpsRotated.Extents.MaxPoint.Z;
                                                                    ymidF = (mpsRotated.Extents.MinPoint.X + mpsRotated.Extents.MaxPoint.X) / 2;
                                                                    newEndPointB = new Point3d(xmidF, ymidF, mpsRotated.Extents.MaxPoint.Y);
                                                                }

                                                                double rMixGotF = mpsRotated.get_PrincipalAxes(1).X;
                                                                double rMixGot2F = mpsRotated.get_PrincipalAxes(1).Y;
                                                                vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGotF, rMixGot2F, mpsRotated.get_PrincipalAxes(1).Z).Normalize();
                                                                break;
                                                        }
                                                        extrudeBy = newStartPoint.DistanceTo(newStartPointB);

                                                        if ((((referenceVolume / referenceLength) * (1 - referenceVolumeTollerance) < (volumeToCheck / extrudeBy)) & ((volumeToCheck / extrudeBy) < ((referenceVolume / referenceLength) * (1 + referenceVolumeTollerance)))))
                                                        {
                                                            localVolumeOK = true;
                                                        }

                                                        if (((referenceXMix / (referenceLength * Math.Pow(referenceXGyMix, 2))) * (1 - referenceMomentsOfInertiaXTollerance) < (xInMix / (extrudeBy * Math.Pow(xGyMix, 2)))) & ((xInMix / (extrudeBy * Math.Pow(xGyMix, 2))) < (referenceXMix / (referenceLength * Math.Pow(referenceXGyMix, 2))) * (1 + referenceMomentsOfInertiaXTollerance)))
                                                        {
                                                            localXvalueOK = true;
                                                        }
                                                        if (((referenceYMix / (referenceLength * Math.Pow(referenceYGyMix, 2))) * (1 - referenceMomentsOfInertiaYTollerance) < (yInMix / (extrudeBy * Math.Pow(yGyMix, 2)))) & ((yInMix / (extrudeBy * Math.Pow(yGyMix, 2))) < (referenceYMix / (referenceLength * Math.Pow(referenceYGyMix, 2))) * (1 + referenceMomentsOfInertiaYTollerance)))
                                                        {
                                                            localYvalueOK = true;
                                                        }
                                                        if (((referenceZMix / (referenceLength * Math.Pow(referenceZGyMix, 2))) * (1 - referenceMomentsOfInertiaZTollerance) < (zInMix / (extrudeBy * Math.Pow(zGyMix, 2)))) & ((zInMix / (extrudeBy * Math.Pow(zGyMix, 2))) < (referenceZMix / (referenceLength * Math.Pow(referenceZGyMix, 2))) * (1 + referenceMomentsOfInertiaZTollerance)))
                                                        {
                                                            localZvalueOK = true;
                                                        }

                                                        if ((localVolumeOK) & (localXvalueOK) & (localYvalueOK) & (localZvalueOK))
                                                        {
                                                            Autodesk.AdvanceSteel.Geometry.Point3d csStart = new Autodesk.AdvanceSteel.Geometry.Point3d(Centroid.X, Centroid.Y, Centroid.Z);
                                                            Autodesk.AdvanceSteel.Geometry.Point3d csCoordsWCS = new Autodesk.AdvanceSteel.Geometry.Point3d(0, 0, 0);

                                                            Vector3d vpaA1 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(0).X, mps.get_PrincipalAxes(0).Y, mps.get_PrincipalAxes(0).Z);
                                                            Vector3d vpaA2 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(1).X, mps.get_PrincipalAxes(1).Y, mps.get_PrincipalAxes(1).Z);
                                                            Vector3d vpaA3 = new Autodesk.AdvanceSteel.Geometry.Vector3d(mps.get_PrincipalAxes(2).X, mps.get_PrincipalAxes(2).Y, mps.get_PrincipalAxes(2).Z);

                                                            using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                                                StraightBeam csBeam = ConvertBeam(languagePack[19].Substring(3), gotProfile, newStartPoint, newStartPointB, vecMixGot, "beam_" + (idx++).ToString());

                                                                Autodesk.AutoCAD.Geometry.Point3d gotCent = mpsRotated.Centroid;
                                                                Autodesk.AdvanceSteel.Geometry.Point3d gotCenterPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(gotCent.X, gotCent.Y, gotCent.Z);
                                                                Autodesk.AdvanceSteel.Geometry.Point3d beamCenterPoint = csBeam.CenterPoint;
                                                                if (beamCenterPoint != gotCenterPoint)
                                                                {
                                                                    Vector3d vecToAdjust = new Vector3d(gotCenterPoint.x - beamCenterPoint.x, gotCenterPoint.y - beamCenterPoint.y, gotCenterPoint.z - beamCenterPoint.z);
                                                                    csBeam.SetSysStart(newStartPoint + vecToAdjust);
                                                                    csBeam.SetSysEnd(newStartPointB + vecToAdjust);
                                                                    newStartPoint = newStartPoint + vecToAdjust;
                                                                    newEndPoint = newEndPoint + vecToAdjust;
                                                                    newEndPointB = newEndPointB + vecToAdjust;
                                                                }

                                                                if (oddFound)
                                                                {
                                                                    csBeam.SetSysStart(newEndPoint);
                                                                    csBeam.SetSysEnd(newEndPointB);
                                                                    csBeam.Offsets = new Autodesk.AdvanceSteel.Geometry.Vector2d(0, (-1.0) * newEndPoint.DistanceTo(newStartPoint));
                                                                }
                                                                documentAccess.Commit();

                                                                if (runReport == languagePack[12].Substring(3))
                                                                {
                                                                    ent.Layer = languagePack[15].Substring(3);
                                                                }
                                                                solidSolidResult = 1;
                                                                switch (zyx)
                                                                {
                                                                case 0:
                                                                case 1:
                                                                    csBeam.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(csCoordsWCS, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, csStart, vpaA1, vpaA2, vpaA3));
                                                                break;
                                                                case 2:
                                                                case 3:
                                                                    csBeam.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(csCoordsWCS, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, csStart, vpaA1, vpaA2, vpaA3));
                                                                break;
                                                                case 4:
                                                                case 5:
                                                                    csBeam.TransformBy(Autodesk.AdvanceSteel.Geometry.Matrix3d.GetAlignCoordSys(csCoordsWCS, Autodesk.AdvanceSteel.Geometry.Vector3d.kZAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kYAxis, Autodesk.AdvanceSteel.Geometry.Vector3d.kXAxis, csStart, vpaA1, vpaA2, vpaA3));
                                                                break;
                                                                } //End of switch

                                                            }
                                                    }
                                                }
                                            }
                                        }
                                        if (solidSolidResult == 0 & runReport == languagePack[12].Substring(3))
                                        {
                                            ent.Layer = languagePack[17].Substring(3);
                                        }

                                        aSolid.TransformBy(Autodesk.AutoCAD.Geometry.Matrix3d.AlignCoordinateSystem(WCS, Autodesk.AutoCAD.Geometry.Vector3d.XAxis, Autodesk.AutoCAD.Geometry.Vector3d.YAxis, Autodesk.AutoCAD.Geometry.Vector3d.ZAxis, Centroid, vpa1, vpa2, vpa3));
                                    }

                                    //3DSolidSections (Plates)
                                    if (extractAs == languagePack[7].Substring(3))
                                    {
                                        Solid3d aSolid = transaction.GetObject(selectedObject.ObjectId, OpenMode.ForRead) as Solid3d;

                                        Autodesk.AutoCAD.Geometry.Point3dCollection vertices = new Autodesk.AutoCAD.Geometry.Point3dCollection();
                                        aSolid.GetStretchPoints(vertices);

                                        int vertexCount = vertices.Count;
                                        Autodesk.AutoCAD.Geometry.Point3d[] VerticesArray = new Autodesk.AutoCAD.Geometry.Point3d[vertexCount];
                                        vertices.CopyTo(VerticesArray, 0);

                                        Autodesk.AutoCAD.Geometry.Point3d[] PointsSortedAsRectangle = new Autodesk.AutoCAD.Geometry.Point3d[vertexCount];
                                        double[] distancesToPointZero = new double[vertexCount];
                                        for (int j = 0; j < vertexCount; j++)
                                        {
                                            distancesToPointZero[j] = VerticesArray[0].DistanceTo(VerticesArray[j]);
                                        }
                                        IList<double> distancesToPointZeroSorted = distancesToPointZero.OrderByDescending(d => d).ToList();
                                        bool[] alreadyUsedA = new bool[vertexCount];
                                        bool[] alreadyUsedB = new bool[vertexCount];
                                        for (int j = 0; j < vertexCount; j++)
                                        {
                                            alreadyUsedA[j] = false;
                                            alreadyUsedB[j] = false;
                                        }

                                        for (int j = 0; j < vertexCount; j++)
                                        {
                                            double distA = VerticesArray[0].DistanceTo(VerticesArray[j]);
                                            for (int j2 = 0; j2 < vertexCount; j2++)
                                            {
                                                if (distA == distancesToPointZeroSorted[j2])
                                                {
                                                    if (alreadyUsedA[j] == false)
                                                    {
                                                        if (alreadyUsedB[j2] == false)
                                                        {
                                                            PointsSortedAsRectangle[j2] = VerticesArray[j];
                                                            alreadyUsedA[j] = true;
                                                            alreadyUsedB[j2] = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        double sumX = 0;
                                        double sumY = 0;
                                        double sumZ = 0;
                                        for (int j = 0; j < PointsSortedAsRectangle.Length / 2; j++)
                                        {
                                            sumX = sumX + PointsSortedAsRectangle[j].X;
                                            sumY = sumY + PointsSortedAsRectangle[j].Y;
                                            sumZ = sumZ + PointsSortedAsRectangle[j].Z;
                                        }
                                        Autodesk.AdvanceSteel.Geometry.Point3d newStartPoint = new Autodesk.AdvanceSteel.Geometry.Point3d((sumX / (PointsSortedAsRectangle.Length / 2)), (sumY / (PointsSortedAsRectangle.Length / 2)), (sumZ / (PointsSortedAsRectangle.Length / 2)));
                                        sumX = 0;
                                        sumY = 0;
                                        sumZ = 0;
                                        for (int j = PointsSortedAsRectangle.Length / 2; j < PointsSortedAsRectangle.Length; j++)
                                        {
                                            sumX = sumX + PointsSortedAsRectangle[j].X;
                                            sumY = sumY + PointsSortedAsRectangle[j].Y;
                                            sumZ = sumZ + PointsSortedAsRectangle[j].Z;
                                        }
                                        Autodesk.AdvanceSteel.Geometry.Point3d newEndPoint = new Autodesk.AdvanceSteel.Geometry.Point3d((sumX / (PointsSortedAsRectangle.Length / 2)), (sumY / (PointsSortedAsRectangle.Length / 2)), (sumZ / (PointsSortedAsRectangle.Length / 2)));

                                        int solidSolidResult = 0;

                                        if (((PointsSortedAsRectangle.Length == 8)) && (((PointsSortedAsRectangle[0].DistanceTo(PointsSortedAsRectangle[4]) / PointsSortedAsRectangle[0].DistanceTo(PointsSortedAsRectangle[2])) < tripod)))
                                        {
                                            using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                            Autodesk.AdvanceSteel.Geometry.Point3d PlateP0 = new Autodesk.AdvanceSteel.Geometry.Point3d(PointsSortedAsRectangle[0].X, PointsSortedAsRectangle[0].Y, PointsSortedAsRectangle[0].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d PlateP1 = new Autodesk.AdvanceSteel.Geometry.Point3d(PointsSortedAsRectangle[2].X, PointsSortedAsRectangle[2].Y, PointsSortedAsRectangle[2].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d PlateP2 = new Autodesk.AdvanceSteel.Geometry.Point3d(PointsSortedAsRectangle[6].X, PointsSortedAsRectangle[6].Y, PointsSortedAsRectangle[6].Z);
                                            Autodesk.AdvanceSteel.Geometry.Point3d PlateP3 = new Autodesk.AdvanceSteel.Geometry.Point3d(PointsSortedAsRectangle[4].X, PointsSortedAsRectangle[4].Y, PointsSortedAsRectangle[4].Z);

                                            Autodesk.AdvanceSteel.Geometry.Point3d[] pointArray = { PlateP0, PlateP1, PlateP2, PlateP3 };
                                            double extrudeThickness = PointsSortedAsRectangle[0].DistanceTo(PointsSortedAsRectangle[1]);
                                            Autodesk.AdvanceSteel.Geometry.Plane plane = new Autodesk.AdvanceSteel.Geometry.Plane(PlateP1, PlateP0, PlateP3);
                                            CreatePlate(languagePack[21].Substring(3), plane, pointArray, extrudeThickness, "plate_" + (jdx++).ToString());
                                            documentAccess.Commit();
                                            if (runReport == languagePack[12].Substring(3))
                                            {
                                                ent.Layer = languagePack[15].Substring(3);
                                            }
                                            solidSolidResult = 1;
                                        }
                                        else
                                        {
                                            Solid3dMassProperties mps = aSolid.MassProperties;

                                            double volumeToCheck = mps.Volume;
                                            double xInMix = mps.MomentsOfIntertia.X;
                                            double yInMix = mps.MomentsOfIntertia.Y;
                                            double zInMix = mps.MomentsOfIntertia.Z;
                                            double xGyMix = mps.RadiiOfGyration.X;
                                            double yGyMix = mps.RadiiOfGyration.Y;
                                            double zGyMix = mps.RadiiOfGyration.Z;
                                            double p1MMix = mps.PrincipalMoments.X;
                                            double p2MMix = mps.PrincipalMoments.Y;
                                            double p3MMix = mps.PrincipalMoments.Z;
                                            double extrudeBy = newStartPoint.DistanceTo(newEndPoint);

                                            double[] arr1 = { p1MMix, p2MMix, p3MMix };
                                            double[] arr2 = { p1MMix, p3MMix, p2MMix };
                                            double[] arr3 = { p2MMix, p1MMix, p3MMix };
                                            double[] arr4 = { p2MMix, p3MMix, p1MMix };
                                            double[] arr5 = { p3MMix, p2MMix, p1MMix };
                                            double[] arr6 = { p3MMix, p1MMix, p2MMix };
                                            double[][] mixSolidVolume = { arr1, arr2, arr3, arr4, arr5, arr6 };

                                            for (int xyz = 0; xyz < sectionArray.Length; xyz++)
                                            {
                                                double referenceVolume = double.Parse(sectionArrayB[xyz][10], CultureInfo.InvariantCulture);
                                                double referenceXMix = double.Parse(sectionArrayB[xyz][2], CultureInfo.InvariantCulture);
                                                double referenceYMix = double.Parse(sectionArrayB[xyz][7], CultureInfo.InvariantCulture);
                                                double referenceZMix = double.Parse(sectionArrayB[xyz][11], CultureInfo.InvariantCulture);
                                                double referenceXGyMix = double.Parse(sectionArrayB[xyz][6], CultureInfo.InvariantCulture);
                                                double referenceYGyMix = double.Parse(sectionArrayB[xyz][3], CultureInfo.InvariantCulture);
                                                double referenceZGyMix = double.Parse(sectionArrayB[xyz][8], CultureInfo.InvariantCulture);
                                                double referenceMainMoment = double.Parse(sectionArrayB[xyz][9], CultureInfo.InvariantCulture);
                                                double referenceMaxFlangeThickness = double.Parse(sectionArrayB[xyz][5], CultureInfo.InvariantCulture);
                                                double referenceMinFlangeThickness = double.Parse(sectionArrayB[xyz][4], CultureInfo.InvariantCulture);
                                                double referenceLength = Math.Sqrt(double.Parse(sectionArrayB[xyz][12], CultureInfo.InvariantCulture));

                                                double referenceVolumeTollerance = tollerance;
                                                double referenceMomentsOfInertiaXTollerance = tollerance;
                                                double referenceMomentsOfInertiaYTollerance = tollerance;
                                                double referenceMomentsOfInertiaZTollerance = tollerance;
                                                double referenceFlangeThicknessTollerance = tollerance;

                                                bool valueCheckOK = false;

                                                bool ZvalueOK = false;
                                                bool YvalueOK = false;
                                                bool XvalueOK = false;

                                                if (((referenceVolume / referenceLength) * (1 - referenceVolumeTollerance) < (volumeToCheck / extrudeBy)) & ((volumeToCheck / extrudeBy) < ((referenceVolume / referenceLength) * (1 + referenceVolumeTollerance))))
                                                {
                                                    valueCheckOK = true;
                                                }

                                                if (((referenceXMix / (referenceLength * Math.Pow(referenceXGyMix, 2))) * (1 - referenceMomentsOfInertiaXTollerance) < (xInMix / (extrudeBy * Math.Pow(xGyMix, 2)))) & ((xInMix / (extrudeBy * Math.Pow(xGyMix, 2))) < (referenceXMix / (referenceLength * Math.Pow(referenceXGyMix, 2))) * (1 + referenceMomentsOfInertiaXTollerance)))
                                                {
                                                    XvalueOK = true;
                                                }
                                                if (((referenceYMix / (referenceLength * Math.Pow(referenceYGyMix, 2))) * (1 - referenceMomentsOfInertiaYTollerance) < (yInMix / (extrudeBy * Math.Pow(yGyMix, 2)))) & ((yInMix / (extrudeBy * Math.Pow(yGyMix, 2))) < (referenceYMix / (referenceLength * Math.Pow(referenceYGyMix, 2))) * (1 + referenceMomentsOfInertiaYTollerance)))
                                                {
                                                    YvalueOK = true;
                                                }
                                                if (((referenceZMix / (referenceLength * Math.Pow(referenceZGyMix, 2))) * (1 - referenceMomentsOfInertiaZTollerance) < (zInMix / (extrudeBy * Math.Pow(zGyMix, 2)))) & ((zInMix / (extrudeBy * Math.Pow(zGyMix, 2))) < (referenceZMix / (referenceLength * Math.Pow(referenceZGyMix, 2))) * (1 + referenceMomentsOfInertiaZTollerance)))
                                                {
                                                    ZvalueOK = true;
                                                }

                                                bool fthvalueOK2 = false;

                                                for (int zyx = 0; zyx < 6; zyx++)
                                                {
                                                    double referenceVolID1 = mixSolidVolume[zyx][0];
                                                    double referenceVolID2 = mixSolidVolume[zyx][1];
                                                    double referenceVolID3 = mixSolidVolume[zyx][2];

                                                    bool localValueCheckOK = false;
                                                    bool localfthvalueOK = false;

                                                    if (((referenceMainMoment / referenceVolume * (1 - referenceFlangeThicknessTollerance) < (referenceVolID1 / volumeToCheck)) & ((referenceVolID1 / volumeToCheck) < referenceMainMoment / referenceVolume * (1 + referenceFlangeThicknessTollerance))))
                                                    {
                                                        localValueCheckOK = true;
                                                    }

                                                    if ((((referenceMaxFlangeThickness - referenceMinFlangeThickness) / referenceVolume * (1 - referenceFlangeThicknessTollerance) < ((referenceVolID2 - referenceVolID3) / volumeToCheck)) & (((referenceVolID2 - referenceVolID3) / volumeToCheck) < (referenceMaxFlangeThickness - referenceMinFlangeThickness) / referenceVolume * (1 + referenceFlangeThicknessTollerance))))
                                                    {
                                                        localfthvalueOK = true;
                                                    }
                                                    if ((((-1 * referenceFlangeThicknessTollerance) < ((referenceVolID2 - referenceVolID3) / volumeToCheck)) & (((referenceVolID2 - referenceVolID3) / volumeToCheck) < (1 * referenceFlangeThicknessTollerance))) & !fthvalueOK2)
                                                    {
                                                        localfthvalueOK = true;
                                                        fthvalueOK2 = true;
                                                    }


                                                    if ((valueCheckOK) & (YvalueOK) & (XvalueOK) & (ZvalueOK) & (localValueCheckOK) & (localfthvalueOK))
                                                    {
                                                        string gotProfile = sectionArrayB[xyz][0] + "#@§@#" + sectionArrayB[xyz][1];
                                                        double rMixGot = mps.get_PrincipalAxes(2).X;
                                                        double rMixGot2 = mps.get_PrincipalAxes(2).Y;
                                                        Vector3d vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGot, rMixGot2, mps.get_PrincipalAxes(2).Z).Normalize();
                                                        switch (zyx)
                                                        {
                                                            case 1:
                                                            case 3:
                                                            case 5:
                                                                double rMixGotB = mps.get_PrincipalAxes(1).X;
                                                                double rMixGot2B = mps.get_PrincipalAxes(1).Y;
                                                                vecMixGot = new Autodesk.AdvanceSteel.Geometry.Vector3d(rMixGotB, rMixGot2B, mps.get_PrincipalAxes(1).Z).Normalize();
                                                                break;
                                                        }

                                                        using DocumentAccess documentAccess = new DocumentAccess(null, false);

                                                        StraightBeam csBeam = ConvertBeam(languagePack[19].Substring(3), gotProfile, newStartPoint, newEndPoint, vecMixGot, "beam_" + (idx++).ToString());

                                                        Autodesk.AutoCAD.Geometry.Point3d gotCent = mps.Centroid;
                                                        Autodesk.AdvanceSteel.Geometry.Point3d gotCenterPoint = new Autodesk.AdvanceSteel.Geometry.Point3d(gotCent.X, gotCent.Y, gotCent.Z);
                                                        Autodesk.AdvanceSteel.Geometry.Point3d beamCenterPoint = csBeam.CenterPoint;
                                                        if (beamCenterPoint != gotCenterPoint)
                                                        {
                                                            Vector3d vecToAdjust = new Vector3d(gotCenterPoint.x - beamCenterPoint.x, gotCenterPoint.y - beamCenterPoint.y, gotCenterPoint.z - beamCenterPoint.z);
                                                            csBeam.SetSysStart(newStartPoint + vecToAdjust);
                                                            csBeam.SetSysEnd(newEndPoint + vecToAdjust);
                                                        }
                                                        documentAccess.Commit();

                                                        if (runReport == languagePack[12].Substring(3))
                                                        {
                                                            ent.Layer = languagePack[15].Substring(3);
                                                        }
                                                        solidSolidResult = 1;
                                                    }
                                                }
                                            }
                                        }

                                        if (solidSolidResult == 0 & runReport == languagePack[12].Substring(3))
                                        {
                                            ent.Layer = languagePack[17].Substring(3);
                                        }

                                    }

                                }
                            }
                        }
                        transaction.Commit();
                    }

                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\nOperation cancelled, aborting! " + ex.Message);
                doc.Window.Focus();
                doc.SendStringToExecute("", false, true, false);
            }

        }


        private static StraightBeam ConvertBeam(string beamLayer, string BeamProfile, Autodesk.AdvanceSteel.Geometry.Point3d StartPoint, Autodesk.AdvanceSteel.Geometry.Point3d EndPoint, Autodesk.AdvanceSteel.Geometry.Vector3d sectionZvector, string role)
        {

            StraightBeam myBeam = new StraightBeam(
                BeamProfile,                                            // Beam Profile
                StartPoint,                                             // Beam Start
                EndPoint,                                               // Beam End
                sectionZvector);                                        // SectionVector (optional)

            myBeam.WriteToDb();

            if (myBeam != null)
            {
                myBeam.Layer = beamLayer;
                List<CreatedObjectInformation> createdObjects = new List<CreatedObjectInformation>();
                CreatedObjectInformation CreatedObject = new CreatedObjectInformation();
                CreatedObject.CreatedObject = myBeam;
                CreatedObject.JointTransferId = role;
                CreatedObject.Attributes = new List<eObjectsAttribute>
                {
                    eObjectsAttribute.OTI_USERCLASS1,
                    eObjectsAttribute.OTI_USERCLASS2,
                    eObjectsAttribute.OTI_USERCLASS3,
                    eObjectsAttribute.OTI_USERCLASS4,
                    eObjectsAttribute.OTI_USERCLASS5,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB4,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB2,
                    eObjectsAttribute.OTI_USERCLASS6,
                    eObjectsAttribute.OTI_USERCLASS7,
                    eObjectsAttribute.OTI_BOLTGRIPLENGTHSTART,
                    eObjectsAttribute.OTI_BOLTGRIPLENGTHEND,
                    eObjectsAttribute.OTI_USERCLASS8,
                    eObjectsAttribute.OTI_USERCLASS9,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEA,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEC,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEB,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_OFFSET,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_DISTANCE_TO_PLANIMETRY,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_USA_PLANIMETRY,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_COLUMN_MEMBER,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_USE_LENGTH,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_LENGTH,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_ROTATION,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_PLANIMETRY_ROTATION,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_X,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_Y,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_Z,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_X,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_Y,              
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_Z,
                    eObjectsAttribute.OTI_FORMULAELINK_ROTATIONANGLE,
                    eObjectsAttribute.OTI_FORMULAELINK_ROLLANGLE_START,
                    eObjectsAttribute.OTI_FORMULAELINK_ROLLANGLE_END,
                    eObjectsAttribute.OTI_EXTERNAL_ID_END,
                    eObjectsAttribute.OTI_EXTERNAL_ID_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_X_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Y_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Z_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_X_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Y_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Z_START,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB3
                };

                createdObjects.Add(CreatedObject);
            }

            return (myBeam);

        }

        private static Plate CreatePlate(string plateLayer, Plane plane, Point3d[] definitionPoints, double thickness, string role)
        {
            Plate myPlate = new Plate(
                plane,                                           // Plane
                definitionPoints);                               // Points   

            myPlate.WriteToDb();

            myPlate.Thickness = thickness;

            if (myPlate != null)
            {
                myPlate.Layer = plateLayer;
                List<CreatedObjectInformation> createdObjects = new List<CreatedObjectInformation>();
                CreatedObjectInformation CreatedObject = new CreatedObjectInformation();
                CreatedObject.CreatedObject = myPlate;
                CreatedObject.JointTransferId = role;
                CreatedObject.Attributes = new List<eObjectsAttribute>
                {
                    eObjectsAttribute.OTI_USERCLASS1,
                    eObjectsAttribute.OTI_USERCLASS2,
                    eObjectsAttribute.OTI_USERCLASS3,
                    eObjectsAttribute.OTI_USERCLASS4,
                    eObjectsAttribute.OTI_USERCLASS5,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB4,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB2,
                    eObjectsAttribute.OTI_USERCLASS6,
                    eObjectsAttribute.OTI_USERCLASS7,
                    eObjectsAttribute.OTI_PLATE_ORIENTATION_FLAGS,
                    eObjectsAttribute.OTI_PLATE_TYPE,
                    eObjectsAttribute.OTI_USERCLASS8,
                    eObjectsAttribute.OTI_USERCLASS9,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEA,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEC,
                    eObjectsAttribute.OTI_BILLOFMATERIAL_ATTRIBUTEB,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_OFFSET,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_DISTANCE_TO_PLANIMETRY,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_USA_PLANIMETRY,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_COLUMN_MEMBER,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_USE_LENGTH,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_LENGTH,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_ROTATION,
                    eObjectsAttribute.OTI_START_CLASH_VOLUME_PLANIMETRY_ROTATION,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_X,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_Y,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_START_Z,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_X,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_Y,
                    eObjectsAttribute.OTI_FORMULAELINK_OFFSET_END_Z,
                    eObjectsAttribute.OTI_FORMULAELINK_ROTATIONANGLE,
                    eObjectsAttribute.OTI_FORMULAELINK_ROLLANGLE_START,
                    eObjectsAttribute.OTI_FORMULAELINK_ROLLANGLE_END,
                    eObjectsAttribute.OTI_EXTERNAL_ID_END,
                    eObjectsAttribute.OTI_EXTERNAL_ID_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_X_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Y_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Z_END,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_X_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Y_START,
                    eObjectsAttribute.OTI_TECHNOLOGICAL_OFFSET_Z_START,
                    eObjectsAttribute.OTI_APPLICATIONATTRIB3
                };

                createdObjects.Add(CreatedObject);
            }

            return (myPlate);

        }

    }

}
