/*
 * Pauses or resumes game time, showing only the button that reverses the current state, and can
 * erase all stored PlayerPrefs.
 */
using UnityEngine;

public class SampleGameManager : MonoBehaviour {

    public GameObject buttonPlay;
    public GameObject buttonPause;

    void Start () {
        SetTimeScale(1);
	}

    public void SetTimeScale(int value) {
        Time.timeScale = value;
        buttonPlay.SetActive(value == 0);
        buttonPause.SetActive(value != 0);

    }

    public void ClearPrefs() {
        PlayerPrefs.DeleteAll();
    }
}
