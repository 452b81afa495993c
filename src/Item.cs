using UnityEngine;

/// <summary>
/// An item of the player's bar or a storage; its name, such as "Lighter", is what the scripts
/// match.
/// </summary>
public class Item : ScriptableObject
{
    public Sprite sprite;
}
