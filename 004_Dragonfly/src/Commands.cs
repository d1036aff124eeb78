using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;

namespace Dragonfly
{
    public class Commands
    {
        [CommandMethod("Dragonfly")]
        public void Dragonfly()
        {
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                doc.Editor.WriteMessage("\nDragonfly 2025 by OblaLia.rocks, flying back in time, finding the latest updated drawings for the period traveled.");

                PromptStringOptions flyBackOptions = new PromptStringOptions("")
                {
                    DefaultValue = "00:15",
                    Message = "\nHow long would you like to fly back? (HH:mm) "
                };
                string howLongAgo = doc.Editor.GetString(flyBackOptions).StringResult;
                HostApplicationServices ha = HostApplicationServices.Current;
                if(ha.FindFile(doc.Name, doc.Database, FindFileHint.Default) != null)
                {
                   var currentProjectFile = ha.FindFile(doc.Name, doc.Database, FindFileHint.Default);
                   doc.Editor.WriteMessage("\nProject File is: " + currentProjectFile);
                   currentProjectFile = currentProjectFile.Substring(0, currentProjectFile.Length - 4);
                   doc.Editor.WriteMessage("\nAssumed 'Details' Folder is: " + currentProjectFile + "\\Details");
                   if(Directory.Exists(currentProjectFile + "\\Details"))
                   {
                            string[] dwgs = Directory.GetFiles(currentProjectFile + "\\Details", "*.dwg");                      
                            DateTime[] lastModification = new DateTime[dwgs.Length];
                            for (int i = 0; i < dwgs.Length; i++)
                            {

                                lastModification[i] = File.GetLastWriteTime(dwgs[i]);
                            }
                            DateTime current = DateTime.Now;
                            TimeSpan flyback = TimeSpan.Parse(howLongAgo);
                            var flownBackTo = current - flyback;
                            string[] lessOrEqualFiles = new string[dwgs.Length];
                            for (int i = 0; i < dwgs.Length; i++)
                            {
                                if (flownBackTo < lastModification[i])
                                {
                                    lessOrEqualFiles[i] = dwgs[i];
                                }                            
                            }
                            for (int i = 0; i < dwgs.Length; i++)
                            {
                                if (lessOrEqualFiles[i] != null)
                                {
                                    DocumentCollection dm = Autodesk.AutoCAD.ApplicationServices
                                        .Application.DocumentManager;
                                    if (File.Exists(lessOrEqualFiles[i]))
                                    {
                                        dm.Open(lessOrEqualFiles[i], false);
                                    }
                                    else
                                    {
                                        doc.Editor.WriteMessage("\nCould not fly to file in question: " + lessOrEqualFiles[i]);
                                    }
                                }                            
                            }                       
                            
                   }
                   else
                   {
                            doc.Editor.WriteMessage("\nCould not find the Details' Folder. Have the shop drawings been created already?");
                   }                  
                }
                else
                {
                    doc.Editor.WriteMessage("\nCould not resolve the Documents' Path, please save the drawing first and run the shop drawings second.");
                    return;
                }
                doc.Editor.WriteMessage("\nFinished Dragonfly looking for associated drawings.\n");
            }
            catch(Autodesk.AutoCAD.Runtime.Exception)
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                doc.Editor.WriteMessage("\nCould not find the Details' Folder. Have the shop drawings been created already?");
                doc.Editor.WriteMessage("\nOperation cancelled, aborting!");
                doc.Window.Focus();
                doc.SendStringToExecute("", false, true, false);
            }
            catch(System.Exception ex)
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                doc.Editor.WriteMessage("\nOperation cancelled, aborting! " + ex.Message);
                doc.Window.Focus();
                doc.SendStringToExecute("", false, true, false);
            }
            
        }

    }
}
