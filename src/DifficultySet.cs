/*
 * Static pair count shared across scene loads; it is zero until a difficulty is chosen.
 */
using UnityEngine;

public static class DifficultySet
{
    public static int difficulty = 0;
}
