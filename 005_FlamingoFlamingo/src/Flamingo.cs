using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
namespace Flamingo_Flamingo
{
    public class Flamingo : IRule
    {
        private Autodesk.AdvanceSteel.CADLink.Database.ObjectId _jointId;

        private int FirstTag = 0;

        private int SecondTag = 0;

        private int ThirdTag = 0;

        private int attSync = 0;

        private string blockLayerName = "_FlamingoLayer";

        private int colInd = 1;

        private string coreBlockName = "Flamingo";

        private int textHeight = 25;

        private string freeText = "";

        public Flamingo()
        {
        }


        public void Load(IFiler filer)
        {
            FirstTag = (int)filer.ReadItem("FirstTag");
            SecondTag = (int)filer.ReadItem("SecondTag");
            ThirdTag = (int)filer.ReadItem("ThirdTag");

            attSync = (int)filer.ReadItem("attSync");
            blockLayerName = (string)filer.ReadItem("blockLayerName");
            colInd = (int)filer.ReadItem("colInd");
            coreBlockName = (string)filer.ReadItem("coreBlockName");
            textHeight = (int)filer.ReadItem("textHeight");
            freeText = (string)filer.ReadItem("freeText");
        }

        public void GetRulePages(IRuleUIBuilder builder)
        {
            builder.SheetPromptId = 1235813;
            builder.FirstPageBitmapIdx = 1235813;

            string[] myStrings = { "<blank>", "ApprovalStatus", "Angle", "ProfName", "ProfSectionName", "ProfSectionType", "ObjectId", "RequisitionNumber", "Material", "QuantityInModel", "Coating", "ItemNumber", "ApprovalStatusCode", "Volume", "PreliminaryPartNumber", "UserAttribute_1", "UserAttribute_6", "FabricationStation", "Role", "MaterialDescription", "ProfType", "CoatingDescription", "Layer", "ApprovalComment", "CenterPoint", "PreliminaryPartPositionNumber", "UserAttribute_2", "UserAttribute_7", "GalvanizingConfidence", "RoleDescription", "NumberOfDrivenConObj", "Type", "WeightPerMeter", "LoadNumber", "ASID", "Assembly", "PointAtStart", "MainPartNumber", "UserAttribute_3", "UserAttribute_8", "GalvanizingConstructionClass", "Runname", "NumberOfHoles", "UniqueId", "HeatNumber", "DeliveryDate", "PointAtEnd", "MainPartPositionNumber", "UserAttribute_4", "UserAttribute_9", "GalvanizingDetailClass", "Supplier", "NumberOfFeatures", "Denotation", "IsAttachedPart", "ExplicitQuantity", "PaintArea", "SinglePartPositionNumber", "UserAttribute_5", "UserAttribute_10", "GeometricExtents", "Type", "PONumber", "Deviation", "IsMainPart", "Note" };

            int dialog;

            dialog = builder.BuildRulePage(1235814, -1, 1235814);

            builder.AddSelectorCustom(dialog, "1st Tag Line", "FirstTag", typeof(int), myStrings);

            builder.AddSelectorCustom(dialog, "2nd Tag Line", "SecondTag", typeof(int), myStrings);

            builder.AddSelectorCustom(dialog, "3rd Tag Line", "ThirdTag", typeof(int), myStrings);

            dialog = builder.BuildRulePage(1235815, -1, 1235814);

            builder.AddCheckBox(dialog, "Synchronize Attributes", "attSync");
            builder.AddTextBox(dialog, "Block Layer Name", "blockLayerName", typeof(string));
            builder.AddTextBox(dialog, "Block Layer ACI Colour", "colInd", typeof(int));
            builder.AddTextBox(dialog, "Block Core Name", "coreBlockName", typeof(string));
            builder.AddTextBox(dialog, "Text Height", "textHeight", typeof(int));
            builder.AddTextBox(dialog, "Free Comment", "freeText", typeof(string));
        }

