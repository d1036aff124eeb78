using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

using Autodesk.AdvanceSteel.CADAccess;

using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.CADLink;

using Autodesk.AdvanceSteel.ConstructionTypes;

namespace CocoonMaker
{
    public class CocoonMaker
    {
        [CommandMethod("CocoonMaker")]
        public static void CocoonMakerMain()
        {
            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = acDoc.Database;

            ed.WriteMessage("\nCocoonMaker for Cocoon 2025 metric by OblaLia.rocks");
            ed.WriteMessage("\nCreating single lookup tables to convert unknown 3D Solids to Advance Steel members.");

            String[] lang = new String[] { "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????", "????" };

            // langpack-detection

            try
            {
                lang = System.IO.File.ReadAllLines(@"C:\Program Files\Autodesk\ApplicationPlugins\OblaLiaCocoonSuite2025.bundle\languagepacks\languagecocoonmaker.txt");
                if (lang.Length == 16) { ed.WriteMessage("\n" + lang[1].Substring(3)); }
                else { ed.WriteMessage("\nLanguage pack seems to be incomplete, aborting!"); acDoc.Window.Focus(); acDoc.SendStringToExecute("", false, true, false); return; }
            }
            catch { ed.WriteMessage("\nLanguage pack not found, cannot continue without, aborting!"); acDoc.Window.Focus(); acDoc.SendStringToExecute("", false, true, false); return; }

            using (Autodesk.AutoCAD.DatabaseServices.Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // File to load?

                    PromptStringOptions pStrOptsFileToLoad = new PromptStringOptions("");
                    pStrOptsFileToLoad.DefaultValue = lang[0].Substring(3);
                    pStrOptsFileToLoad.Message = "\n" + lang[2].Substring(3);
                    string strFileToLoad = ed.GetString(pStrOptsFileToLoad).StringResult;

                    if (strFileToLoad == "F" || strFileToLoad == "f")
                    {
                        var fileDialog = new Autodesk.AutoCAD.Windows.OpenFileDialog(lang[3].Substring(3) ?? "", null, "csv;txt", "CSV-FileToLoad",
                        Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.DoNotTransferRemoteFiles); if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) { return; }
                        strFileToLoad = fileDialog.Filename;
                        ed.WriteMessage("\n" + lang[4].Substring(3) + " \"{0}\".", strFileToLoad);
                    }

                    // File to save?

                    PromptStringOptions pStrOptsFileToSave = new PromptStringOptions("");
                    pStrOptsFileToSave.DefaultValue = lang[5].Substring(3);
                    pStrOptsFileToSave.Message = "\n" + lang[6].Substring(3);
                    string strFileToSave = ed.GetString(pStrOptsFileToSave).StringResult;

                    if (strFileToSave == "F" || strFileToSave == "f")
                    {
                        var fileDialog = new Autodesk.AutoCAD.Windows.SaveFileDialog(lang[7].Substring(3) ?? "", null, "csv;txt", "CSV-FileToSave",
                        Autodesk.AutoCAD.Windows.SaveFileDialog.SaveFileDialogFlags.DoNotTransferRemoteFiles); if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) { return; }
                        strFileToSave = fileDialog.Filename;
                        ed.WriteMessage("\n" + lang[8].Substring(3) + " \"{0}\".", strFileToSave);
                    }

                    // Load CSV

                    String[] ArrayPrepare = new String[0];

                    if (System.IO.File.Exists(strFileToLoad))
                    {
                        ArrayPrepare = System.IO.File.ReadAllLines(strFileToLoad).Where(line => line.Contains(";")).ToArray();
                        ed.WriteMessage("\n" + lang[9].Substring(3));
                    }
                    else
                    {
                        // File loaded doesn't exist!
                        ed.WriteMessage("\n" + lang[10].Substring(3));
                        acDoc.Window.Focus();
                        acDoc.SendStringToExecute("", false, true, false);
                        return;
                    }

                    // Prepare array for new CSV
                    String[][] ArrayCache = new String[ArrayPrepare.Length][];
                    String[] ArrayCacheTemp = new String[0];
                    char spref = ';';

