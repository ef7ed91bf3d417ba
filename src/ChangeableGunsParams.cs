using System;
using System.Collections.Generic;

/// <summary>
/// Serializable container for saved gun state plus the gun set used in the game.
/// </summary>
[Serializable]
public class ChangeableGunsParamsList
{
    public List<ChangeableGunsParams> changeableGunsParamsList; 
    public string[] gameGunSetArray; 
}

[Serializable]
public class ChangeableGunsParams
{
    public string gunName;
    public int gunLevel;
    public int ammoAmmount;
}
