using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetButton : MonoBehaviour {

	public string button;
	
	// Update is called once per frame
	void Update () {
		// Scene reloaders!
		if (Input.GetKeyDown(button))
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
