/*
 * A singleton loads the game's tables from JSON on startup: enemy stage, stage present, unit, unit
 * level and trap data. Start first empties Application.persistentDataPath. Then, for each table,
 * it copies the JSON file from StreamingAssets into that directory and deserializes it with
 * Json.NET into a public list. The lookup methods scan those lists linearly and return null or
 * zero when nothing matches, so they give results only after Start has filled the lists.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class LoadJsonGameData : Singleton<LoadJsonGameData>
{
	//InputEnemyStageData
	public List<EnemyStageData> ListEnemyStage = new List<EnemyStageData>();
	public List<ClearStageData> ListStagePresent = new List<ClearStageData>();
	 
	public List<UnitData> ListUnitData = new List<UnitData>();
	public List<LevelUnitData> ListLevelUnitData = new List<LevelUnitData>();
	public List<TrapData> ListTrapData = new List<TrapData>();

	private void Awake() {
		base.Awake();
    }
	// Use this for initialization
	void Start () {
		// Deletion must come first. The copy step skips files that already exist, so wiping the
		// directory makes every launch re-copy the bundled JSON.
		DeleteFileDataInPersistentDataPath();
		GetDataFromInputEnemyData();
		GetDataFromInputStagePresentData();
		GetDataFromInputUnitData();
		GetDataFromInputLevelUnitData();
		GetDataFromInputTrapData();
	}

	void DeleteFileDataInPersistentDataPath()
	{
		string path = Application.persistentDataPath;
		DirectoryInfo dir = new DirectoryInfo(path);
		Empty(dir);
	}

	private void Empty(DirectoryInfo directory)
	{
		// Deletes top-level files, then each subdirectory recursively; the persistent directory
		// itself is kept.
		foreach (FileInfo file in directory.GetFiles()) file.Delete();
		foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true);
	}

	public void GetDataFromInputEnemyData()
	{
		bool isSuccessfull = MoveFileToPersistentDataPath("InputEnemyStageData.json");
		// MoveFileToPersistentDataPath returns true on every path, so this loop exits at once.
		while (!isSuccessfull)
		{
			
		}
		LoadEnemyStageDataFromPersistentDataPath("InputEnemyStageData.json");
	}
	public void LoadEnemyStageDataFromPersistentDataPath(string fileName)
	{
		// Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
		string filePath = Path.Combine(Application.persistentDataPath, fileName);
		using (StreamReader reader = new StreamReader(filePath))
		{
			string json = reader.ReadToEnd();
			// Replaces the whole list with the parsed content rather than appending to it.
			ListEnemyStage = JsonConvert.DeserializeObject<List<EnemyStageData>>(json);
		}
	}

	public void GetDataFromInputTrapData()
	{
		bool isSuccessfull = MoveFileToPersistentDataPath("InputTrapData.json");
		while (!isSuccessfull)
		{
			
		}
		LoadTrapDataFromPersistentDataPath("InputTrapData.json");
	}
	public void LoadTrapDataFromPersistentDataPath(string fileName)
	{
		// Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
		string filePath = Path.Combine(Application.persistentDataPath, fileName);
		using (StreamReader reader = new StreamReader(filePath))
		{
			string json = reader.ReadToEnd();
			ListTrapData = JsonConvert.DeserializeObject<List<TrapData>>(json);
		}
	}
	
	
	
	//InputStagePresentData
	public void GetDataFromInputStagePresentData()
	{
		bool isSuccessfull = MoveFileToPersistentDataPath("InputStagePresentData.json");
		while (!isSuccessfull)
		{
			
		}
		LoadStagePresentDataFromPersistentDataPath("InputStagePresentData.json");
	}

	public void LoadStagePresentDataFromPersistentDataPath(string fileName)
	{
		// Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
		string filePath = Path.Combine(Application.persistentDataPath, fileName);
		using (StreamReader reader = new StreamReader(filePath))
		{
			string json = reader.ReadToEnd();
			ListStagePresent = JsonConvert.DeserializeObject<List<ClearStageData>>(json);
		}
	}
	
	//InputUnitData
	public void GetDataFromInputUnitData()
	{
		bool isSuccessfull = MoveFileToPersistentDataPath("InputUnitData.json");
		while (!isSuccessfull)
		{
			
		}
		LoadUnitDataFromPersistentDataPath("InputUnitData.json");
	}

	/// <summary>
	/// Returns the first entry whose Stage and Scene both match, or null if none does.
	/// </summary>
	public ClearStageData GetStageClear(int stageID, int sceneID) {
		for (int i = 0; i < ListStagePresent.Count; i++) {
			if(ListStagePresent[i].Stage == stageID && ListStagePresent[i].Scene == sceneID) {
				return ListStagePresent[i];
			}
		}
		return null;
    }
	public void LoadUnitDataFromPersistentDataPath(string fileName)
	{
		// Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
		string filePath = Path.Combine(Application.persistentDataPath, fileName);
		using (StreamReader reader = new StreamReader(filePath))
		{
			string json = reader.ReadToEnd();
			ListUnitData = JsonConvert.DeserializeObject<List<UnitData>>(json);
		}
	}
	
	//InputLevelUnitData
	public void GetDataFromInputLevelUnitData()
	{
		bool isSuccessfull = MoveFileToPersistentDataPath("InputLevelUnitData.json");
		while (!isSuccessfull)
		{
			
		}
		LoadLevelUnitDataFromPersistentDataPath("InputLevelUnitData.json");
	}

	public void LoadLevelUnitDataFromPersistentDataPath(string fileName)
	{
		// Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
		string filePath = Path.Combine(Application.persistentDataPath, fileName);
		using (StreamReader reader = new StreamReader(filePath))
		{
			string json = reader.ReadToEnd();
			ListLevelUnitData = JsonConvert.DeserializeObject<List<LevelUnitData>>(json);
		}
	}
	
	/// <summary>
	/// Returns the first entry whose UnitLevel matches, or null.
	/// </summary>
	public LevelUnitData GetLevelUnitDataByLevel(int level)
	{
		for (int j = 0; j < ListLevelUnitData.Count; j++)
		{
			if (ListLevelUnitData[j].UnitLevel == level)
			{
				return ListLevelUnitData[j];
			}
		}
		return null;
	}

	private string GetStreamingAssetsPath()
	{
		return Application.streamingAssetsPath;
	}
	
	public bool MoveFileToPersistentDataPath(string fileName)
	{
		string path = Path.Combine(GetStreamingAssetsPath(), fileName);
		// WWW reads the StreamingAssets path as a URL, which also works on platforms where that
		// folder is not a plain directory.
		WWW connect = new WWW(path);
		// Spins on the calling thread until the request finishes, so the Load call that follows
		// sees the written file.
		while (!connect.isDone)
		{
			
		}

		var saveFilePat = Path.Combine(Application.persistentDataPath, fileName);
		// On a request error nothing is written and the error is logged; the later StreamReader
		// open then fails if no copy already exists.
		if (string.IsNullOrEmpty(connect.error))
		{
			if (!File.Exists(saveFilePat))
			{
				File.WriteAllBytes(saveFilePat, connect.bytes);
			}
		}
		else
		{
			Debug.LogError(connect.error);
		}
		
		return true;
	}

	/// <summary>
	/// Collects units whose RentType equals RentValue. If unit ID 1 is among them, the element at
	/// index 0 of ListUnitData is appended at the end, whatever its ID.
	/// </summary>
	public List<UnitData> GetUnitDataFromListUnitByRentType(int RentValue)
	{
		List<UnitData> ListData = new List<UnitData>();

		bool enemyHavePlantFormRent = false;
		for (int i = 0; i < ListUnitData.Count; i++)
		{
			if (ListUnitData[i].RentType == RentValue)
			{
				ListData.Add(ListUnitData[i]);
				if (ListUnitData[i].UnitID == 1)
				{
					enemyHavePlantFormRent = true;
				}
			}
		}

		if (enemyHavePlantFormRent)
		{
			ListData.Add(ListUnitData[0]);
		}
		
		return ListData;
	}

	/// <summary>
	/// Returns Clone() of the first unit with a matching UnitID, or null when none matches.
	/// </summary>
	public UnitData GetUnitById(int unitId)
	{
		UnitData unit = new UnitData();
		for (int i = 0; i < ListUnitData.Count; i++)
		{
			if (ListUnitData[i].UnitID == unitId)
			{
				unit = ListUnitData[i].Clone();
				return unit;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Matches TrapID against the enum's integer value; for example, a TrapType whose value is 3
	/// matches the entry with TrapID 3.
	/// </summary>
	public TrapData GetTrapByType(TrapType trapType)
	{
		TrapData trap = new TrapData();
		for (int i = 0; i < ListTrapData.Count; i++)
		{
			if (ListTrapData[i].TrapID == (int)trapType)
			{
				trap = ListTrapData[i].Clone();
				return trap;
			}
		}

		return null;
	}

	/// <summary>
	/// Levels 1 to 8 select the matching SupportOfLv field, so a TrapLevel cast to 3 returns
	/// SupportOfLv3. Any other value returns 0.
	/// </summary>
	public int GetSupportLevelOfTrap(TrapData data, TrapLevel level)
	{
		int support = 0;
		switch ((int)level)
		{
			case 1:
				support = data.SupportOfLv1;
				break;
			case 2:
				support = data.SupportOfLv2;
				break;
			case 3:
				support = data.SupportOfLv3;
				break;
			case 4:
				support = data.SupportOfLv4;
				break;
			case 5:
				support = data.SupportOfLv5;
				break;
			case 6:
				support = data.SupportOfLv6;
				break;
			case 7:
				support = data.SupportOfLv7;
				break;
			case 8:
				support = data.SupportOfLv8;
				break;
		}

		return support;
	}

	/// <summary>
	/// Same level-to-field mapping for prices with a plain int level; levels outside 1 to 8 give a
	/// price of 0.
	/// </summary>
	public int GetPriceLevelOfTrap(TrapData data, int level)
	{
		int price = 0;
		switch (level)
		{
			case 1:
				price = data.PriceOfLv1;
				break;
			case 2:
				price = data.PriceOfLv2;
				break;
			case 3:
				price = data.PriceOfLv3;
				break;
			case 4:
				price = data.PriceOfLv4;
				break;
			case 5:
				price = data.PriceOfLv5;
				break;
			case 6:
				price = data.PriceOfLv6;
				break;
			case 7:
				price = data.PriceOfLv7;
				break;
			case 8:
				price = data.PriceOfLv8;
				break;
		}

		return price;
	}
}
