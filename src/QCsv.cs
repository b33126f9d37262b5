using UnityEngine;
using System.Text;
using System.Collections.Generic;
/// <summary>
///  CSV格式解析器 路径:csv路径 名称,, 例如Assets/resources/csv/
/// </summary>
public class QCsv
{
	/// <summary>
	/// Parsed files are cached by name, so each file is read from Resources at most once until
	/// Clear or ClearAll.
	/// </summary>
	static Dictionary<string,string[][]> fileDic = new Dictionary<string, string[][]>();

	static StringBuilder fileNameSB;

	/// <summary>
	/// 根据行列获取指定在值
	/// </summary>
	/// <returns>The read.</returns>
	/// <param name="fileName">文件名 </param>
	/// <param name="rowCnt">行数 Int</param>
	/// <param name="colName">列名 Str</param>
	public static string Read(string fileName,int rowCnt,string colName)
	{
		//二维数组,文件内容
		string[][] content = null;
		//缓存找到
		if (fileDic.ContainsKey (fileName)) 
		{ 
			content = fileDic [fileName]; 
		} 
		//缓存未找到
		else 
		{ 
			// A missing file returns empty and is not cached, so the next call tries to load it
			// again.
			content = ReadFile (fileName); 
			if (content == null)
			{
				Debug.Log(fileName+"not exist");
				return string.Empty;
			}
			fileDic.Add (fileName, content);			
		}

		return GetDataByRowCntAndColName(content,rowCnt,colName);
	}

	/// <summary>
	///根据文件名读取CSV文件
	/// </summary>
	/// <returns>The file.</returns>
	/// <param name="fileName">File name.</param>
	public static string[][] ReadFile(string fileName)
	{

        // Loads from Resources under "csv/", e.g. "csv/level" for fileName "level".
        fileNameSB = new StringBuilder("csv/").Append(fileName);

        TextAsset file = Resources.Load(fileNameSB.ToString(), typeof(TextAsset)) as TextAsset;

		if (null==file)
		{
            Debug.Log(fileName + "not exist");
			return null;
		}

		//回车符分行，逗号分列
        string[] rows = file.text.Split('\r');
		
		string[][] data = new string[rows.Length][];
		
		for (int i = 0; i < rows.Length; i++)
		{
			data[i] = rows[i].Split(',');
		}
		
		return data;
	}

	/// <summary>
	/// 根据行数和列名获取数据返回字符型
	/// </summary>
	/// <param name="file">文件内容</param>
	/// <param name="rowCnt">行数</param>
	/// <param name="colName">列名</param>
	/// <returns></returns>
	public static string GetDataByRowCntAndColName(string[][] file,int rowCnt,string colName)
	{
		
		// Row 0 is the header of column names. Data rows are searched from index 1.
		if (file.Length <= 0)
		{
			return string.Empty;
		}
		
		//行数
		int Rows = file.Length;;
		//列数
        int Col = file[0].Length;

		//取出目标行
        for (int i = 1; i < Rows; i++)
		{
			//目标行行数是指定的行数返回列的数据
            if(file[i][0]== string.Format("\n{0}", rowCnt))
			{
				//取出目标列
				for (int j = 0; j < Col; j++)
				{

                    if(file[0][j]== colName)
                    {
                        return file[i][j];
                    }
				}
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// 预加载文件名方法
	/// </summary>
	public static void LoadFile(string fileName)
	{
		// Dictionary.Add throws if the name is already cached.
		string[][] content = ReadFile (fileName);
		if (content != null)
		{
			fileDic.Add (fileName, content);
		}
	}
		
	/// <summary>
	/// 根据文件名,清除内容
	/// </summary>
	/// <param name="fileName">File name.</param>
	public static void Clear(string fileName)
	{
		if(fileDic.ContainsKey(fileName))
		{
			fileDic.Remove(fileName);
		}
	}
	
	/// <summary>
	/// Clears all contents
	/// </summary>
	public static void ClearAll()
	{
		fileDic.Clear ();
	}

}
