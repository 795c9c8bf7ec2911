/*
 * Keeps a folder of ticket PDFs under Application.dataPath/printHistory/dice/ and sends them to
 * the printer. GenerateFile builds a receipt with iTextSharp from wheelrotation's ticket number,
 * draw time and stake, names the file after those values, and prints it through PrintFiles.
 * reprint trims the folder to the eight last names in sort order and fills the reprintObj slots,
 * last name first. pathSelect records the clicked slot; ReprintButton then prints it again, and
 * ViewFile opens it.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System;
using TMPro;
using UnityEngine.EventSystems;

public class print5: MonoBehaviour {
		public string path;
	public mainLogicATwo5 wheelrotation;
	

	public long codeDemo;
	

    int noOfAns = 90;
    string columns;
    string threeGap = "     ";
    string fourGap = "    ";
    string fiveGap = " ";
    public string CurrentDataPath;

    public rePrintTwelve[] reprintObj;
    string fileName;
    rePrintTwelve reprintT;


    /// <summary>
    /// Makes two passes over the folder: the first deletes surplus files, and the second lists the
    /// folder again so the slots show only what remains.
    /// </summary>
    public void reprint()
    {
    	
        
        DirectoryInfo d = new DirectoryInfo(Application.dataPath + "/printHistory/dice/");
        int deleteAmount = 0;
        int countNow = 0;
        List<FileInfo> filescheck = new List<FileInfo>();



        List<FileInfo> Filestwo;
        foreach (FileInfo file in d.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {

            filescheck.Add(file);
            // Every file after the eighth is counted, and the same number of files is deleted from
            // the front of the sorted list. For example, ten files give deleteAmount 2, and the
            // first two names are removed.
            if (countNow > 7)
            {
                deleteAmount++;
            }
            countNow++;
        }
        if (deleteAmount > 0)
        {
            for (int i = 0; i < deleteAmount; i++)
            {
                filescheck[i].Delete();
            }

        }


        Filestwo = new
        List<FileInfo>(8);
        foreach (FileInfo file in d.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {

            Filestwo.Add(file);
        }
        deleteAmount = 0;
        // Walks the list backwards so the last name in sort order fills slot 0; reprintObj needs
        // one slot per remaining file, up to eight.
        for (int i = Filestwo.Count - 1; i >= 0; i--)
        {
            Debug.Log(i);
            reprintObj[deleteAmount].dataPath = Filestwo[i].DirectoryName + "/" + Filestwo[i].Name;
            // Files renamed by ReprintButton end in "reprinted", which contains "rep", so their
            // slots come up disabled.
            if (Filestwo[i].Name.Contains("rep") || Filestwo[i].Name.Contains("del"))
            {
                reprintObj[deleteAmount].button.interactable = false;
            }
            else
            {
                reprintObj[deleteAmount].button.interactable = true;

            }
            // Builds a label from the file name: drops the 4-character .pdf extension, turns _
            // back into : and each ( into a run of spaces.
            var sample = Filestwo[i].Name.Substring(0, Filestwo[i].Name.Length - 4).Replace("_", ":").Replace("(", "          ");
            reprintObj[deleteAmount].textName.text = sample;
            deleteAmount++;
        }
    }

    public void closePrint()
    {
    	// With the path cleared, ViewFile does nothing until another slot is selected.
    	CurrentDataPath = null;
    	wheelrotation.reprintObj.SetActive(false);
    }
    
    public void pathSelect()
    {

        // Must run before ReprintButton, which reads the reprintT and CurrentDataPath set here
        // from the clicked slot's rePrintTwelve component.
        reprintT = EventSystem.current.currentSelectedGameObject.GetComponent<rePrintTwelve>();
        CurrentDataPath = reprintT.dataPath;
        fileName = reprintT.textName.text;
        
    }
    public void ReprintButton()
    {
        // The button is disabled before the checks. A missing file returns with the button still
        // disabled; only an exception from starting the print turns it back on.
        reprintT.button.interactable = false;

        if (File.Exists(CurrentDataPath))
        {
            Debug.Log("file found");
        }
        else
        {
            Debug.Log("file not found");
            return;
        }
        try
        {
       // The Print verb needs UseShellExecute, so the shell passes the file to the print command
       // of the application registered for PDFs.
       System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo
              {
                  CreateNoWindow = true,
                  WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal,
                  UseShellExecute = true,
                  FileName = CurrentDataPath,
                  Verb = "Print"
              };

            // The handler below uses this copy because it runs after the print process ends, when
            // CurrentDataPath may point at another selection.
            string dataPath = CurrentDataPath;
            System.Diagnostics.Process p = new System.Diagnostics.Process() { StartInfo = info };
            p.Start();
            p.EnableRaisingEvents = true;
            p.Exited += (sender, e) =>
            {
            	// Replaces .pdf with the reprinted suffix, so the next reprint listing disables
            	// this ticket's slot.
            	string sample = dataPath.Substring(0, dataPath.Length - 4);
            	
            	File.Move(dataPath, sample + "      reprinted.pdf");
               	return;
            };
        }
        catch (Exception e)
        {
        	Debug.Log(e);
        	reprintT.button.interactable = true;
        	
        }


    }


    public void GenerateFile()
    {
        // The name parts are joined by ( and the hour and minute by _, because : is not allowed in
        // Windows file names; reprint reverses both. For example, ticket 123 at 4:05 with stake 50
        // gives 123(4_05(50(.pdf.
        path = Application.dataPath + "/printHistory/dice/" + wheelrotation.ticketNumprint + "(" + wheelrotation.dateValue5.ToString("h_mm") + "(" + wheelrotation.betMoneyTarget.ToString() + "(.pdf";
        using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            Document doc = new Document(new iTextSharp.text.Rectangle(210f, 800f), 1, 1, 1, 1);
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);

            doc.Open();
            doc.NewPage();
            iTextSharp.text.Font subheadfont = FontFactory.GetFont("Arial", 8.000F, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            Paragraph subhead = new Paragraph(string.Format("                        " + loginID.logedId), subheadfont);



            subhead = new Paragraph(string.Format("Draw Time :" + wheelrotation.nextDrawTime.text + "        Date: " + DateTime.Today.Date.ToString()), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("Ticket Number  : " + wheelrotation.ticketNumprint), subheadfont);

            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                    "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                    "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            // The barcode image is drawn through the writer's direct content, so it has to be made
            // after PdfWriter.GetInstance and before doc.Close.
            PdfContentByte cb = writer.DirectContent;
            Barcode128 code128 = new Barcode128();
            code128.TextAlignment = Element.ALIGN_LEFT;
            code128.Code = wheelrotation.ticketNumprint.ToString();
            code128.StartStopText = false;
            code128.CodeType = Barcode.EAN13;
            code128.Extended = true;
            iTextSharp.text.Image img1 = code128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
            subhead = new Paragraph();
            subhead.Add(new Chunk(img1, 0, 0));
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);




            subhead = new Paragraph(string.Format("DOP    :   " + DateTime.Now.ToString()), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("Retailer ID  : " + loginID.logedId + "    Dice"), subheadfont);
            
            
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("-------------------------------------------------"), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                            "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                            "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                            "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("                                            "), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            // The layout image comes from the Sprites folder under Application.dataPath and is
            // scaled to fit 130 by 130 points.
            iTextSharp.text.Image xerox_est_Print = iTextSharp.text.Image.GetInstance(Application.dataPath + "/Sprites/xerox.png");
            xerox_est_Print.ScaleToFit(130f, 130f);

            iTextSharp.text.Font subheadfont1 = FontFactory.GetFont("Arial", 9.000F, iTextSharp.text.Font.BOLD, BaseColor.BLACK);

            subhead = new Paragraph();
            subhead.Add(new Chunk(xerox_est_Print, 0, 0));
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            // The leading spaces grow with betrange (4, 17 or 30 for options 0, 1 and 2) to set
            // where the stake sits under the image.
            if (wheelrotation.superSeven.betrange == 0) {
                subhead = new Paragraph( "    "+wheelrotation.betMoneyTarget.ToString());
            }
            else if (wheelrotation.superSeven.betrange == 1) {
                subhead = new Paragraph( "                 " + wheelrotation.betMoneyTarget.ToString());
            }
            else if (wheelrotation.superSeven.betrange == 2) {
                subhead = new Paragraph("                              " + wheelrotation.betMoneyTarget.ToString());
            }
            subhead.Add(new Phrase(columns, subheadfont1));
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            Debug.Log("image");
            
            
            subhead = new Paragraph(String.Format("-----------------------------------------------------------"), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            subhead = new Paragraph(string.Format("Points  : " + wheelrotation.betMoneyTarget.ToString()), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);
            

            subhead = new Paragraph(String.Format("FOR AMUSEMENT PURPOSE ONLY."), subheadfont);
            subhead.Alignment = Element.ALIGN_LEFT;
            doc.Add(subhead);

            // Closing the document writes the PDF into the stream, and PrintFiles runs only after
            // the using block has closed the file.
            doc.Close();
            writer.Close();
        }
        PrintFiles();

    }
    /// <summary>
    /// Prints the file GenerateFile just wrote. It returns quietly if path is null or the file is
    /// missing, and it only logs exceptions from starting the process.
    /// </summary>
    private void PrintFiles()
    {

        Debug.Log(path);
        if (path == null)
        {
            return;
        }

        if (File.Exists(path))
        {
            Debug.Log("file found");
        }
        else
        {
            Debug.Log("file not found");
            return;
        }
        try
        {
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo
            {
                CreateNoWindow = true,
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal,
                UseShellExecute = true,
                FileName = path,
                Verb = "Print"
            };

            using System.Diagnostics.Process p = new System.Diagnostics.Process() { StartInfo = info };
            p.Start();

        }
        catch (Exception e)
        {
            Debug.Log(e);
        }


    }
     /// <summary>
     /// Passes the selected path to Application.OpenURL and does nothing when no slot is selected.
     /// </summary>
     public void ViewFile()
    {
        if (CurrentDataPath != null)
        {
            Application.OpenURL(CurrentDataPath);
        }
    }
}
