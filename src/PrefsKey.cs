/*
 * String keys whose values equal their field names. These are mutable statics rather than const
 * fields, so any runtime assignment changes the key for every reader.
 */
using UnityEngine;

public class PrefsKey
{
    

	public PrefsKey()
	{
	}

    //IP
    public static string SERVERIP = "SERVERIP";
    //服务器端口
    public static string SERVERPORT = "SERVERPORT";
    //用户名
    public static string USERNAME = "USERNAME";
    //用户MAC
    public static string USERMAC = "USERMAC";
    //音效开关
    public static string SOUNDSET = "SOUNDSET";
    //音乐开关
    public static string MUSICSET = "MUSICSET";
    //版本号
    public static string VERSION = "VERSION";
    //头像
    public static string HEADURL = "HEADURL";
    //性别
    public static string SEX = "SEX";
    //资源版本号
    public static string ASSETVERSION = "ASSETVERSION";
}
