/*
 * Serializable record of one level: its name, chapter, number and element list. It defaults to an
 * empty name, chapter and number -1, and an empty element list.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class LevelData
{
	public string levelName;
	public int levelChapter;
	public int levelNumber;

	public List<LevelElement> elements;

	public LevelData() //CONSTRUCTOR
	{
		this.levelName = string.Empty;
		this.levelChapter = -1;
		this.levelNumber = -1;
		this.elements = new List<LevelElement> ();
	}
}
