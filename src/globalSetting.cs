/*
 * Holds static shared tables that GameSettings.Awake fills and that creatures, tiles and the
 * player read: tick length, player settings, names, sprite lists and per-name stats.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using UnityEngine;
using Object = System.Object;

public static class setting
{
    public static                float                               tickrate;
    public static PlayerSetting playerSetting;
    public static                List<String>                        statusNames = new List<string>();
    public static                List<String>                        creaturesNames = new List<string>();
    /// <summary>
    /// One key space for tile, player and creature sprite lists, so names must be unique across all
    /// three.
    /// </summary>
    public static                Dictionary<string, List<Sprite>>        graphics     = new Dictionary<string, List<Sprite>>();
    public static Dictionary<string, enviromentStats> enviroment = new Dictionary<string, enviromentStats>();
    public static Dictionary<string, creatureStats> creatures = new Dictionary<string, creatureStats>();
    
}

[System.Serializable]
public struct creatureStats
{
    public string foodSource;
    public double foodNutrition;
    public double eatRate;
    public double metabolism;
    public double initalNutrition;
}

[System.Serializable]
public struct enviromentStats
{
    public double growth;
    public int    layer;
}
