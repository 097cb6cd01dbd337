using UnityEngine;
using System;

#if (UNITY_ANDROID && !UNITY_EDITOR) || UNITY_IOS

[System.Serializable]
public class InAppProduct
{
    public string id;
    public string description;
    public int value;
}
#endif
