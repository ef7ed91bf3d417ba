/// <summary>
/// Element of GunList; no script reads any of its members.
/// </summary>
[System.Serializable]
public class Gun
{
}
