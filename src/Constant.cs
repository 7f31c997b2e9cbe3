/// <summary>
/// Holds shared constant values, such as the XP PlayerPrefs key.
/// </summary>
public class Constant {

	public Constant() { }

	public static readonly string XP_PREF = "XP";    

}
