/*
 * Counts a coin on trigger contact: a Coin-tagged collider emits five particles, adds 1 enemy exp
 * through GameManager and deactivates the collider's parent.
 */
using UnityEngine;

public class CoinCount : MonoBehaviour {

    public ParticleSystem particle;
	
	void Start () {
		particle.GetComponent<Renderer> ().sortingLayerName = "Particle";
	}
    
    void OnTriggerEnter (Collider col) {
        if (col.tag != "Coin") {
			return;
		}
        
        particle.Emit (5);
		SingletonMonoBehaviourFast<GameManager>.Instance.addMyEnemyExp (1);
		col.transform.parent.gameObject.SetActive (false);
    }
	
	void ShowParticle () {
		particle.Emit (5);
	}
}
