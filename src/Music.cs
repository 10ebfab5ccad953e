/// <summary>
/// Music tracks. Status checks an active "_Current_Music_&lt;name&gt;" object for each.
/// </summary>
public enum Music { musicIsland, musicBoat, musicVillage, musicDesertMountains }
