/*
 * Counts enemies per wave and in total for a spawned level. When a wave is cleared, it either
 * resumes the player's path or, for static-position levels, activates the next wave at once. When
 * the total runs out, it triggers the win through GameController.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	int wavesCounter;
	int currentWaveEnemiesCounter;
	public int TotalEnemies;
	public int[] wavesEnemies;
	public GameObject playerPath;
	public GameObject EnemyPrefab;
	public GameObject[] waves;
	public GameObject DeathSceneCameraEffect;
	public bool PlayerPositionIsStatic;

	int positionCounter;

	void Start(){
		instance = this;
	}

	public static LevelController instance;
	/// <summary>
	/// Activates the waves in order and loads each wave's count from the matching index of
	/// wavesEnemies; once every wave is used, it does nothing.
	/// </summary>
	public void updateWaveNumber(){
		if (wavesCounter < waves.Length) {
			waves [wavesCounter].SetActive (true);
			currentWaveEnemiesCounter = wavesEnemies [wavesCounter];
			wavesCounter++;
		} else {
		}
	}

	public void updateEnemyNumber(){
		// The count is cut before the last enemy dies, so reaching 1 means one enemy is left.
		if (currentWaveEnemiesCounter > 1) {
			currentWaveEnemiesCounter--;
		} else{
			GameController.showDeathScene = true;
			if (PlayerPositionIsStatic == false) {
				PlayerAutoMovement.instance.StartMoving ();
			} else{
				updateWaveNumber ();
			}
		}

		// When the last enemy dies, TotalEnemies is still 1, so the win fires without a decrement;
		// each earlier kill updates GameController's counter.
		if (TotalEnemies > 1) {
			TotalEnemies--;
			GameController.instance.UpdatingRemainingEnemies ();
		} else {
			GameController.instance.showWinPanelBefore ();
		}
		// One enemy left flags slow motion for the final shot.
		GameController.showArrowSlowMotion = currentWaveEnemiesCounter == 1;
	}
	/// <summary>
	/// Spawns the effect only while showDeathScene is set, which happens when a wave is cleared.
	/// </summary>
	public void createCME(Vector3 Position){
		if (GameController.showDeathScene) {
			Instantiate (DeathSceneCameraEffect, Position, Quaternion.identity);
		}
	}
}
