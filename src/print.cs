/*
 * Builds a bet receipt as a PDF with iTextSharp under Application.dataPath/printHistory/ATwo/,
 * hands it to the system's Print verb, and runs a reprint list over the saved receipts.
 * GenerateFile writes the file from the bets held by wheelrotation and then calls PrintFiles.
 * reprint() deletes all but the eight greatest file names and lists the rest from greatest name to
 * smallest in reprintObj. pathSelect must run before ReprintButton or ViewFile, since it sets
 * reprintT and CurrentDataPath from the clicked row. A reprinted file is renamed with a
 * "reprinted" suffix, which makes its row non-interactive on the next listing.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

using iTextSharp.text;
using iTextSharp.text.pdf;

using UnityEngine.EventSystems;

public class print : MonoBehaviour
{
    int noOfAns = 90;
    string threeGap="     ";
    string fourGap="    ";
    string fiveGap=" ";
    public string path;
    public mainLogicATwo wheelrotation;
    public long codeDemo;
    public string CurrentDataPath;
    public rePrintTwelve[] reprintObj;
    string fileName;
    rePrintTwelve reprintT;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Both listings sort names ordinally, by character code, so numbers of different length do not
    /// sort by value: "100(..." comes before "99(...". Every file past the eighth in this order
    /// adds one to val, e.g. 11 files give val 3. The loop below then deletes the first three,
    /// leaving the eight greatest names. A missing folder makes GetFiles throw.
    /// </summary>
    public void reprint(){
        var runtimepath = UnityEngine.Application.dataPath + "/printHistory/ATwo/";
        var dir = new DirectoryInfo(runtimepath);
        int val = 0;
        int slotchecker = 0;
        List<FileInfo> pdfFiles = new List<FileInfo>();
        foreach (var file in dir.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {
            pdfFiles.Add(file);
            if (slotchecker > 7)
            {
                val++;
            }
            slotchecker++;
        }

        if (val > 0)//for name deletion
        {
            for (int i = 0; i < val; i++)
            {
                pdfFiles[i].Delete();
            }
        }
        // The folder is read again after deletion, so files holds at most eight entries, and
        // reprintObj needs at least as many rows. The loop walks files from last to first, so
        // reprintObj[0] gets the greatest name.
        var info = new DirectoryInfo(runtimepath);
        var files = new List<FileInfo>(8);
        foreach (var file in info.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {
            files.Add(file);
        }
        int val1 = 0;
        for (int i = files.Count - 1; i >= 0; i--)
        {
            UnityEngine.Debug.Log(i);
            reprintObj[val1].dataPath = files[i].DirectoryName + '/' + files[i].Name;
            // Rows whose names contain "rep" or "del" are listed but cannot be pressed. The suffix
            // that ReprintButton adds contains "rep", so a reprinted receipt cannot be picked from
            // this list again.
            if (files[i].Name.Contains("rep") || files[i].Name.Contains("del"))
            {
                reprintObj[val1].button.interactable = false;
            }
            else
            {
                reprintObj[val1].button.interactable = true;
            }
            // Drops the four-character ".pdf" and undoes the name encoding from GenerateFile:
            // "12345(3_05(50(.pdf" becomes "12345", "3:05" and "50", each followed by eleven
            // spaces.
            var tempName = files[i].Name.Remove(files[i].Name.Length - 4, 4);
            var newName = tempName.Replace("_", ":");
            newName = newName.Replace("(", "           ");
            reprintObj[val1].textName.text = newName;
            val1++;
        }
    }
    /// <summary>
    /// Clearing CurrentDataPath makes ViewFile do nothing until another row is selected.
    /// </summary>
    public void closePrint()
    {
        CurrentDataPath = null;
        wheelrotation.reprintObj.SetActive(false);
    }
    /// <summary>
    /// Reads the row from the EventSystem's currently selected object, so it has to be called from
    /// that row's button. An object without rePrintTwelve leaves reprintT null, and the next line
    /// then throws.
    /// </summary>
    public void pathSelect(){

        reprintT = EventSystem.current.currentSelectedGameObject.GetComponent<rePrintTwelve>();
        CurrentDataPath = reprintT.dataPath;
        fileName=reprintT.textName.text;

    }
    /// <summary>
    /// The button is disabled before anything else, and only an exception while starting the print
    /// turns it back on. A missing file or a started print therefore leave it disabled. reprintT
    /// must already be set by pathSelect.
    /// </summary>
    public void ReprintButton()
    {
        reprintT.button.interactable=false;
        if (System.IO.File.Exists(CurrentDataPath))
        {
            UnityEngine.Debug.Log("file found");
        }
        else
        {
            UnityEngine.Debug.Log("file not found");
            return;
        }

        try
        {

            ProcessStartInfo info = new ProcessStartInfo();
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Normal;
            // UseShellExecute with the Print verb hands the file to whatever program the system
            // has registered to print PDFs, instead of starting a program directly.
            info.UseShellExecute = true;
            info.FileName = CurrentDataPath;
            info.Verb = "Print";
            // The path is copied into a local so the Exited handler renames the file chosen now,
            // even if CurrentDataPath changes or is cleared before the printing program exits.
            string dataPath = CurrentDataPath;
            Process p = new Process();
            p.StartInfo = info;
            p.Start();
            p.EnableRaisingEvents=true;

            // Runs when the started process exits, on a thread-pool thread rather than Unity's
            // main thread. "X.pdf" becomes "X     reprinted.pdf", which puts "rep" in the name
            // that reprint() checks.
            p.Exited+=(sender,e)=>{

                string tickNumName = dataPath.Remove(dataPath.Length - 4, 4);

                System.IO.File.Move(dataPath,tickNumName+"     reprinted.pdf");
                return;
            };

        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e);
            reprintT.button.interactable=true;
        }
    }
    public void GenerateFile()
    {
          // The name packs ticket number, draw time and points between '(' separators, e.g. ticket
          // 12345 at 3:05 with 50 points gives "12345(3_05(50(.pdf". The "h_mm" format keeps ':'
          // out of the name, since Windows file names cannot hold it, and reprint() turns '_' back
          // into ':'.
          path = (UnityEngine.Application.dataPath + "/printHistory/ATwo/"+wheelrotation.ticketNumprint)+"("+wheelrotation.dateValue5.ToString("h_mm")+"("+wheelrotation.betMoneyTarget.ToString()+"(.pdf";
        using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            // The page is 210 points wide and 800 tall, with 1-point margins on every side.
            Document doc = new Document(new Rectangle(float.Parse("210"), float.Parse("800")), 1, 1, 1, 1);
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);
            doc.Open();
            doc.NewPage();

            iTextSharp.text.Font normalFonts = FontFactory.GetFont("Arial", 8, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            Paragraph para = new Paragraph(string.Format("                        " + loginID.logedId), normalFonts);

            String d = "Draw Time :", drawTime = wheelrotation.nextDrawTime.text,
            e = "        Date: ";
            // Today already has a zero time, so the printed date carries 00:00:00 in the current
            // culture's format.
            System.DateTime date = System.DateTime.Today;
            date = date.Date;

            para = new Paragraph(string.Format(d + drawTime + e + date.ToString()), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format("Ticket Number  : " + wheelrotation.ticketNumprint), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            // Two blank paragraphs leave space between the header lines and the barcode.
            para = new Paragraph(string.Format("                                    "), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("                                    "), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            // barcode
            PdfContentByte cb = writer.DirectContent;
            Barcode128 code128 = new Barcode128();
            code128.TextAlignment = Element.ALIGN_LEFT;
            // The barcode encodes the ticket number as text. CreateImageWithBarcode draws both the
            // bars and the text in black, and the image is placed inline in a left-aligned
            // paragraph.
            code128.Code = (wheelrotation.ticketNumprint).ToString();

            code128.StartStopText = false;
            code128.CodeType = Barcode.EAN13;
            code128.Extended = true;
            iTextSharp.text.Image img = code128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

            para = new Paragraph();
            para.Add(new Chunk(img, 0, 0));
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);



            string c = "DOP    :   ", i = "Retailer ID  : " + loginID.logedId + "    A2B2", dta = "--------------------------------------------------------", name = "Name", q = "Qty", topDashes = "--------------------------------------------------------";
            // The DOP line uses DateTime.Now, the time of printing, while the draw line above uses
            // today's date.
            para = new Paragraph(string.Format(c + System.DateTime.Now.ToString()), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format(i), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format(topDashes), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format(name + "                     " + q), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format(dta), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            iTextSharp.text.Font boldFont = FontFactory.GetFont("Arial", 8, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            // Only bets with Money above zero are printed. The cases differ only in the run of
            // spaces between name and amount, set per index to line up the columns, e.g. index 6
            // gets ten spaces. Indices above 9 add an empty paragraph.
            for (int i2 = 0; i2 < wheelrotation.all.Length; i2++)
            {

                if (wheelrotation.all[i2].Money > 0)
                {
                    para = new Paragraph();
                    switch (i2)
                    {
                        case 0:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                     " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 1:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                     " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 2:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                     " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 3:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                     " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 4:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                 " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 5:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                   " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 6:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "          " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 7:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                         " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 8:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                      " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        case 9:
                            para.Add(new Phrase(wheelrotation.all[i2].names + "                        " + wheelrotation.all[i2].Money.ToString(), boldFont));
                            break;
                        default:
                            break;
                    }
                    para.Alignment = Element.ALIGN_LEFT;
                    doc.Add(para);
                    UnityEngine.Debug.Log("image");
                }
            }

            para = new Paragraph(string.Format("-----------------------------------------------------------"), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format("Points  : " + wheelrotation.betMoneyTarget.ToString()), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format("FOR AMUSEMENT PURPOSE ONLY."), normalFonts);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            // Closing the document writes the PDF out. PrintFiles is called after the using block
            // has closed the stream, so the file is complete and released before the printing
            // program opens it.
            doc.Close();
            writer.Close();
        }
        PrintFiles();
    }
    /// <summary>
    /// Returns without printing when no path has been generated or the file is missing. Disposing
    /// the Process object at the end of the try block frees only this handle; it does not stop the
    /// printing program the shell started.
    /// </summary>
    void PrintFiles()
    {
        UnityEngine.Debug.Log(path);
        if (path == null)
        {
            return;
        }
        if (System.IO.File.Exists(path))
        {
            UnityEngine.Debug.Log("file found");
        }
        else
        {
            UnityEngine.Debug.Log("file not found");
            return;
        }

        try
        {

            ProcessStartInfo info = new ProcessStartInfo();
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Normal;
            info.UseShellExecute = true;
            info.FileName = path;
            info.Verb = "Print";
            using Process p = new Process();
            p.StartInfo = info;
            p.Start();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e);
        }
    }
    /// <summary>
    /// Does nothing until pathSelect has set a path; otherwise it passes the local file path to
    /// Application.OpenURL.
    /// </summary>
    public void ViewFile()
    {
        if (CurrentDataPath != null)
        {
            Application.OpenURL(CurrentDataPath);
        }
    }
}
