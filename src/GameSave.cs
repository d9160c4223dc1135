using System;
using System.Collections.Generic;

/// <summary>
/// Everything the game keeps between sessions; LevelGameManager stores it as JSON.
/// </summary>
public class GameSave
{
	public Dictionary<int, LevelData>	levelsData;
	public bool		isHardMode;
	public bool		musicEnabled;
	public bool		shotsEnabled;
	public int		language;
	public bool		premium;

	public float	energy;
	public DateTime	energyUpdateTime;
}
