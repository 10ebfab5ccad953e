/// <summary>
/// Twelve names: three slave groups, each followed by three numbered sub-entries.
/// </summary>
public enum MusicMixer {
	slave_01, slave_01_01, slave_01_02, slave_01_03,
	slave_02, slave_02_01, slave_02_02, slave_02_03,
	slave_03, slave_03_01, slave_03_02, slave_03_03
}
