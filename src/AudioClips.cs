/// <summary>
/// Six clip identifiers: three ostrich sounds and three plant sounds.
/// </summary>
public enum AudioClips { ostrich_01, ostrich_02, ostrich_03, plant_01, plant_02, plant_03 }
