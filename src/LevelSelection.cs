using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// The level the menu chose.
    /// </summary>
    public static int currentLevel;
}
