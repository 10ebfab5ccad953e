/// <summary>
/// Twenty sound names: steps, stairs, animals, birds, boat, backgrounds, ascetic and sun.
/// </summary>
public enum Sound {
	step_grass_01, step_grass_02, step_grass_03, step_wood_01, step_wood_02, step_wood_03, stairs,
	animal_01, animal_02, animal_03, birds_01, birds_02, birds_03, boat, island_background, water_shore,
	ascetic_01, ascetic_02, ascetic_03, sun
}
