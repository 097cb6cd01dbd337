/*
 * Empty class whose only member is a parameterless constructor.
 */
using UnityEngine;

public class KG_Plugins
{
    public KG_Plugins()
    {
    }
}
