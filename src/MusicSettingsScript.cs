/*
 * Shows on and off toggles for music and sound based on PlayerPrefs, where 1 means on and any
 * other value means off, and writes changes back. Only the music buttons also change the volume of
 * MainmenuSound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSettingsScript : MonoBehaviour {
    public GameObject musicOn;
    public GameObject musicOFF;
    public GameObject SoundOn;
    public GameObject SoundOFF;


	// Use this for initialization
	void Start () {
        print("Music : "+PlayerPrefs.GetInt("Music"));
        print("Sound : " + PlayerPrefs.GetInt("Sound"));
		// Any stored value other than 1, including a missing key read as 0, shows the off state.
		if(PlayerPrefs.GetInt("Music")==1)
        {
            musicOFF.SetActive(false);
            musicOn.SetActive(true);
        }
        else
        {
            musicOFF.SetActive(true);
            musicOn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundOFF.SetActive(false);
            SoundOn.SetActive(true);
        }
        else
        {
            SoundOFF.SetActive(true);
            SoundOn.SetActive(false);
        }

    }

    /// <summary>
    /// Pressed while the off toggle is showing: it turns music on by saving 1 and setting full
    /// volume.
    /// </summary>
    public void MusicClicked_OFF()
    {
        musicOn.SetActive(true);
        musicOFF.SetActive(false);
        PlayerPrefs.SetInt("Music",1);
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = 1f;
    }
    public void MusicClicked_On()
    {
       
        musicOFF.SetActive(true);
        musicOn.SetActive(false);
        PlayerPrefs.SetInt("Music",0);
        GameObject.Find("MainmenuSound").GetComponent<AudioSource>().volume = 0f;
    }
    /// <summary>
    /// Pressed while sound is on: it saves 0, and pointScript checks this key before playing its
    /// clips.
    /// </summary>
    public void SoundClicked_ON()
    {
        SoundOFF.SetActive(true);
        SoundOn.SetActive(false);
        PlayerPrefs.SetInt("Sound", 0);
    }
    public void SoundClicked_OFF()
    {
        SoundOn.SetActive(true);
        SoundOFF.SetActive(false);

        PlayerPrefs.SetInt("Sound", 1);
    }
}
