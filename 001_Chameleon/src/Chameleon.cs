using System;
using Autodesk.AutoCAD.Runtime;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AdvanceSteel.DocumentManagement;
using cadaccess = Autodesk.AdvanceSteel.CADAccess; //Advance Steel .NET API database entities
using Am = Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AdvanceSteel.Contract;
using Autodesk.AutoCAD.EditorInput;
using System.Data.SQLite;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using Autodesk.AutoCAD.Colors;
using Autodesk.AdvanceSteel.Modelling;

namespace Chameleon
{
    public class Chameleon
    {

        [CommandMethod("Chameleon")]
        public static void ChameleonMain()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            ed.WriteMessage("");
            try
            {
                HostApplicationServices hostApplicationServices = HostApplicationServices.Current;
                string[] files = new string[0];

                if (hostApplicationServices.FindFile(doc.Name, doc.Database, FindFileHint.Default) != null)
                {
                    string projectPath = hostApplicationServices.FindFile(doc.Name, doc.Database, FindFileHint.Default);
                    doc.Editor.WriteMessage("\nProject File is: " + projectPath);
                    string detailsPath = projectPath.Substring(0, projectPath.Length - 4) + "\\Details";
                    doc.Editor.WriteMessage("\nDetails Folder is: " + detailsPath);
                    string databasesPath = projectPath.Substring(0, projectPath.Length - 4) + "\\Databases";
                    doc.Editor.WriteMessage("\nDatabases Folder is: " + databasesPath);

                    if (Directory.Exists(databasesPath))
                    {
                        files = System.IO.Directory.GetFiles(databasesPath, "*.db");

                        for (int i = 0; i != files.Length; i++)
                        {
                            int length = files[i].Length - 10;

                            if (files[i].Substring(length, 10) == "dbDescs.db")
                            {
                                files[i] = "deleted";
                            }
                        }


                    }
                    else
                    {
                        ed.WriteMessage("\nCould not resolve the Databases' Path, please run or re-run the Details again.");
                        return;
                    }
                }
                else
                {
                    ed.WriteMessage("\nCould not resolve the Documents' Path, please save the drawing first and run the shop drawings second.");
                    return;
                }

                PromptSelectionOptions ss = new PromptSelectionOptions();

                ss.SingleOnly = false;
                ss.SinglePickInSpace = true;
                ss.MessageForAdding = "\nPlease select Structural Elements (Straight Beams, Bent Beams, Beams or Plates) to search the Drawings: ";

                PromptSelectionResult psr = doc.Editor.GetSelection(ss);


                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet set = psr.Value;
                    Autodesk.AutoCAD.DatabaseServices.ObjectId[] idArray = set.GetObjectIds();
                    string[] multiRelatedBeamHandles = new string[idArray.Length];

                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        for (int i = 0; i < idArray.Length; i++)
                        {
                            try
                            {
                                Autodesk.AdvanceSteel.CADLink.Database.ObjectId oId = new Autodesk.AdvanceSteel.CADLink.Database.ObjectId(idArray[i].OldIdPtr);
                                oId = cadaccess.DatabaseManager.GetFilerObjectId(oId, false);
                                cadaccess.FilerObject filerObj = cadaccess.DatabaseManager.Open(oId);
                                cadaccess.FilerObject.eObjectType objType = filerObj.Type();

                                //start by reading the profile section name and SP number

                                if (filerObj != null && objType == Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kStraightBeam)
                                {
                                    Am.Beam refBeam = filerObj as Am.Beam;

                                    doc.Editor.WriteMessage("\nSearching Documentation for Straight Beam & SP No: " + refBeam.ProfSectionName + " & " + refBeam.GetSinglePartPositionNumber());
                                    multiRelatedBeamHandles[i] = refBeam.Handle;
                                }
                                else if (filerObj != null && objType == Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBentBeam)
                                {
                                    Am.Beam refBeam = filerObj as Am.Beam;

                                    doc.Editor.WriteMessage("\nSearching Documentation for Bent Beam & SP No: " + refBeam.ProfSectionName + " & " + refBeam.GetSinglePartPositionNumber());
                                    multiRelatedBeamHandles[i] = refBeam.Handle;
                                }
                                else if (filerObj != null && objType == Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeam)
                                {
                                    Am.Beam refBeam = filerObj as Am.Beam;

                                    doc.Editor.WriteMessage("\nSearching Documentation for Beam & SP No: " + refBeam.ProfSectionName + " & " + refBeam.GetSinglePartPositionNumber());
                                    multiRelatedBeamHandles[i] = refBeam.Handle;
                                }
                                else if (filerObj != null && objType == Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPlate)
                                {
                                    Plate refPlate = filerObj as Plate;

                                    doc.Editor.WriteMessage("\nSearching Documentation for Plate with SP No: " + refPlate.GetSinglePartPositionNumber());
                                    multiRelatedBeamHandles[i] = refPlate.Handle;
                                }
                                else
                                {
                                    multiRelatedBeamHandles[i] = null;
                                    continue; //mechanism to skip all non structural element entities (e.g. bolts). 
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {
                                ed.WriteMessage("\nGeneral Element Reading Error: " + ex.ToString());
                            }
                        }

                        for (int i = 0; i != files.Length; i++)
                        {
                            if (files[i] != "deleted")
                            {
                                try
                                {
                                    string connectionString = "URI=file:" + files[i];
                                    SQLiteConnection connect = new System.Data.SQLite.SQLiteConnection(connectionString);
                                    connect.Open();

                                    string stm = "SELECT * FROM tObjDimPts";
                                    SQLiteCommand cmd = new SQLiteCommand(stm, connect);
                                    SQLiteDataReader dr = cmd.ExecuteReader();
                                    bool fileAlreadyOpen = false;

                                    while (dr.Read())
                                    {
                                        for (int j = 0; j != multiRelatedBeamHandles.Length; j++)
                                        {
                                            if (multiRelatedBeamHandles[j] != null)
                                            {
                                                if (dr.GetString(1) == multiRelatedBeamHandles[j] && !fileAlreadyOpen)
                                                {
                                                    //change the address to the details folder and to *.dwg
                                                    string detailsFileName = files[i].Replace("Databases", "Details");
                                                    detailsFileName = detailsFileName.Replace("revision_", "");
                                                    int ind = detailsFileName.LastIndexOf("_");
                                                    detailsFileName = detailsFileName.Substring(0, ind) + ".dwg";

                                                    Autodesk.AutoCAD.ApplicationServices.DocumentCollection dwgDocs = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager;

                                                    if (System.IO.File.Exists(detailsFileName))
                                                    {
                                                        dwgDocs.Open(detailsFileName, false);
                                                        fileAlreadyOpen = true;
                                                    }
                                                    else
                                                    {
                                                        doc.Editor.WriteMessage("\nCould not open file containing the member: " + detailsFileName);
                                                    }
                                                }
                                            }
                                        }

                                    }
                                }
                                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                                {
                                    ed.WriteMessage("\nGeneral Database Error: " + ex.ToString());
                                }
                            }
                        }

                        tr.Commit();
                    }
                }
                ed.WriteMessage("\nFinished Chameleon looking for associated drawings.\n");
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                ed.WriteMessage("\nCould not find the Details' Folder. Have the shop drawings been created already?");
                ed.WriteMessage("\nOperation cancelled, aborting!");
                doc.Window.Focus();
                doc.SendStringToExecute("", false, true, false);
            }


        }
    }
}
