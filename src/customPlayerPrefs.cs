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
		return PlayerPrefs.GetInt(ivVariable);
	}

	/// <summary>
	/// Returns an empty string for a missing key, which callers test for.
	/// </summary>
	public static string getString(string ivVariable)
	{
		return PlayerPrefs.GetString(ivVariable);
    }

    //SET VALUES
    public static void setString(string ivVariable, string ivValue)
    {
        PlayerPrefs.SetString(ivVariable, ivValue);
    }
}
