/*
 * Asset data for regional builds: a list of per-region names, logo and icon paths and build
 * settings, with currentRegion as a plain integer. It has no lookup logic of its own.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RegionConfig:ScriptableObject
{
    public int currentRegion;
    public List<RegionModel> list;

}

[System.Serializable]
public class RegionModel
{
    public RegionType type;
    public string gameName;
    public string logoLocation;
    public Sprite logo;

    public string courtLogoLocation;

    public string loadingLogoLocation;

    public string packageName;
    public string iconLocation;

    public string installName;
    public string keyStorefileName;
    public string keyStorePass;
    public string keyStoreAlias;
    public string keyStoreAliasPass;

    public string tutorialPanelBG;
}
