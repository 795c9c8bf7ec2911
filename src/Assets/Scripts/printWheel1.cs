/*
 * Writes a PDF ticket for the current wheel bet, sends it to the operating system's print verb,
 * and manages the saved tickets that can be reprinted or viewed. GenerateFile builds the file from
 * state held on mainLogicATwoWheel1 and passes it to PrintFiles through the path field. reprint
 * trims the wheel history folder to eight PDFs and fills the rePrintTwelve slots. pathSelect must
 * run on a slot click before ReprintButton or ViewFile, because it sets reprintT and
 * CurrentDataPath.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Diagnostics;
using UnityEngine.SceneManagement;
using System;

public class printWheel1 : MonoBehaviour
{
    public string path;
    /// <summary>
    /// Supplies the ticket number, draw time, bet total and per-number bet buttons, and owns the
    /// reprint panel object.
    /// </summary>
    public mainLogicATwoWheel1 wheelrotation;
  
    public long codeDemo;
    string columns;
    public string CurrentDataPath;
    /// <summary>
    /// Holds one slot per listed PDF, filled by reprint from the last name down.
    /// </summary>
    public rePrintTwelve[] reprintObj;
    string fileName;
    rePrintTwelve reprintT;
    private int noOfAns = 90;
    string threeGap = "     ";
    string fourGap = "    ";
    string fiveGap = " ";
    void Start()
    {

    }

    public void reprint()
    {
         DirectoryInfo info1 = new DirectoryInfo(Application.dataPath + "/printHistory/wheel/");
            // x counts files beyond the first eight, and a is the running index.
            int x = 0, a = 0;
            List<FileInfo> j1 = new List<FileInfo>();
            foreach (FileInfo file in info1.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
            {
                j1.Add(file);
                // Each file from the ninth on adds one to x, so x ends as the file count minus
                // eight, or zero. For example, 11 files give x = 3.
                if (a > 7)
                {
                    x++;
                }
                a++;
            }
            if (x > 0)
            {
                // Deletes the first x names in ordinal order and keeps the last eight; with 11
                // files, indexes 0 to 2 are removed.
                for (int y = 0; y < x; y++)
                {
                    j1[y].Delete();
                }
            }

            List<FileInfo> info = new List<FileInfo>(8);
            foreach (FileInfo file in info1.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
            {
                info.Add(file);
            }
            x = 0;
            // Walks down from the highest name, so slot 0 gets the last name in ordinal order.
            for (int h = info.Count - 1; h >= 0; h--)
            {

                print(h);
                reprintObj[x].dataPath = info[h].DirectoryName + "/" + info[h].Name;
                // ReprintButton renames printed files to end in "reprinted", which contains "rep",
                // so a ticket can be reprinted from this list only once. Names containing "del"
                // are locked as well.
                if (info[h].Name.Contains("rep") || info[h].Name.Contains("del"))
                {
                    reprintObj[x].button.interactable = false;
                }
                else
                {
                    reprintObj[x].button.interactable = true;
                }
                // Turns the file name back into display text: it drops ".pdf", restores the colon
                // of the h_mm time and replaces each "(" with eleven spaces. For example,
                // 123(4_05(50(.pdf becomes 123, 4:05 and 50 separated by those spaces.
                string Nameofreprint = info[h].Name.Substring(0, info[h].Name.Length - 4).Replace("_",":").Replace("(","           ");
                reprintObj[x].textName.text = Nameofreprint;
                x++;
            }
    }

    public void closePrint()
    {
        // Clearing the path makes ViewFile do nothing until another slot is picked.
        CurrentDataPath = null;
        wheelrotation.reprintObj.SetActive(false);

    }
    public void pathSelect()
    {
        // Reads the slot from the object the EventSystem has selected, so this must be called from
        // that slot's button click.
        reprintT = EventSystem.current.currentSelectedGameObject.GetComponent<rePrintTwelve>();
        CurrentDataPath = reprintT.dataPath;
        fileName = reprintT.textName.text;

    }
    public void ReprintButton()
    {

        // Requires pathSelect to have run first, since reprintT is set only there.
        reprintT.button.interactable = false;

        if (File.Exists(CurrentDataPath))
        {
            print("file found");
        }
        else
        {
            print("file not found");
            return;
        }
        try
        {
            // Copied to a local so the exit handler renames the file that was printed, even if
            // CurrentDataPath changes afterwards.
            string printedPath = CurrentDataPath;
            Process printProcess = new Process();

            // UseShellExecute with the Print verb hands the PDF to whichever application the
            // system registers for printing that file type.
            printProcess.StartInfo = new ProcessStartInfo()
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Normal,
                UseShellExecute = true,
                FileName = printedPath,
                Verb = "Print"
            };
            // Without this setting, Exited is never raised.
            printProcess.EnableRaisingEvents = true;
            printProcess.Exited += new System.EventHandler((sender, e) =>
            {
                // Once the print process exits, inserts "  reprinted" before the extension; the
                // "rep" in it locks this entry the next time reprint runs.
                string a = printedPath.Substring(0, printedPath.Length - 4);
                File.Move(printedPath, a + "  reprinted.pdf");
                return;
            });
            printProcess.Start();
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log(ex);
        }
       
    }

    public void GenerateFile()
    {

        //Initaiting object of Document class .Setting pagesize.  
        path = Application.dataPath + "/printHistory/wheel/" + wheelrotation.ticketNumprint + "(" + wheelrotation.dateValue5.ToString("h_mm") + "(" + wheelrotation.betMoneyTarget.ToString() + "(.pdf";
        // The name joins ticket number, 12-hour draw time and bet total with "(", the format
        // reprint decodes. FileMode.Create overwrites any existing file with the same name.
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            Rectangle A5 = new Rectangle(210, 800);
            Document document = new Document(A5, 1, 1, 1, 1);

            PdfWriter writer = PdfWriter.GetInstance(document, fs);

            //Open this document for writing text  
             document.Open();

        document.NewPage();
        iTextSharp.text.Font helvetica10 = iTextSharp.text.FontFactory.GetFont("Arial", 8, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);
        iTextSharp.text.Font helvetica12 = iTextSharp.text.FontFactory.GetFont("Arial", 10, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);


        

        Paragraph lp1 = new Paragraph(string.Format("Draw Time :" + wheelrotation.nextDrawText.text + $"        Date: {System.DateTime.Today.Date.ToString("d")}"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            lp1 = new Paragraph(string.Format("Ticket Number  : 2W" + wheelrotation.ticketNumprint), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);

            lp1 = new Paragraph(string.Format("                                    "), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            lp1 = new Paragraph(string.Format("                                    "), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);





            PdfContentByte cb = writer.DirectContent;

            // The barcode carries the same "2W"-prefixed ticket number printed above it, with bars
            // and text drawn in black.
            Barcode128 code128 = new Barcode128();
            code128.TextAlignment = Element.ALIGN_LEFT;
            code128.Code = "2W" + wheelrotation.ticketNumprint;
            code128.StartStopText = false;
            code128.CodeType = Barcode.EAN13;
            code128.Extended = true;
            iTextSharp.text.Image img = code128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
            lp1 = new Paragraph();
            lp1.Add(new Chunk(img, 0, 0));
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);

            string a = "DOP    :   ";

            lp1 = new Paragraph(string.Format(a + System.DateTime.Now), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            // logedId is the static login name that loginID sets.
            lp1 = new Paragraph(string.Format("Retailer ID  : " + loginID.logedId + $"    Wheel Game"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);

            lp1 = new Paragraph(string.Format("-----------------------------------------------------------"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            lp1 = new Paragraph(string.Format(" Num     Qty      "), helvetica12);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            lp1 = new Paragraph(string.Format("-----------------------------------------------------------"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);


            List<buttonHoldATwoWheel1> buttonHit = new List<buttonHoldATwoWheel1>();
            // Only numbers with a positive bet get a row, and rows keep the order of
            // wheelrotation.all.
            for (int i = 0; i < wheelrotation.all.Length; i++)
            {
                if (wheelrotation.all[i].Money > 0)
                {
                    buttonHit.Add(wheelrotation.all[i]);
                }
            }
            iTextSharp.text.Font helvetica13 = iTextSharp.text.FontFactory.GetFont("Arial",
                               9, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.BLACK);
            for (int i = 0; i < buttonHit.Count; ++i)
            {
                UnityEngine.Debug.Log("why???");
                lp1 = new Paragraph();

                // Each row shows the number's label and then its bet, padded to sit under the Num
                // and Qty headings.
                columns = "       " + buttonHit[i].names + "        "+ buttonHit[i].Money.ToString();

                lp1.Add(new Phrase(columns, helvetica13));
                lp1.Alignment = Element.ALIGN_LEFT;
                document.Add(lp1);
                UnityEngine.Debug.Log("image");
            }

            lp1 = new Paragraph(string.Format("-----------------------------------------------------------"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            // Prints betMoneyTarget as the wheel logic holds it, rather than a sum of the rows
            // above.
            lp1 = new Paragraph(string.Format("Qty : " + wheelrotation.betMoneyTarget.ToString()), helvetica12);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);
            lp1 = new Paragraph(string.Format("-----------------------------------------------------------"), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);


            lp1 = new Paragraph(string.Format("FOR AMUSEMENT PURPOSE ONLY."), helvetica10);
            lp1.Alignment = Element.ALIGN_LEFT;
            document.Add(lp1);


            document.Close();
            writer.Close();
        }
        // Printing starts only after the using block has disposed the stream, so the finished file
        // is on disk.
        PrintFiles();
    }






    /// <summary>
    /// Returns without action if no file has been generated yet or the file is missing; a failure
    /// to launch is only logged.
    /// </summary>
    private void PrintFiles()
    {
        UnityEngine.Debug.Log(path);
        if (path == null)
        {
            return;
        }
        if (File.Exists(path))
        {
            print("file found");
        }
        else
        {
            print("file not found");
            return;
        }
        Process printProcess = new Process();
       
       {
            printProcess.StartInfo = new ProcessStartInfo()
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Normal,
                UseShellExecute = true,
                FileName = path,
                Verb = "Print"
            };
       }
        try
        {
            printProcess.Start();
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.Log(e);
        }
      
    }

    public void ViewFile()
    {
        if (CurrentDataPath != null)
        {
            // A local path passed to OpenURL opens the PDF in the system's default viewer.
            Application.OpenURL(CurrentDataPath);
        }
    }
}
