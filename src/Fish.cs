using System;

/// <summary>
/// One trophy room slot: whether its species was ever caught and whether that catch is still new.
/// </summary>
[Serializable]
public class Fish
{
    public bool collected;
    public bool isNew;
}
