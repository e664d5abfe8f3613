using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ExcelDataReader;
using Newtonsoft.Json;

/// <summary>
/// Converts a workbook's first sheet to JSON: an array with one object per row, keyed by the
/// header row's texts, written beside the workbook and added to the import screen's text.
/// </summary>
public class ExcelUtility
{
    private string excelFile;

    public ExcelUtility(string excelFile)
    {
        this.excelFile = excelFile;
    }

    public void ConvertToJsonInMobile(string jsonPath, Encoding encoding)
    {
        // ExcelDataReader's configuration asks for code page 1252 even for .xlsx; on .NET it exists
        // only once the code-page provider is registered.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        List<Dictionary<string, object>> table = new List<Dictionary<string, object>>();

        using(FileStream stream = File.Open(excelFile, FileMode.Open, FileAccess.Read))
        using(IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
        {
            string[] header = null;

            while(reader.Read())
            {
                if(header == null)
                {
                    header = new string[reader.FieldCount];
                    for(int i = 0; i < reader.FieldCount; i++)
                    {
                        header[i] = Convert.ToString(reader.GetValue(i));
                    }
                    continue;
                }

                // Columns without a header text are left out.
                Dictionary<string, object> row = new Dictionary<string, object>();
                for(int i = 0; i < header.Length && i < reader.FieldCount; i++)
                {
                    if(!string.IsNullOrEmpty(header[i]))
                    {
                        row[header[i]] = reader.GetValue(i);
                    }
                }
                table.Add(row);
            }
        }

        string json = JsonConvert.SerializeObject(table, Formatting.Indented);
        File.WriteAllText(jsonPath, json, encoding);
        // The import screen shows ShowShow after the conversion, so the JSON is added to it.
        ImportExcelController.ShowShow += json + "\n";
    }
}
