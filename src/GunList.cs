using System;

/// <summary>
/// Serializable wrapper around an array of guns.
/// </summary>
[Serializable]
public class GunList
{
    public Gun[] gunList;
}
