/*
 * Holds one string constant, profileID, whose value is "profile".
 */
using UnityEngine;

public class JsonID
{
  
    public const string profileID = "profile";

}
