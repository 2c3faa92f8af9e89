/*
 * Static settings shared by other scripts; UIControllerPma reads the store URLs and
 * appIDMessaging.
 */
using UnityEngine;

public static class pmaConfig
{
    public static int appIDMessaging = 0;
    public static Texture2D image;
    public static string iOSURL;
    public static string androidURL;
    public static int messageProb;
    public static bool showOnStartUp;
    public static bool isLandscape;
}
