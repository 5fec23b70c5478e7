using UnityEngine;

public class EnableUIParticles : MonoBehaviour {

	public static EnableUIParticles instance;
	public GameObject particles;

	void Awake () {
		instance = this;
	}

	public void EnableParticles(){
		// Off then on, so the burst plays again even when it is still showing.
		particles.SetActive (false);
		particles.SetActive (true);
	}
}
