/*
 * Holds sprite references for the fence and the nest at several levels, filled in the Unity
 * inspector.
 */
using UnityEngine;

//storage na obrazki fortu i gniazda
public class FenceAndNestImageHolder : MonoBehaviour
{
    public Sprite fenceLv0;
    public Sprite fenceLv1;
    public Sprite fenceLv3;
    public Sprite fenceLv5;

    public Sprite nestLv0;
    public Sprite nestLv2;
    public Sprite nestLv3;
    public Sprite nestLv4;
}