        public void Save(IFiler filer)
        {
            filer.WriteItem(FirstTag, "FirstTag");
            filer.WriteItem(SecondTag, "SecondTag");
            filer.WriteItem(ThirdTag, "ThirdTag");

            filer.WriteItem(attSync, "attSync");
            filer.WriteItem(blockLayerName, "blockLayerName");
            filer.WriteItem(colInd, "colInd");
            filer.WriteItem(coreBlockName, "coreBlockName");
            filer.WriteItem(textHeight, "textHeight");
            filer.WriteItem(freeText, "freeText");
        }

        public void Query(IUI ui)
        {
            var error = eUIErrorCodes.UIOk;
            var beams = ui.SelectObjects(1235814, ref error);

            if (beams == null)
                throw new InvalidOperationException(
                    "Please select at least one Beam!");

            var indices = new int[beams.Length];

            for (int i = 0; i < beams.Length; ++i)
                indices[i] = -1;

            var joint = DatabaseManager.Open(JointId) as IJoint;

            if (joint != null)
                joint.SetInputObjects(beams, indices);

            LoadDefaultValues();
        }

        private void LoadDefaultValues()
        {

            FirstTag = 3;
            SecondTag = 4;
            ThirdTag = 5;

            attSync = 0;
            blockLayerName = "_FlamingoLayer";
            colInd = 1;
            coreBlockName = "Flamingo";
            textHeight = 25;
            freeText = "";
        }

