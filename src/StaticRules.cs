/// <summary>
/// The rules that updateBaseHP reads. getRules refreshes them, the difficulty from the levels
/// played since the last update, taken at most maxDifficulty.
/// </summary>
public class StaticRules {

	public static float difficulty;
	public static float maxDifficulty;
	public static int maxFloorHP;
	public static int LevelStartRealHP;

	public static void getRules()
	{
		maxDifficulty = 10;
		maxFloorHP = 5;
		LevelStartRealHP = 10;
		
		float levels = StaticVariables.LevelSinceUpdate;
		if (levels > maxDifficulty)
		{
			levels = maxDifficulty;
		}
		difficulty = 1 + (0.1f * levels);
	}
}
