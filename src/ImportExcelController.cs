/*
 * Copies bundled JSON seed files from StreamingAssets into persistentDataPath at Start. It then
 * offers loaders that read a JSON stage list, read an XML file named in the view, or convert an
 * xlsx workbook, each showing text through ImportExcelView. The JSON and XML loaders append to the
 * static ShowShow string before showing it, so output from successive calls accumulates.
 * LoadJsonFromPersistentDataPath relies on the copy made by InitExcelTools having run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using Newtonsoft.Json;

using UnityEngine;

[RequireComponent(typeof(ImportExcelView))]
public class ImportExcelController : Singleton<ImportExcelController>
{
    private static ImportExcelController instance;

    public static string ShowShow = string.Empty;

    public ImportExcelView View;
    /// <summary>
    /// Workbook paths to convert; rebuilt with one entry on each ConvertExcelAndShow call.
    /// </summary>
    private static List<string> excelList;

    private void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        this.InitExcelTools();
    }

    public void InitExcelTools()
    {
        excelList = new List<string>();
        // Copies seed files so LoadJsonFromPersistentDataPath finds InputStagePresentData.json.
        this.MoveFileToPersistentDataPath("InputStagePresentData.json");
        this.MoveFileToPersistentDataPath("InputUnitData.json");
    }

    /// <summary>
    /// 讀取指定 Json 檔案。
    /// </summary>
    public void LoadJsonFromPersistentDataPath()
    {
        string name = "InputStagePresentData";
        string path = Path.Combine(Application.persistentDataPath, name + ".json");
        using(StreamReader reader = new StreamReader(path))
        {
            string json = reader.ReadToEnd();
            List<ClearStageData> ClearStage = JsonConvert.DeserializeObject<List<ClearStageData>>(json);

            foreach(var stage in ClearStage)
            {
                // Appends each stage's Stage value on its own line.
                ShowShow += string.Empty + stage.Stage + "\n";
            }

            this.View.ShowText(ShowShow);
        }
    }

    /// <summary>
    /// 讀取指定 XML 檔案。
    /// </summary>
    public void LoadXmlFromPersistentDataPath()
    {
        string name = this.View.GetFiLeName();
        string path = Path.Combine(Application.persistentDataPath, name + ".xml");

        XmlDocument xmlDoc = new XmlDocument();
        // Disables external resolution so DTDs or entities referenced by the file are not fetched.
        xmlDoc.XmlResolver = null;

        // If the file is missing the document stays empty, no Table is found and the current text
        // is shown unchanged.
        if(File.Exists(path))
        {
            xmlDoc.LoadXml(File.ReadAllText(path));
        }

        XmlNodeList nodeListTable = xmlDoc.GetElementsByTagName("Table");

        // Walks Table elements, their children, then grandchildren, so a Table holding a Row that
        // holds a Cell with text A appends A and a newline.
        foreach(XmlNode node in nodeListTable)
        {
            XmlNodeList nodeListChildren = node.ChildNodes;

            foreach(XmlNode innode in nodeListChildren)
            {
                XmlNodeList lastList = innode.ChildNodes;

                foreach(XmlNode last in lastList)
                {
                    ShowShow += last.InnerText + "\n";
                }
            }
        }

        this.View.ShowText(ShowShow);
    }

    /// <summary>
    /// 將 StreamingAssets 中的檔案複製到 persistentDataPath（已存在則不覆蓋）
    /// </summary>
    public void MoveFileToPersistentDataPath(string fileName)
    {
        string path = Path.Combine(this.GetStreamingAssetsPath(), fileName);

        WWW file = new WWW(path);

        // Blocks the calling frame until the read finishes, so the copy is done before the method
        // returns.
        while(!file.isDone) { }  // 等待完成

        string persistent = Path.Combine(Application.persistentDataPath, fileName);

        if(string.IsNullOrEmpty(file.error))
        {
            // An existing copy is kept, so files already in persistentDataPath are not overwritten
            // by the bundled version.
            if(!File.Exists(persistent))  // 如果不存在 找存在的路徑 在存檔
            {
                System.IO.File.WriteAllBytes(persistent, file.bytes);
            }
        }
        else
        {
            // On a read error only the message is logged and nothing is written.
            Debug.LogError(file.error);
        }
    }

    private string GetStreamingAssetsPath()
    {
        return Application.streamingAssetsPath;
    }

    /// <summary>
    /// 將Excel轉換成Json 並且輸出到螢幕
    /// </summary>
    public void ConvertExcelAndShow()
    {
        // Still null when InitExcelTools has not yet run.
        if(excelList == null)
        {
            excelList = new List<string>();
        }

        // Cleared and refilled with one path, so the loop converts a single workbook.
        excelList.Clear();
        string path = Path.Combine(Application.persistentDataPath, "UserLevel.xlsx");
        excelList.Add(path);

        foreach(var item in excelList)
        {
            string InputExcelPath = item; 
            ExcelUtility excelUtility = new ExcelUtility(InputExcelPath);

            Encoding code = null;

            code = Encoding.GetEncoding("utf-8");
            string fileName = string.Empty;
            // Output goes beside the input, so .../UserLevel.xlsx becomes .../UserLevel.json.
            fileName = InputExcelPath.Replace(".xlsx", ".json");
            excelUtility.ConvertToJsonInMobile(fileName, code);
        }

        this.View.ShowText(ShowShow);
    }
}
