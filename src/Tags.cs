/*
 * Shared tag names kept as compile-time constants, so a mistyped name becomes a build error.
 */
using UnityEngine;

public class Tags : MonoBehaviour
{
    public const string obstacle = "obstacle";
    public const string shell = "shell";
    public const string diamond = "diamond";
    public const string star = "star";
}
