// Stand-in for the ad service: it shows no ad, it only says on standard output that one was asked for.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowUnityAdmobHeyzap()
    {
        Console.WriteLine("ad asked for");
    }
}
