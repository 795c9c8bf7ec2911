/*
 * Writes each ticket as a small PDF bill in the printHistory/twelve folder, sends it to the
 * printer through the shell Print verb, and runs a reprint panel over the saved bills.
 * GenerateFile builds the bill from the state of wheelrotation and stores its path in path, which
 * PrintFiles then prints. reprint cuts the folder down to the last eight files by name and fills
 * the reprintObj slots. pathSelect must run on a slot click before ReprintButton or ViewFile,
 * because both use the CurrentDataPath and reprintT that it sets. The file name holds ticket, time
 * and points between '(' marks, and reprint turns it back into the slot label.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class print3 : MonoBehaviour
{

    /// <summary>
    /// Full path of the last bill written by GenerateFile; PrintFiles reads it and does nothing
    /// while it is null.
    /// </summary>
    public string path;

    /// <summary>
    /// Source of the ticket data (ticket number, draw time, totals and per-number entries) and
    /// owner of the reprint panel object.
    /// </summary>
    public mainLogicATwo3 wheelrotation;


    /// <summary>
    /// Slots of the reprint panel, filled highest name first by reprint; there must be one slot for
    /// each PDF left after pruning, which is at most eight.
    /// </summary>
    public rePrintTwelve[] reprintObj;

    public long codeDemo;
    private string columns;
    private int noOfAns = 90;
    private string threeGap = "     ";
    private string fourGap = "    ";
    private string fiveGap = " ";

    /// <summary>
    /// Path of the bill picked in the panel, set by pathSelect and cleared by closePrint; ViewFile
    /// and ReprintButton act on it.
    /// </summary>
    public string CurrentDataPath;

    /// <summary>
    /// Label of the picked slot before ReprintButton changes it, so a failed print can put it back.
    /// </summary>
    private string fileName;
    /// <summary>
    /// Slot last picked through pathSelect; ReprintButton uses it without a null check.
    /// </summary>
    public rePrintTwelve reprintT;

    public void reprint()
    {
        //  1.   Delete older than 7 bills
        DirectoryInfo dir = new DirectoryInfo(Application.dataPath + "/printHistory/twelve/");

        // count ends as the number of files beyond the first eight, and l is the running index.
        int count = 0;
        int l = 0;
        List<FileInfo> totalFiles = new List<FileInfo>();

        foreach (var f in dir.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {
            totalFiles.Add(f);
            // Example: with 10 files l runs 0..9 and only l=8 and l=9 add to count, so count=2,
            // the first two names are deleted and eight remain.
            if (l > 7)
            {
                count++;
            }
            l++;
        }
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Deleting from the start of the name order removes the lowest-sorted names and
                // keeps the last eight.
                totalFiles[i].Delete();
            }
        }

        //2.    take 8 bills
        List<FileInfo> newFile = new List<FileInfo>(8);
        // Lists the folder again after deleting, so the list holds only the files that remain.
        foreach (var f in dir.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
        {
            newFile.Add(f);
        }

        count = 0;
        // Walks backwards so the highest name goes into slot 0.
        for (int i = newFile.Count - 1; i >= 0; i--)
        {
            UnityEngine.Debug.Log(i);
            reprintObj[count].dataPath = newFile[i].DirectoryName + "/" + newFile[i].Name;
            // Names holding "rep" or "del" get a disabled button; ReprintButton's rename adds
            // "reprinted", so a reprinted bill shows with its button off the next time the list is
            // built.
            if (newFile[i].Name.Contains("rep") || newFile[i].Name.Contains("del"))
            {
                reprintObj[count].button.interactable = false;
            }
            else
            {
                reprintObj[count].button.interactable = true;
            }
            // Turns the file name back into a label: it drops ".pdf", turns the '_' of the h_mm
            // time into ':' and each '(' into spaces; e.g. "123(3_05(50(.pdf" gives "123", spaces,
            // "3:05", spaces, "50", spaces.
            var str = newFile[i].Name.Substring(0, newFile[i].Name.Length - 4).Replace("_", ":").Replace("(", "                ");
            reprintObj[count].textName.text = str;

            //  3.  Present the names accordingly: time according to twelve clock and if it is done or deleted
            count++;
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
        // Reads the slot from whichever UI object the event system has selected, which is the
        // button just clicked, so this must be wired to a slot's button.
        reprintT = EventSystem.current.currentSelectedGameObject.GetComponent<rePrintTwelve>();
        CurrentDataPath = reprintT.dataPath;
        fileName = reprintT.textName.text;
    }


    public void ReprintButton()
    {
        // Turned off before the file check, so it stays off after the missing-file return and
        // after a successful start; only the catch turns it back on.
        reprintT.button.interactable = false;
        if (File.Exists(CurrentDataPath))
        {
            UnityEngine.Debug.Log("file found");
            reprintT.textName.text = reprintT.textName.text + "(reprinted)";
            UnityEngine.Debug.Log(reprintT.textName.text);
        }
        else
        {
            UnityEngine.Debug.Log("file not found");
            return;
        }

        try
        {
            string dataPath = CurrentDataPath;
            // UseShellExecute with the "Print" verb hands the PDF to the application the system
            // registers for printing PDFs, with no window requested.
            Process proc = new Process()
            {
                StartInfo = {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Normal,
                    UseShellExecute = true,
                    FileName = CurrentDataPath,
                    Verb = "Print"
                }

            };
            proc.Start();
            proc.EnableRaisingEvents = true;
            // When the print process exits, ".pdf" is replaced by "     reprinted.pdf", which
            // reprint later reads as a reprinted bill; the local dataPath keeps this bill's path
            // even if CurrentDataPath changes before the exit.
            proc.Exited += (sender, e) =>
            {
                string str = dataPath.Substring(0, dataPath.Length - 4);
                File.Move(dataPath, str + "     reprinted.pdf");
                return;
            };
        }
        catch (Exception e)
        {
            // If the print could not start, the slot's label and button go back to how they were
            // before the click.
            UnityEngine.Debug.Log(e);
            reprintT.textName.text = fileName;
            reprintT.button.interactable = true;
        }
    }
    //this code generates that copy of bills
    public void GenerateFile()
    {
        // Parts are split by '(' so reprint can turn them into spaced columns; the h_mm format
        // keeps ':', which Windows file names do not allow, out of the name.
        path = Application.dataPath + "/printHistory/twelve/" +
                    wheelrotation.ticketNumprint + "(" +
                    wheelrotation.dateValue5.ToString("h_mm") + "(" +
                    wheelrotation.betMoneyTarget
                    + "(.pdf";
        using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
        {
            // Narrow page of 210 by 800 points with 1-point margins; content that does not fit
            // flows onto further pages.
            Document doc = new Document(new iTextSharp.text.Rectangle(210, 800), 1, 1, 1, 1);
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);
            doc.Open();
            doc.NewPage();
            iTextSharp.text.Font sFont = FontFactory.GetFont("Arial", 8, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            Paragraph para = new Paragraph(string.Format("                        " + loginID.logedId), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            para = new Paragraph(string.Format("Draw Time :" + wheelrotation.nextDrawTime.text + "        "
               + "Date: " + DateTime.Today.Date.ToString()), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("Ticket Number  : " + wheelrotation.ticketNumprint), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("                                    "), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("                                    "), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            // The barcode image is built against the writer's direct content and then placed
            // inline in a paragraph, so it flows with the text.
            PdfContentByte cb = writer.DirectContent;
            Barcode128 barcode128a = new Barcode128();
            barcode128a.TextAlignment = Element.ALIGN_LEFT;
            barcode128a.Code = (wheelrotation.ticketNumprint).ToString();
            barcode128a.StartStopText = false;
            barcode128a.CodeType = Barcode.EAN13;
            barcode128a.Extended = true;

            iTextSharp.text.Image img1 = barcode128a.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
            para = new Paragraph();
            para.Add(new Chunk(img1, 0, 0));
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("DOP    :   " + System.DateTime.Now.ToString()), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format("Retailer ID  : " + loginID.logedId + "    Twelve Numbers"), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format(" ----------------------------------------------------------"), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format("Num       Qty         Num      Qty"), sFont);
            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);
            para = new Paragraph(string.Format(" ----------------------------------------------------------"), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);


            // Keeps only the entries with points, in wheelrotation.all order; these become the
            // body rows.
            List<buttonHoldATwo3> extractedButtonHold = new List<buttonHoldATwo3>();
            int k = 0;
            for (int i = 0; i < wheelrotation.all.Length; i++)
            {
                if (wheelrotation.all[i].Money > 0)
                {
                    extractedButtonHold.Add(wheelrotation.all[i]);
                }
            }
            iTextSharp.text.Font fonts = FontFactory.GetFont("Arial", 9, iTextSharp.text.Font.BOLD, BaseColor.BLACK);
            // Each row shows two entries side by side; with an odd count the last row has one.
            for (int j = 0; j < extractedButtonHold.Count; j += 2)
            {
                    k = j;
                UnityEngine.Debug.Log("why???");
                para = new Paragraph();
                // Spacing is picked from the first entry's points bracket (1000+, 100+, 10+, below
                // 10) and the name lengths, so numbers of different widths line up under the
                // header. Example: names "5" with 20 and "12" with 300 fall in the 10+ bracket
                // with a one-character first name, giving "  5          20           12
                // 300".
                if (extractedButtonHold[k].Money >= 1000)
                {
                    if (k + 1 < extractedButtonHold.Count)
                    {
                        if (extractedButtonHold[k].names.Length < 2)
                        {
                            columns = "  " + extractedButtonHold[k].names + "           " + extractedButtonHold[k].Money.ToString()
                                + "      " + extractedButtonHold[k + 1].names + "         " + extractedButtonHold[k + 1].Money.ToString();
                        }
                        else if (extractedButtonHold[k + 1].names.Length == 2)
                        {
                            columns = extractedButtonHold[k].names + "           " + extractedButtonHold[k].Money.ToString()
                                + "      " + extractedButtonHold[k + 1].names + "         " + extractedButtonHold[k + 1].Money.ToString();
                        }
                    }
                    else
                    {
                        columns = " " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString();

                    }
                }
                else if (extractedButtonHold[k].Money >= 100)
                {
                    if (k + 1 < extractedButtonHold.Count)
                    {
                        if (extractedButtonHold[k].names.Length < 2)
                        {
                            columns = "   " + extractedButtonHold[k].names + "         " + extractedButtonHold[k].Money.ToString()
                                + "         " + extractedButtonHold[k + 1].names + "          " + extractedButtonHold[k + 1].Money.ToString();
                        }
                        else if (extractedButtonHold[k + 1].names.Length == 2)
                        {
                            columns = " " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString()
                                + "      " + extractedButtonHold[k + 1].names + "          " + extractedButtonHold[k + 1].Money.ToString();
                        }
                    }
                    else
                    {

                        columns = "  " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString();
                    }
                }
                else if (extractedButtonHold[k].Money >= 10)
                {
                    if (k + 1 < extractedButtonHold.Count)
                    {
                        if (extractedButtonHold[k].names.Length < 2)
                        {
                            columns = "  " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString()
                                + "           " + extractedButtonHold[k + 1].names + "        " + extractedButtonHold[k + 1].Money.ToString();
                        }
                        else if (extractedButtonHold[k + 1].names.Length == 2)
                        {
                            columns = " " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString()
                                + "          " + extractedButtonHold[k + 1].names + "        " + extractedButtonHold[k + 1].Money.ToString();
                        }
                    }
                    else
                    {
                        columns = " " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString();

                    }
                }

                else
                {
                    if (k + 1 < extractedButtonHold.Count)
                    {
                        if (extractedButtonHold[k].names.Length < 2)
                        {
                            columns = "  " + extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString()
                                + "             " + extractedButtonHold[k + 1].names + "         " + extractedButtonHold[k + 1].Money.ToString();
                        }
                        else if (extractedButtonHold[k + 1].names.Length == 2)
                        {
                            columns = extractedButtonHold[k].names + "          " + extractedButtonHold[k].Money.ToString()
                                + "             " + extractedButtonHold[k + 1].names + "        " + extractedButtonHold[k + 1].Money.ToString();
                        }
                    }
                    else
                    {
                        columns = extractedButtonHold[k].names + "           " + extractedButtonHold[k].Money.ToString();
                    }
                }
                // Body rows use a 9-point font, one size above the header text.
                para.Add(new Phrase(columns, fonts));

                para.Alignment = Element.ALIGN_LEFT;
                doc.Add(para);
                UnityEngine.Debug.Log("image");

            }
            para = new Paragraph(string.Format("-----------------------------------------------------------"), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            // The footer total is wheelrotation.betMoneyTarget, the same value placed in the file
            // name.
            para = new Paragraph(string.Format("Points  : " + wheelrotation.betMoneyTarget.ToString()), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);

            para = new Paragraph(string.Format("FOR AMUSEMENT PURPOSE ONLY."), sFont);

            para.Alignment = Element.ALIGN_LEFT;
            doc.Add(para);




            // The PDF must be complete before PrintFiles hands it to the printer.
            doc.Close();
            writer.Close();
        }
        // Prints the new bill at once, using the path set above.
        PrintFiles();
    }

    //the code prints bills directly
    void PrintFiles()
    {
        UnityEngine.Debug.Log(path);
        // path is null when no bill has been generated yet.
        if (path == null)
        {
            return;
        }
        if (File.Exists(path))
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
            using Process proc = new Process()
            {
                StartInfo = {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Normal,
                    UseShellExecute = true,
                    FileName = path,
                    Verb = "Print"
                }

            };
            // Disposing the Process object at the end of the using only frees the handle; the
            // printing application keeps running.
            proc.Start();
        }
        catch (Exception e)
        {
            // Start failures are only logged, and no message reaches the user.
            UnityEngine.Debug.Log(e);
        }
    }

    public void ViewFile()
    {
        if (CurrentDataPath != null)
        {
            // OpenURL with a file path opens the bill in the system's default PDF viewer.
            Application.OpenURL(CurrentDataPath);
        }
    }

}
