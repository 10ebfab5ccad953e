/// <summary>
/// Game states; menu is the only value.
/// </summary>
public enum gameState { menu }
