/*
 * At Start, begins loading the named scene additively on top of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnStart : MonoBehaviour {

	public string sceneName;

	// Use this for initialization
		void Start () {
		SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
	}
}
