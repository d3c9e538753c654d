/*
 * UsersData holds all saved progress and settings. Utils keeps the one shared instance in ins and
 * stores it as XML in PlayerPrefs under the key in serializeObjPrefs.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class UsersData
{
	public int Current_Lvl;

	public int Total_Lvl_Unlocked;

	public int fire_Count = 0;

	public int totalScore = 0;

	public bool isTruckUnlocked;

	public bool isMountedUnlocked ;

	public bool isLAdderUnlocked;

	/// <summary>
	/// New save data starts with 25000 coins.
	/// </summary>
	public int totalCoins = 25000;

	public bool isMusic = true;

	public int totalGameCount;

	public int totalGame_SpeedCounter;

	public int time_Remaining = 0;

	public int tuto_Counter = 1;

	public bool isshownTuto = true;

	public bool FromEndScene = false;

	public bool isCurrLevelCleared = false;

	public bool isRemAds;

	public bool thisisMiracle;

	public bool Junior_AU, MidLvl_AU, Senior_AU, Ninja_AU, Reckless_AU , Miracle_AU;
}

public class Utils
{
	public static string serializeObjPrefs = "GamesData";

	public static UsersData ins;

	public static void SerializeObject(UsersData subReq)
	{
		// Writes the whole object each time, so every field is saved together.
		var xml = new XmlSerializer(typeof(UsersData));
		var writer = new StringWriter();
		var xmlWriter = XmlWriter.Create(writer);
		xml.Serialize(xmlWriter, subReq);
		var result = writer.ToString();
		PlayerPrefs.SetString(serializeObjPrefs, result);
	}

	public static UsersData LoadFromXMLString(string xmlText)
	{
		var stringReader = new StringReader(xmlText);
		var serializer = new XmlSerializer(typeof(UsersData));
		// Prohibiting DTDs makes any document type declaration raise an exception, and a null
		// resolver stops external resources from being loaded.
		var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
		using (var xmlReader = XmlReader.Create(stringReader, settings))
		{
			return serializer.Deserialize(xmlReader) as UsersData;
		}
	}
}
