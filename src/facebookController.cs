/*
 * Static flag that lets facebookIntegration start FB.Init only once per run.
 */
using UnityEngine;

public static class facebookController
{
	public static bool gvFbInit = false;
}
