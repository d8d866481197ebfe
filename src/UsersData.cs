/*
 * Plain data for the current level, the chosen train and map, cleared status, and the weather and
 * time-of-day flags.
 */
using UnityEngine;
using DarkArtsStudios.ScreenshotCreator;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
public class UsersData
{
    public int CurrLevel;//which level is currently playing
    public int Train_No;
    public int Map_No;
    public bool isCurrLevelCleared;
    public bool fog, rain, snow;
    public bool day, night;
}
