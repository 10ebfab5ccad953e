/// <summary>
/// Two sprite kinds: ostrich and plant.
/// </summary>
public enum typeOfSprite { ostrich, plant }