                    for (int s = 0; s < ArrayPrepare.Length; s++)
                    {
                        ArrayCacheTemp = ArrayPrepare[s].Split(spref);
                        ArrayCache[s] = new String[] { ArrayCacheTemp[0], ArrayCacheTemp[1], "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "11" };
                    }

                    // Run process for every item
                    int beamnum = 0;
                    Vector3d vect = new Vector3d(0, 0, 1);

                    ed.WriteMessage("\n" + lang[11].Substring(3));

                    for (int s = 0; s < ArrayPrepare.Length; s++)
                    {
                        Random rng = new Random();

                        double sx = 0.0;
                        double ex = 1235.813 + rng.Next(123, 813);

                        double sy = 0.0;
                        double ey = 0.0;

                        double sz = 0.0;
                        double ez = 0.0;

                        Point3d startpoint = new Point3d(sx, sy, sz);
                        Point3d endpoint = new Point3d(ex, ey, ez);
                        string beamname = ArrayCache[s][0] + "#@§@#" + ArrayCache[s][1];

                        using DocumentAccess adoc = new DocumentAccess(null, false);
                        string role = "beam_" + (beamnum++);
                        StraightBeam AS_Beam = createBeam(lang[15].Substring(3), beamname, startpoint, endpoint, vect, role);
                        adoc.Commit();

                        IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> solidIds = AS_Beam.CreateACIS();

                        Autodesk.AutoCAD.DatabaseServices.ObjectId solidId = new Autodesk.AutoCAD.DatabaseServices.ObjectId(solidIds.Last().AsOldId());
                        Autodesk.AutoCAD.DatabaseServices.Entity entBeam = acTrans.GetObject(solidId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;

                        if (entBeam != null && entBeam is Solid3d)
                        {
                            { Autodesk.AutoCAD.DatabaseServices.Solid3d objSolid3d = acTrans.GetObject(solidId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Solid3d;
                                Autodesk.AutoCAD.DatabaseServices.Solid3dMassProperties MassPrp = objSolid3d.MassProperties;

                                ArrayCache[s][10] = MassPrp.Volume.ToString(CultureInfo.InvariantCulture);

                                ArrayCache[s][2] = MassPrp.MomentsOfIntertia.X.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][7] = MassPrp.MomentsOfIntertia.Y.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][11] = MassPrp.MomentsOfIntertia.Z.ToString(CultureInfo.InvariantCulture);

                                ArrayCache[s][6] = MassPrp.RadiiOfGyration.X.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][3] = MassPrp.RadiiOfGyration.Y.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][8] = MassPrp.RadiiOfGyration.Z.ToString(CultureInfo.InvariantCulture);

                                ArrayCache[s][9] = MassPrp.PrincipalMoments.X.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][5] = MassPrp.PrincipalMoments.Y.ToString(CultureInfo.InvariantCulture);
                                ArrayCache[s][4] = MassPrp.PrincipalMoments.Z.ToString(CultureInfo.InvariantCulture);

                                ArrayCache[s][12] = (AS_Beam.SysLength * AS_Beam.SysLength).ToString(CultureInfo.InvariantCulture);

                                // Update arraycache
                                ArrayPrepare[s] = ArrayCache[s][0] + ";" + ArrayCache[s][1] + ";" +
                                    ArrayCache[s][2] + ";" + ArrayCache[s][3] + ";" +
                                    ArrayCache[s][4] + ";" + ArrayCache[s][5] + ";" +
                                    ArrayCache[s][6] + ";" +
                                    ArrayCache[s][7] + ";" + ArrayCache[s][8] + ";" +
                                    ArrayCache[s][9] + ";" + ArrayCache[s][10] + ";" +
                                    ArrayCache[s][11] + ";" +
                                    ArrayCache[s][12];

                                // Clean objects
                                objSolid3d.Erase();
                            }
                        }

                        AS_Beam.DelFromDb();
                    }

                    ed.WriteMessage("\n" + lang[12].Substring(3));

                    // Write output data to file.
                    if (!System.IO.File.Exists(strFileToSave))
                    {
                        System.IO.File.WriteAllLines(strFileToSave, ArrayPrepare, Encoding.UTF8);
                        ed.WriteMessage("\n" + lang[13].Substring(3));
                    }
                    else { ed.WriteMessage("\n" + lang[14].Substring(3)); }

                    // Then commit the database transaction.
                    acTrans.Commit();
                    return;
                }
                catch (System.Exception ex) { ed.WriteMessage("\nOperation was cancelled, aborting! " + ex.Message); acDoc.Window.Focus(); acDoc.SendStringToExecute("", false, true, false); return; }
            }
        }

        private static StraightBeam createBeam(string BeamLayer, string BeamProfile, Point3d StartPoint, Point3d EndPoint, Vector3d sectionZvector, string role)
        {
            StraightBeam newBeam = new StraightBeam(BeamProfile, StartPoint, EndPoint, sectionZvector);
            newBeam.Layer = BeamLayer;
            newBeam.WriteToDb();

            if (newBeam != null)
            {
                List<CreatedObjectInformation> created = new List<CreatedObjectInformation>();
                CreatedObjectInformation info = new CreatedObjectInformation();
                info.CreatedObject = newBeam;
                info.JointTransferId = role;
                info.Attributes = new List<eObjectsAttribute>() {
            eObjectsAttribute.OA_ATT14 ,eObjectsAttribute.OA_ATT17,
            eObjectsAttribute.OA_ATT81,eObjectsAttribute.OA_ATT16,
            eObjectsAttribute.OA_ATT80,eObjectsAttribute.OA_ATT402,
            eObjectsAttribute.OA_ATT400,eObjectsAttribute.OA_ATT15,
            eObjectsAttribute.OA_ATT10 ,eObjectsAttribute.OA_ATT717,
            eObjectsAttribute.OA_ATT716,eObjectsAttribute.OA_ATT82,
            eObjectsAttribute.OA_ATT18,eObjectsAttribute.OA_ATT989,
            eObjectsAttribute.OA_ATT987,eObjectsAttribute.OA_ATT988,
            eObjectsAttribute.OA_ATT600 ,eObjectsAttribute.OA_ATT601,
            eObjectsAttribute.OA_ATT603 ,eObjectsAttribute.OA_ATT602,
            eObjectsAttribute.OA_ATT606,eObjectsAttribute.OA_ATT607,
            eObjectsAttribute.OA_ATT604,eObjectsAttribute.OA_ATT605,
            eObjectsAttribute.OA_ATT351 ,eObjectsAttribute.OA_ATT352,
            eObjectsAttribute.OA_ATT353 ,eObjectsAttribute.OA_ATT354,
            eObjectsAttribute.OA_ATT355,eObjectsAttribute.OA_ATT356,
            eObjectsAttribute.OA_ATT357,eObjectsAttribute.OA_ATT358,
            eObjectsAttribute.OA_ATT359,eObjectsAttribute.OA_ATT360,
            eObjectsAttribute.OA_ATT708,eObjectsAttribute.OA_ATT980,
            eObjectsAttribute.OA_ATT982,eObjectsAttribute.OA_ATT981,
            eObjectsAttribute.OA_ATT983,eObjectsAttribute.OA_ATT984,
            eObjectsAttribute.OA_ATT985,eObjectsAttribute.OA_ATT986,
            eObjectsAttribute.OA_ATT401}; created.Add(info);
            }

            return newBeam;

        }

    }

}