        public void CreateObjects()
        {
            try
            {
                Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                Database db = acDoc.Database;


                using (Transaction abt = db.TransactionManager.StartTransaction())
                {
                    LayerTable layT = abt.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                    if (layT.Has(blockLayerName) == false)
                    {
                        LayerTableRecord layR = new LayerTableRecord();
                        layR.Name = blockLayerName;
                        layT.UpgradeOpen();
                        layT.Add(layR);
                        abt.AddNewlyCreatedDBObject(layR, true);
                    }

                    abt.Commit();
                }

                using (ViewTableRecord view = ed.GetCurrentView())
                {
                    Matrix3d matOne = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * Matrix3d.PlaneToWorld(view.ViewDirection);


                    var joint = DatabaseManager.Open(JointId) as IJoint;


                    IEnumerable<FilerObject> inputs = joint.InputObjects;

                    FilerObject[] inputObjects = inputs.ToArray();

                    for (int ii = 0; ii < inputObjects.Length; ii++)
                    {

                        Beam myBeam = inputObjects[ii] as Beam;
                        Point3d center = new Point3d(myBeam.CenterPoint.x, myBeam.CenterPoint.y, myBeam.CenterPoint.z);
                        Autodesk.AdvanceSteel.Geometry.Point3d minPt = new Autodesk.AdvanceSteel.Geometry.Point3d();
                        Autodesk.AdvanceSteel.Geometry.Vector3d xAxi = new Autodesk.AdvanceSteel.Geometry.Vector3d();
                        Autodesk.AdvanceSteel.Geometry.Vector3d yAxi = new Autodesk.AdvanceSteel.Geometry.Vector3d();
                        Autodesk.AdvanceSteel.Geometry.Vector3d zAxi = new Autodesk.AdvanceSteel.Geometry.Vector3d();
                        myBeam.GeomExtents.Get(out minPt, out xAxi, out yAxi, out zAxi);
                        double offSet = zAxi.GetLength() / 1.9 + 3.3 * textHeight;

                        using (Transaction abt = db.TransactionManager.StartTransaction())
                        {
                            try
                            {
                                ObjectId blockObjectId = GetBlkId(db, coreBlockName + "__" + myBeam.ASId.ToString());
                                if (blockObjectId.IsNull) throw new Exception(string.Format("\nBlock not found: {0}", coreBlockName + "__" + myBeam.ASId.ToString()));
                                if (EraseBlkRefs(blockObjectId) == false) throw new Exception(string.Format("\nFailed to erase Block References for: {0}", coreBlockName + "__" + myBeam.ASId.ToString()));
                                if (EraseBlk(blockObjectId) == false) throw new Exception(string.Format("\nFailed to erase Block: {0}", coreBlockName + "__" + myBeam.ASId.ToString()));
                                ed.WriteMessage("\nBlock erased: {0}", coreBlockName + "__" + myBeam.ASId.ToString());

                            }
                            catch (Exception exp)
                            { ed.WriteMessage("\nBlock cleanup cancelled.\n" + exp); }

                            abt.Commit();
                        }


                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            BlockTable blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                            if (blockTable.Has(coreBlockName + "__" + myBeam.ASId.ToString()) == false)
                            {

                                string one0 = "";
                                string one1 = $"{myBeam.ApprovalStatus.ToString()}\\P";
                                string one2 = $"{(myBeam.Angle * 180.0 / Math.PI).ToString()}deg\\P";
                                string one3 = $"{myBeam.ProfName.ToString()}\\P";
                                string one4 = $"{myBeam.ProfSectionName.ToString()}\\P";
                                string one5 = $"{myBeam.ProfSectionType.ToString()}\\P";
                                string one6 = $"{myBeam.GetObjectId().Handle.ToString()}\\P";
                                string one7 = $"{myBeam.RequisitionNumber.ToString()}\\P";
                                string one8 = $"{myBeam.Material.ToString()}\\P";
                                string one9 = $"Q: {myBeam.GetQuantityInModel().ToString()}x\\P";
                                string one10 = $"{myBeam.Coating.ToString()}\\P";
                                string one11 = $"{myBeam.ItemNumber.ToString()}\\P";
                                string one12 = $"{myBeam.ApprovalStatusCode.ToString()}\\P";
                                string one13 = $"{myBeam.Volume.ToString()}\\P";
                                string one14 = $"{myBeam.PreliminaryPartNumber.ToString()}\\P";
                                string one15 = $"{myBeam.GetUserAttribute(0).ToString()}\\P";
                                string one16 = $"{myBeam.GetUserAttribute(5).ToString()}\\P";
                                string one17 = $"{myBeam.FabricationStation.ToString()}\\P";
                                string one18 = $"{myBeam.Role.ToString()}\\P";
                                string one19 = $"{myBeam.MaterialDescription.ToString()}\\P";
                                string one20 = $"{myBeam.GetProfType().ToString()}\\P";
                                string one21 = $"{myBeam.CoatingDescription.ToString()}\\P";
                                string one22 = $"{myBeam.Layer.ToString()}\\P";
                                string one23 = $"{myBeam.ApprovalComment.ToString()}\\P";
                                string one24 = $"Center X: {myBeam.CenterPoint.x.ToString()} Y: {myBeam.CenterPoint.y.ToString()} Z: {myBeam.CenterPoint.z.ToString()}\\P";
                                string one25 = $"{myBeam.PreliminaryPartPositionNumber.ToString()}\\P";
                                string one26 = $"{myBeam.GetUserAttribute(1).ToString()}\\P";
                                string one27 = $"{myBeam.GetUserAttribute(6).ToString()}\\P";
                                string one28 = $"{myBeam.GalvanizingConfidence.ToString()}\\P";
                                string one29 = $"{myBeam.RoleDescription.ToString()}\\P";
                                string one30 = $"{myBeam.NumberOfDrivenConObj.ToString()}\\P";
                                string one31 = $"{myBeam.GetType().ToString()}\\P";
                                string one32 = $"{myBeam.GetWeightPerMeter().ToString()}\\P";
                                string one33 = $"{myBeam.LoadNumber.ToString()}\\P";
                                string one34 = $"{myBeam.ASId.ToString()}\\P";
                                string one35 = $"{myBeam.Assembly.ToString()}\\P";
                                string one36 = $"Start X: {myBeam.GetPointAtStart().x.ToString()} Y: {myBeam.GetPointAtStart().y.ToString()} Z: {myBeam.GetPointAtStart().z.ToString()}\\P";
                                string one37 = $"{myBeam.MainPartNumber.ToString()}\\P";
                                string one38 = $"{myBeam.GetUserAttribute(2).ToString()}\\P";
                                string one39 = $"{myBeam.GetUserAttribute(7).ToString()}\\P";
                                string one40 = $"{myBeam.GalvanizingConstructionClass.ToString()}\\P";
                                string one41 = $"{myBeam.Runname.ToString()}\\P";
                                string one42 = $"{myBeam.NumberOfHoles.ToString()}\\P";
                                string one43 = $"{myBeam.GetUniqueId().ToString()}\\P";
                                string one44 = $"{myBeam.HeatNumber.ToString()}\\P";
                                string one45 = $"{myBeam.DeliveryDate.ToString()}\\P";
                                string one46 = $"End X: {myBeam.GetPointAtEnd().x.ToString()} Y: {myBeam.GetPointAtEnd().y.ToString()} Z: {myBeam.GetPointAtEnd().z.ToString()}\\P";
                                string one47 = $"{myBeam.GetMainPartPositionNumber().ToString()}\\P";
                                string one48 = $"{myBeam.GetUserAttribute(3).ToString()}\\P";
                                string one49 = $"{myBeam.GetUserAttribute(8).ToString()}\\P";
                                string one50 = $"{myBeam.GalvanizingDetailClass.ToString()}\\P";
                                string one51 = $"{myBeam.Supplier.ToString()}\\P";
                                string one52 = $"{myBeam.NumFeatures().ToString()}\\P";
                                string one53 = $"{myBeam.Denotation.ToString()}\\P";
                                string one54 = $"{myBeam.IsAttachedPart.ToString()}\\P";
                                string one55 = $"{myBeam.ExplicitQuantity.ToString()}\\P";
                                string one56 = $"PA: {myBeam.GetPaintArea().ToString()}\\P";
                                string one57 = $"{myBeam.GetSinglePartPositionNumber().ToString()}\\P";
                                string one58 = $"{myBeam.GetUserAttribute(4).ToString()}\\P";
                                string one59 = $"{myBeam.GetUserAttribute(9).ToString()}\\P";
                                string one60 = $"Min X: {myBeam.GeomExtents.MinPoint.x.ToString()} Y: {myBeam.GeomExtents.MinPoint.y.ToString()} Z: {myBeam.GeomExtents.MinPoint.z.ToString()}\\PMax X: {myBeam.GeomExtents.MaxPoint.x.ToString()} Y: {myBeam.GeomExtents.MaxPoint.y.ToString()} Z: {myBeam.GeomExtents.MaxPoint.z.ToString()}\\P";
                                string one61 = $"{myBeam.Type().ToString()}\\P";
                                string one62 = $"{myBeam.PONumber.ToString()}\\P";
                                string one63 = $"{myBeam.Deviation.ToString()}\\P";
                                string one64 = $"{myBeam.IsMainPart.ToString()}\\P";
                                string one65 = $"{myBeam.Note.ToString()}\\P";

                                string[] myString = { one0, one1, one2, one3, one4, one5, one6, one7, one8, one9, one10, one11, one12, one13, one14, one15, one16, one17, one18, one19, one20, one21, one22, one23, one24, one25, one26, one27, one28, one29, one30, one31, one32, one33, one34, one35, one36, one37, one38, one39, one40, one41, one42, one43, one44, one45, one46, one47, one48, one49, one50, one51, one52, one53, one54, one55, one56, one57, one58, one59, one60, one61, one62, one63, one64, one65 };

                                string combine = $"{myString[FirstTag]}{myString[SecondTag]}{myString[ThirdTag]}{freeText}";

                                MText mText = new MText();
                                mText.Location = Point3d.Origin;
                                mText.ColorIndex = Convert.ToInt16(colInd);
                                mText.TextHeight = textHeight;
                                mText.Contents = combine;
                                mText.Layer = blockLayerName;

                                AttributeDefinition attDef1 = new AttributeDefinition();
                                attDef1.Invisible = true;
                                attDef1.Position = Point3d.Origin;
                                attDef1.Tag = "acTagCam";
                                attDef1.Prompt = "acTagCam";
                                attDef1.TextString = matOne.ToString(CultureInfo.InvariantCulture);
                                attDef1.Layer = blockLayerName;

                                BlockTableRecord btrN = new BlockTableRecord();
                                btrN.Name = coreBlockName + "__" + myBeam.ASId.ToString();

                                blockTable.UpgradeOpen();

                                ObjectId idOfNewBlockDef = blockTable.Add(btrN);
                                trans.AddNewlyCreatedDBObject(btrN, true);

                                btrN.AppendEntity(mText);
                                trans.AddNewlyCreatedDBObject(mText, true);

                                btrN.AppendEntity(attDef1);
                                trans.AddNewlyCreatedDBObject(attDef1, true);


                                BlockTableRecord bt = trans.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;


                                BlockReference blockReference = new BlockReference(mText.Location, idOfNewBlockDef);
                                bt.AppendEntity(blockReference);
                                trans.AddNewlyCreatedDBObject(blockReference, true);

                                AttributeReference attRef1 = new AttributeReference();
                                attRef1.SetAttributeFromBlock(attDef1, blockReference.BlockTransform);
                                blockReference.AttributeCollection.AppendAttribute(attRef1);
                                trans.AddNewlyCreatedDBObject(attRef1, true);

                                blockReference.TransformBy(matOne);
                                Matrix3d tMat = Matrix3d.Displacement(new Vector3d(center.X, center.Y, center.Z + offSet));

                                blockReference.TransformBy(tMat);

                                blockReference.Layer = blockLayerName;
                            }
                            trans.Commit();
                        }


                    }


                    using (Transaction att = db.TransactionManager.StartTransaction())
                    {
                        // run update to retain camera position/view
                        TypedValue[] filter = {
                            new TypedValue((int)(DxfCode.Start), "INSERT"),
                            new TypedValue((int)(DxfCode.LayerName), blockLayerName)
                };
                        SelectionFilter selfilter = new SelectionFilter(filter);
                        PromptSelectionResult slr = ed.SelectAll(selfilter);

                        if (slr.Status != PromptStatus.OK)
                        { ed.WriteMessage("\nNo Flamingo(s) found to update!"); return; }

                        ObjectId[] tagIds = slr.Value.GetObjectIds();

                        ed.WriteMessage("\nFlamingo(s) found to update: " + tagIds.Length.ToString());

                        for (int ii = 0; ii < tagIds.Length; ii++)
                        {
                            Entity ent = att.GetObject(tagIds[ii], OpenMode.ForWrite) as Entity;
                            if (ent != null)
                            {
                                BlockReference blockRef = ent as BlockReference;
                                if (blockRef != null)
                                {
                                    string tBlkName = blockRef.Name;
                                    int posIndx = tBlkName.IndexOf("__");
                                    if (posIndx < 0) continue;
                                    tBlkName = tBlkName.Substring(0, posIndx);

                                    if (tBlkName == coreBlockName)
                                    {
                                        foreach (ObjectId tAttRef in blockRef.AttributeCollection)
                                        {
                                            DBObject acObj = att.GetObject(tAttRef, OpenMode.ForRead);
                                            AttributeReference tAtt = acObj as AttributeReference;
                                            if (tAtt != null)
                                            {
                                                if (tAtt.Tag.ToUpper() == "ACTAGCAM")
                                                {

                                                    tAtt.UpgradeOpen();

                                                    string tMatStr = tAtt.TextString;
                                                    tMatStr = tMatStr.Replace("(", "");
                                                    tMatStr = tMatStr.Replace(")", "");

                                                    string[] getdataMat = tMatStr.Split(',');
                                                    double[] data2Mat = new double[getdataMat.Length];

                                                    for (int jj = 0; jj < getdataMat.Length; jj++)
                                                    { data2Mat[jj] = double.Parse(getdataMat[jj], CultureInfo.InvariantCulture); }

                                                    Matrix3d matOneIn = new Matrix3d(data2Mat);
                                                   

                                                    tAtt.Invisible = true;
                                                    tAtt.TextString = matOne.ToString(CultureInfo.InvariantCulture);

                                                    tAtt.DowngradeOpen();

                                                    Point3dCollection poiCol = new Point3dCollection();
                                                    ent.GetStretchPoints(poiCol);

                                                    Point3d ptOne = poiCol[0];

                                                    Matrix3d tMat = Matrix3d.Displacement(new Vector3d(ptOne.X, ptOne.Y, ptOne.Z));

                                                    ent.TransformBy(tMat.Inverse());

                                                    ent.TransformBy(matOneIn.Inverse());
                                                    ent.TransformBy(matOne);

                                                    ent.TransformBy(tMat);

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        att.Commit();
                    }





                    // final block update
                    if (attSync == 1)
                    {
                        string command = "(command \"_.ATTSYNC\" \"N\" " + "\"" + coreBlockName + "*" + "\"" + ")";
                        acDoc.SendStringToExecute(command, false, false, false);
                        acDoc.SendStringToExecute("\n", false, false, false);
                    }


                }
            }
            catch (Exception)
            {
                Document NetAcDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                NetAcDoc.Editor.WriteMessage("\nOperation cancelled, aborting!");
                NetAcDoc.Window.Focus();
                NetAcDoc.SendStringToExecute("", false, true, false);
            }
        }

        public static ObjectId GetBlkId(Database db, string blkName)
        {
            ObjectId blkId = ObjectId.Null;
            if (db == null) return ObjectId.Null;
            if (string.IsNullOrWhiteSpace(blkName)) return ObjectId.Null;
            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                BlockTable bltbl = (BlockTable)ts.GetObject(db.BlockTableId, OpenMode.ForRead);
                if (bltbl.Has(blkName) == true) blkId = bltbl[blkName];
                ts.Commit();
            }
            return blkId;
        }

        public static bool EraseBlkRefs(ObjectId blkId)
        {
            bool isOk = false;
            if (blkId.IsNull == true) return false;
            Database db = blkId.Database;
            if (db == null) return false;

            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)ts.GetObject(blkId, OpenMode.ForRead);
                ObjectIdCollection blkRefIdsCol = btr.GetBlockReferenceIds(true, true);
                if (blkRefIdsCol != null)
                {
                    if (blkRefIdsCol.Count > 0)
                    {
                        foreach (ObjectId id in blkRefIdsCol)
                        {
                            BlockReference br = (BlockReference)ts.GetObject(id, OpenMode.ForWrite);
                            br.Erase();
                        }
                    }
                    isOk = true;
                }
                ts.Commit();
            }
            return isOk;
        }

        public static bool EraseBlk(ObjectId blkId)
        {
            bool isOk = false;
            if (blkId.IsNull == true) return false;
            Database db = blkId.Database;
            if (db == null) return false;

            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)ts.GetObject(blkId, OpenMode.ForRead);
                ObjectIdCollection blkRefIdsCol = btr.GetBlockReferenceIds(true, true);
                if (blkRefIdsCol == null || blkRefIdsCol.Count == 0)
                {
                    btr.UpgradeOpen();
                    btr.Erase();
                    isOk = true;
                }
                ts.Commit();
            }
            return isOk;
        }
        public string GetTableName()
        {
            return "";
        }

        public Autodesk.AdvanceSteel.CADLink.Database.ObjectId JointId
        {
            get => _jointId; set
            {
                _jointId = value;
            }
        }

    }
}
