/*
 * Writes bet tickets as narrow PDFs, sends them to the system print verb, and keeps a reprint
 * history. Each method reads from whichever wheel is assigned: wheelrotation when it is not null,
 * otherwise webWheel. A sceneName of "newWheel" selects the luckyWheel folder and the "2L" ticket
 * prefix; any other name selects the sorat folder and "2S". GenerateFile writes the ticket to path
 * and then calls PrintFiles. reprint trims the history folder and fills the rePrintTwelve slots.
 * pathSelect must run before ReprintButton or ViewFile, because it sets reprintT and
 * CurrentDataPath.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


public class printSorat : MonoBehaviour
{  
    public string path;
    public wheelRotation wheelrotation;
    public webglDoubleWheel webWheel;

    public long codeDemo;

    private int noOfAns;

    public string CurrentDataPath;
    public rePrintTwelve[] reprintObj;


    string fileName;
    rePrintTwelve reprintT;

    private string threeGap = "     ";
    private string fourGap = "    ";
    private string fiveGap = " ";

    public void reprint()
    {
    
    string dataPath = "";
    
    // The history folder follows the same sceneName rule that GenerateFile uses when it saves.
    if((wheelrotation != null ? wheelrotation.sceneName : webWheel.sceneName) != "newWheel"){
         dataPath = Application.dataPath+ "/printHistory/sorat/";
    }
    else{
        dataPath = Application.dataPath + "/printHistory/luckyWheel/";
    }

    DirectoryInfo dirData = new DirectoryInfo(dataPath);


    int deleteCounter = 0;

    int count = 0;
    List<FileInfo> names = new List<FileInfo>();
    

    // Files are sorted by ordinal name, and each file after the eighth raises deleteCounter.
    // Example: 10 files give count values 8 and 9 above 7, so deleteCounter is 2 and names[0] and
    // names[1] are deleted, the two lowest names, leaving the last eight.
    foreach( var file in dirData.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
    {
        names.Add(file);
        if(count > 7){
           deleteCounter ++; 
        }
        count++;

    }
    
    if(deleteCounter > 0){
    for(int i = 0; i < deleteCounter; i++){
        names[i].Delete();
    }
    }


    List<FileInfo> listNames = new List<FileInfo>(8);

    // Lists the folder again so the deleted files are no longer counted.
    foreach( var file in dirData.GetFiles("*.pdf").OrderBy(n => n.Name, StringComparer.Ordinal)) // in name order, as Windows lists them
    {
        listNames.Add(file);
    }

    int loopHelp = 0;
    
    // Walks from the highest name down, so slot 0 shows the last file in name order; reprintObj
    // needs at least as many slots as remaining files.
    for(int i = listNames.Count -1; i>= 0; i--){
        UnityEngine.Debug.Log(i);
        reprintObj[loopHelp].dataPath = (listNames[i].DirectoryName + "/" + listNames[i].Name);
        
        // ReprintButton renames a printed file to end in "  reprinted.pdf", which contains "rep",
        // so a reprinted ticket shows with its button disabled.
        if(listNames[i].Name.Contains("rep") || listNames[i].Name.Contains("del")){
        reprintObj[loopHelp].button.interactable = false;
        }
        else
        {
            reprintObj[loopHelp].button.interactable = true;
        }

          // Drops ".pdf", turns the saved h_mm time back into h:mm and turns each "(" into spaces.
          // Example: "123(4_05(50(.pdf" becomes "123", then 4:05, then 50, each followed by a wide
          // gap.
          string fileName = listNames[i].Name.Substring(0, listNames[i].Name.Length - 4).Replace("_",":").Replace("(","             ");

        
        
            reprintObj[loopHelp].textName.text = fileName;
         
          
            
            loopHelp++;
        
    }

    }

      
        /// <summary>
        /// Clearing CurrentDataPath makes ViewFile do nothing until another slot is selected.
        /// </summary>
        public void closePrint(){

            CurrentDataPath = null;
            (wheelrotation != null ? wheelrotation.reprintObj : webWheel.reprintObj).SetActive(false);
        }

        /// <summary>
        /// Reads the slot from the currently selected UI object, so it only works when called from
        /// a slot's own button click.
        /// </summary>
        public void pathSelect(){
            reprintT = EventSystem.current.currentSelectedGameObject.GetComponent<rePrintTwelve>();
            CurrentDataPath = reprintT.dataPath;
            fileName = reprintT.textName.text;
        }

        /// <summary>
        /// The button is disabled before the file check, so a slot whose file is missing is
        /// disabled too.
        /// </summary>
        public void ReprintButton(){


            reprintT.button.interactable = false;
        if (File.Exists(CurrentDataPath))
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
                // Captured in a local so the exit handler renames the file chosen at click time,
                // even if CurrentDataPath changes meanwhile.
                string printedPath = CurrentDataPath;
                Process p = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Normal,
                        UseShellExecute = true,
                        FileName = CurrentDataPath,
                        Verb = "Print"
                    }
                };
                p.Start();
                // When the print process exits, its file is renamed by replacing the last four
                // characters, ".pdf", with "  reprinted.pdf"; "a(.pdf" becomes "a(
                // reprinted.pdf".
                p.EnableRaisingEvents = true;
                p.Exited += (sender,e)=>{

                    string help = printedPath.Substring(0,(printedPath.Length)-4);

                    File.Move(printedPath, help + "  reprinted.pdf");
                
                };
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
            }
        }



        public void GenerateFile(){
            // These values come from the same assigned wheel, chosen by the null check.
            string sceneName = wheelrotation != null ? wheelrotation.sceneName : webWheel.sceneName;
            string prevTransaction = wheelrotation != null ? wheelrotation.prevTransaction.text : webWheel.ticketNumprint;
            DateTime dateValue5 = wheelrotation != null ? wheelrotation.dateValue5 : webWheel.dateValue5;
            float betMoney = wheelrotation != null ? wheelrotation.betMoney : webWheel.betMoney;
            moneyClass[] moneyclass = wheelrotation != null ? wheelrotation.moneyclass : webWheel.moneyclass;
            if(sceneName != "newWheel"){
            // The file name is transaction, time, then bet money, each followed by "(", for
            // example "123(4_05(50(.pdf"; reprint later reads this pattern back.
            path = Application.dataPath + "/printHistory/sorat/" + prevTransaction + "(" + dateValue5.ToString("h_mm") + "(" + betMoney.ToString() + "(" + ".pdf";
            }
            else{
                path = Application.dataPath + "/printHistory/luckyWheel/" + prevTransaction + "(" + dateValue5.ToString("h_mm") + "(" + betMoney.ToString() + "(" + ".pdf";
            }
            // OpenOrCreate opens an existing file of the same name instead of failing.
            using (FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
            {

                // A page 210 points wide and 800 tall with 1-point margins, shaped like a receipt
                // strip.
                Document doc = new Document(new iTextSharp.text.Rectangle(210, 800), 1, 1, 1, 1);

                PdfWriter writer = PdfWriter.GetInstance(doc, stream);
                
                doc.Open();
                doc.NewPage();

        iTextSharp.text.Font times = FontFactory.GetFont("Arial" , 8,iTextSharp.text.Font.BOLD , BaseColor.BLACK); 

        iTextSharp.text.Font helv = FontFactory.GetFont("Arial" , 10,iTextSharp.text.Font.BOLD , BaseColor.BLACK); 

            // The first line is loginPanel.logedId, or empty when it is null.
            Paragraph userId = new Paragraph(string.Format(loginPanel.logedId ?? ""), times);
            userId.Alignment = Element.ALIGN_LEFT;
            doc.Add(userId);

              Paragraph headerBetween = new Paragraph(string.Format("---------------------------------------------------------------------"), times);
            headerBetween.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween);
            
            headerBetween.Alignment = Element.ALIGN_LEFT;
             
            string DrawT = "Draw Time :";
            string drawId = wheelrotation != null ? wheelrotation.currentdrawid.text : webWheel.nextDraw.text;
            string date1 = "        Date: ";
            
             // The draw id comes from the wheel; the date is today in the current culture's short
             // date format.
             Paragraph date = new Paragraph(string.Format(DrawT + drawId +date1 + System.DateTime.Today.Date.ToString("d")), times);
            date.Alignment = Element.ALIGN_LEFT;
             doc.Add(date);
        
            if(sceneName != "newWheel"){
             // The ticket number is the scene prefix plus the transaction, the same text the
             // barcode below encodes.
             Paragraph toketNo = new Paragraph(string.Format("Ticket Number  : 2S" + prevTransaction), times);
            toketNo.Alignment = Element.ALIGN_LEFT;
             doc.Add(toketNo);
            }
            else
            {
                Paragraph toketNo = new Paragraph(string.Format("Ticket Number  : 2L" + prevTransaction), times);
            toketNo.Alignment = Element.ALIGN_LEFT;
             doc.Add(toketNo);
            }
            
          Paragraph pargap1 = new Paragraph(string.Format("                                    "), times);
            pargap1.Alignment = Element.ALIGN_LEFT;
             doc.Add(pargap1);
           
            Paragraph pargap2 = new Paragraph(string.Format("                                    "), times);
            pargap2.Alignment = Element.ALIGN_LEFT;
             doc.Add(pargap2);
            
            PdfContentByte cb = writer.DirectContent;

            Barcode128 code128 = new Barcode128();

            code128.TextAlignment = Element.ALIGN_LEFT;
            

            if(sceneName != "newWheel")
                code128.Code = "2S" +  prevTransaction;

            else
             code128.Code = "2L" +  prevTransaction;

            code128.StartStopText = false;
            code128.CodeType = Barcode.EAN13;
            code128.Extended = true;
            // The bars and the printed text are both drawn in black.
            iTextSharp.text.Image code128Image = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
            Paragraph bars = new Paragraph();
            bars.Add(new Chunk(code128Image, 0, 0));
              bars.Alignment = Element.ALIGN_LEFT;
            doc.Add(bars);
      

            string DoP = "DOP    :   ";
            // The date of print is the current local date and time.
            Paragraph DopTime = new Paragraph(string.Format(DoP + System.DateTime.Now.ToString()), times);
            DopTime.Alignment = Element.ALIGN_LEFT;
             doc.Add(DopTime);

              // The retailer line reads loginID.logedId, while the top line reads
              // loginPanel.logedId.
              Paragraph retId = new Paragraph(string.Format("Retailer ID  : " + loginID.logedId), times);
            retId.Alignment = Element.ALIGN_LEFT;
             doc.Add(retId);
           
            Paragraph headerBetween2 = new Paragraph(string.Format(" ----------------------------------------------------------"), times);
            headerBetween2.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween2);

            if(sceneName != "newWheel"){
                 Paragraph name1 = new Paragraph(string.Format(" Name                 Qty       " ), helv);
            name1.Alignment = Element.ALIGN_LEFT;
             doc.Add(name1);
            }
            else{
                Paragraph name1 = new Paragraph(string.Format(" Name       Qty      " ), helv);
            name1.Alignment = Element.ALIGN_LEFT;
             doc.Add(name1);
            }
           
             Paragraph headerBetween3 = new Paragraph(string.Format("  ----------------------------------------------------------"), times);
            headerBetween3.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween3);

             Paragraph downyGap = new Paragraph(string.Format("                             "), times);
            downyGap.Alignment = Element.ALIGN_LEFT;
             doc.Add(downyGap);
           
            iTextSharp.text.Font imFont = FontFactory.GetFont("Arial" , 10,iTextSharp.text.Font.BOLD , BaseColor.BLACK); 

                //image code pdf
            for(int i = 0; i < moneyclass.Length; i ++){  

                if(moneyclass[i].money > 0){

                     Paragraph headerBetween4 = new Paragraph(string.Format(""), times);
            headerBetween4.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween4);

                if(sceneName != "newWheel"){
                iTextSharp.text.Image imgMain = iTextSharp.text.Image.GetInstance(Application.dataPath+ "/Sprites/Print_sprites/" + i + ".png");
                imgMain.ScaleToFit(70f,70f);
            
            Paragraph imCode = new Paragraph();
            imCode.Add(new Chunk(imgMain, 0, 0));
            imCode.Add(new Phrase("    " + moneyclass[i].money.ToString(),imFont));
            imCode.Alignment = Element.ALIGN_LEFT;
            doc.Add(imCode);
        
           
                }
                else{
                    iTextSharp.text.Image imgMain = iTextSharp.text.Image.GetInstance(Application.dataPath+ "/Sprites/PrintM/" + i + ".jpg");
                imgMain.ScaleToFit(40f,40f);
            
            Paragraph imCode = new Paragraph();
            imCode.Add(new Chunk(imgMain, 0, 0));
            imCode.Add(new Phrase("    " + moneyclass[i].money.ToString(),imFont));
            imCode.Alignment = Element.ALIGN_LEFT;
            doc.Add(imCode);
                }
        
                    // The spacer is skipped only after the last array index, so it still appears
                    // after the last printed bet when later entries are zero.
                    if(i != moneyclass.Length - 1){
             Paragraph downyGap1 = new Paragraph(string.Format("                             "), times);
            downyGap1.Alignment = Element.ALIGN_LEFT;
             doc.Add(downyGap1);
                    }
                }
                    
                }
                
               
                Paragraph headerBetween5 = new Paragraph(string.Format(" -----------------------------------------------------------"), times);
            headerBetween5.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween5);
           
            // The quantity line shows the wheel's betMoney total.
            Paragraph qty = new Paragraph(string.Format("Qty : " + betMoney.ToString() ), helv);
            qty.Alignment = Element.ALIGN_LEFT;
             doc.Add(qty);
           
            Paragraph headerBetween6 = new Paragraph(string.Format(" -----------------------------------------------------------"), times);
            headerBetween6.Alignment = Element.ALIGN_LEFT;
             doc.Add(headerBetween6);
            
            Paragraph freeline = new Paragraph(string.Format("FOR AMUSEMENT PURPOSE ONLY." ), times);

            freeline.Alignment = Element.ALIGN_LEFT;
             doc.Add(freeline);

            // Closing the document finishes the PDF, and the using block then disposes the stream.
            doc.Close();
            writer.Close();

    }
    // Runs after the using block so the file is fully written and closed before it is printed.
    PrintFiles();
        }

        
        /// <summary>
        /// Sends path to the shell Print verb and does not wait for printing; a null path or
        /// missing file only returns, and start failures are only logged.
        /// </summary>
        void PrintFiles()
        {
        UnityEngine.Debug.Log(path);
        if (path == null)
            return;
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
                Process p = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Normal,
                        UseShellExecute = true,
                        FileName = path,
                        Verb = "Print"
                    }
                };
                p.Start();
                
            }
            
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
            }
        }
        
        /// <summary>
        /// Opens the selected ticket with the system's default handler.
        /// </summary>
        public void ViewFile()
        {
            if(CurrentDataPath != null)
                Application.OpenURL(CurrentDataPath);
        }

}
