/*
 * Holds one player's saved state (profile attributes, equipped weapon, tesla, shield and module
 * names, post-effect and audio switches, and a stock list) and round-trips it through
 * XmlSerializer to profiles.xml in Application.dataPath. Save writes the current instance,
 * replacing any existing file, and Load reads it back as a new instance. S_Config calls Load in
 * Awake and applies the effect and audio flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

[XmlRoot("PlayerProfiles")]
public class C_PlayerProfile
{
	[XmlAttribute("profileID")] public int profileID;
	[XmlAttribute("profileName")] public string profileName = string.Empty;
	[XmlAttribute("levelProgress")] public int levelProgress;
	
	[XmlElement("lightWeapon")] public string lightWeapon;
	[XmlElement("heavyWeapon")] public string heavyWeapon;
	
	[XmlElement("tesla")] public string tesla;
	
	[XmlElement("shield")] public string shield;
	
	[XmlElement("module1")] public string module1;
	[XmlElement("module2")] public string module2;
	
	[XmlAttribute("enableSunShafts")] public bool enableSunShafts = true;
	[XmlAttribute("enableBloom")] public bool enableBloom = true;
	[XmlAttribute("enableVignetting")] public bool enableVignetting = true;
	[XmlAttribute("enableNoise")] public bool enableNoise = true;
	
	[XmlAttribute("enableMusic")] public bool enableMusic = true;
	[XmlAttribute("enableSounds")] public bool enableSounds = true;
	
	/// <summary>
	/// Serialized as a stock element with one item child per entry; the initializer gives an empty
	/// list when nothing has been loaded.
	/// </summary>
	[XmlArray("stock"), XmlArrayItem("item")] public List<string> stock = new List<string>();
	
	public void Save()
	{
		var serializer = new XmlSerializer(typeof(C_PlayerProfile));
		
		// FileMode.Create truncates an existing file, so each Save replaces the whole profile
		// rather than appending to it.
		using(var stream = new FileStream(Path.Combine(Application.dataPath, "profiles.xml"), FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}
	
	public static C_PlayerProfile Load() 
	{
		var serializer = new XmlSerializer(typeof(C_PlayerProfile));

		if(File.Exists(Path.Combine(Application.dataPath, "profiles.xml")))
		{
			using(var stream = new FileStream(Path.Combine(Application.dataPath, "profiles.xml"), FileMode.Open))
			{
				// The as cast yields null instead of throwing if the root deserializes to another
				// type; malformed XML still throws from Deserialize.
				return serializer.Deserialize(stream) as C_PlayerProfile;
			}
		}
		
		// A missing file is reported as null, which callers must check before reading any field.
		return null;
	}
}
