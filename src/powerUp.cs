/// <summary>
/// One power-up card: its level, cards and flags, the PlayerPrefs keys they are saved under and
/// the damage it does. Names starting with F are front power-ups, the others back ones.
/// </summary>
[System.Serializable]
public class powerUp {

	public string namePower;
	public string typeOf;
	public string rewardSubTitle;
	public string spriteName;
	
	public int currentLevel;
	public int cardAmount;
	public int inUse;
	public int isNew;
	public int dommage;
	
	public string PrefCurrentLevel;
	public string PrefCardAmount;
	public string PrefisInUse;
	public string PrefisNew;

	public powerUp(string name, int cardAmount, int currentLevel, int position)
	{
		namePower = name;
		this.cardAmount = cardAmount;
		this.currentLevel = currentLevel;
		
		PrefCurrentLevel = name + "CardLevel";
		PrefCardAmount = name + "CardAmount";
		PrefisInUse = name + "IsInUse";
		PrefisNew = name + "IsNew";
	}
	
	public void calculateDommage()
	{
		if (namePower.StartsWith("F"))
		{
			dommage = currentLevel * StaticVariables.power1Dommage;
		}
		else
		{
			dommage = currentLevel * StaticVariables.power2Dommage;
		}
	}
	
	/// <summary>
	/// The card shows the sprite named after the power-up and its level, such as "F1_1".
	/// </summary>
	public void updateSprites()
	{
		spriteName = namePower + "_" + currentLevel;
	}
}
