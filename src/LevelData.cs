/// <summary>
/// One level's progress in the save. passed and firePassed are percents, 100 once the level is
/// finished (firePassed in hard mode).
/// </summary>
public class LevelData
{
	public bool		locked;
	public int		passed;
	public int		firePassed;
	public int		drops;
	public int		starts;
	public float	time;
	public bool		dropGot;
	public bool		clockGot;
}
