/*
 * Reads build settings once, in the static constructor, from the AppSettings text asset in
 * Resources and exposes them through read-only static properties. The constructor walks body, then
 * Build, then each setting section using FindNode and GetValue. It parses the banner flag, the
 * bundle string and a semicolon-separated language list, then caches the screen size. Because all
 * of this runs on first access to any member, a missing asset or a value that fails to parse
 * surfaces as a type initialization exception.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AppSettings
{
	static bool banner;
	static string boundle;
	static float screenWidth;
	static float screenHeight;
	static SystemLanguage language = SystemLanguage.Unknown;
	
	static AppSettings()
	{
		string fileName = "AppSettings";
		TextAsset xmlFile = Resources.Load(fileName) as TextAsset;
		XMLParser parser = new XMLParser();
		XMLNode xmlNode = parser.Parse(xmlFile.text);
		XMLNodeList body = (XMLNodeList)xmlNode["body"];
		
		// Load Buildes settings
		XMLNodeList builder = FindNode(body, "Build");
		
		XMLNodeList bannerState = FindNode(builder, "Banner");
		string bannerString = GetValue(bannerState, "Banner");
		banner = bool.Parse(bannerString);

		XMLNodeList boundleSection = FindNode(builder, "BundleIdentifier");
		boundle = GetValue(boundleSection, "BundleIdentifier");
		
		XMLNodeList langSection = FindNode(builder, "Language");
		string langString = GetValue(langSection, "Language");
		
		List<string> langs = new List<string>();
		// Splits on ';', so "English;Russian" yields English and Russian. A trailing ';' leaves an
		// empty remainder that is not added, and a leading ';' stops the loop at once.
		while (langString.IndexOf(";") > 0)
		{
			int indexOfDevide = langString.IndexOf(";");
			langs.Add(langString.Substring(0, indexOfDevide));
			langString = langString.Substring(indexOfDevide+1);
		}
		if (langString.Length > 0) langs.Add(langString);
		
		language = GetLanguage(langs);
		screenWidth = Screen.width;
		// With the banner on, the bottom 16% is reserved, the same share BannerSetup uses; a
		// height of 1000 gives 840.
		screenHeight = banner ? Screen.height * 0.84f : Screen.height;
		
	}

	public static bool Banner
	{
		get { return banner; }
	}
	
	public static string Boundle
	{
		get { return boundle; }
	}
	
	public static float ScreenWidth
	{
		get { return screenWidth; }
	}
	
	public static float ScreenHeight
	{
		get { return screenHeight; }
	}

	
	public static SystemLanguage Language
	{
		get { return language; }
	}
	
	/// <summary>
	/// Returns the child list under key from the last item that has it, null if none, or null after
	/// logging an exception.
	/// </summary>
	static XMLNodeList FindNode(XMLNodeList source, object key)
	{
		try
		{
			XMLNodeList result = null;
			foreach (XMLNode item in source)
			{
				if (item.ContainsKey(key)) // key присутствует в элементе
				{
					result = (XMLNodeList)item[key];
				}
			}
			return result;
		}
		catch(Exception e)
		{
			Debug.Log("FindNode: "+e.Message);
			return null;
		}
	}
	
	/// <summary>
	/// Matches items by "_name" and returns the last match's "_text": empty when nothing matches,
	/// null after an exception.
	/// </summary>
	static string GetValue(XMLNodeList source, object key)
	{
		try
		{
			string result = string.Empty;
			foreach (XMLNode item in source)
			{
				if (item["_name"].ToString() == key.ToString())
					result = item["_text"].ToString();
			}
			return result;
		}
		catch(Exception e)
		{
			Debug.Log("FindNode: "+e.Message);
			return null;
		}
	}
	
	/// <summary>
	/// Prefers the listed language equal to the device language, then the first listed, then
	/// English when the list is empty. Enum.Parse throws on any name that is not a SystemLanguage
	/// member.
	/// </summary>
	static SystemLanguage GetLanguage(List<string> langs)
	{
		SystemLanguage lang = SystemLanguage.Unknown;
		foreach (string item in langs)
		{
			SystemLanguage sysLang = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), item);
			if (Application.systemLanguage == sysLang)
				lang = sysLang;
		}
		if (lang != SystemLanguage.Unknown) return lang;
		
		if (langs.Count > 0) return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), langs[0]);
		
		return SystemLanguage.English;
		
	}
}
