/// <summary>
/// Static gold total and status text that start at 0 and empty.
/// </summary>
public class StatusValues  
{
	public static int totalGold;
	public static string statusText = string.Empty;

}//StatusValueClasss
