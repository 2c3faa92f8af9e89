using UnityEngine;

public class customPlayerPrefs : MonoBehaviour
{
	//SET VALUES
	//PARSE: var int -> int value
	public static void setInt(string ivVariable, int ivValue)
	{
		PlayerPrefs.SetInt(ivVariable, ivValue);
	}
	
    //GET VALUES
	//RETURN: var -> value stored in PlayerPrefs, if none, default
	public static int getInt (string ivVariable)
	{
		int lvVar = 0;
        lvVar = PlayerPrefs.GetInt(ivVariable);
	    return lvVar;
	}

	/// <summary>
	/// Returns an empty string for a missing key, which callers test for.
	/// </summary>
	public static string getString(string ivVariable)
	{
		string lvVar = string.Empty;
        lvVar = PlayerPrefs.GetString(ivVariable);
        return lvVar;
    }

    //SET VALUES
    public static void setString(string ivVariable, string ivValue)
    {
        PlayerPrefs.SetString(ivVariable, ivValue);
    }
}
