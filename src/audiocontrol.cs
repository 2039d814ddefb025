/*
 * Plays the game's sound effects by polling every frame. Update first finds the Player-tagged
 * object if it is missing. SenceEnter then compares the loaded level name with previousSence and
 * switches _currentsence when the name changes, and GameUpdate acts on that state. Only the
 * gameplaying state does any work. There, each effect is a prefab loaded from Resources and
 * instantiated once, then found again by its "(Clone)" name on later frames to set its volume and
 * looping, and destroyed when its trigger condition turns false. Volumes come from the sound
 * volume stored in saveData.
 */
using UnityEngine;

public class audiocontrol : MonoBehaviour {
	public enum CurrentSence
	{
		none,
		load,
		mainUI,
		gameplaying,
		Cover,
	}
	public CurrentSence _currentsence;
	public GameObject _player;

	[HideInInspector]
	public string previousSence = string.Empty;
	[HideInInspector]
	public static bool IsMute = false;
    

	void Enable()
    {
    }

	// Use this for initialization
	void Start () {
		// Storing the starting level here means SenceEnter sees no change in the first scene, so
		// _currentsence keeps its Inspector value until another level loads.
		previousSence = Application.loadedLevelName.ToString ();
	}

	void test(GameObject go){
		print ("00000+++++++");
	}

    public float vv;

	GameObject[] havedmusic;
	float _n2omusicTime;
	float _impacttime;
	// Update is called once per frame
	void Update () {
		// The FindWithTag lookup runs on every frame until a Player-tagged object exists.
		if(_player == null)
		{
			_player = GameObject.FindWithTag("Player");
		}

		SenceEnter ();
		GameUpdate ();

		// GetKey is true on every frame the key is held, so holding Escape keeps requesting a
		// quit.
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit();
		}

        
	}

    void CommentAdd()
    {
    }
	
	void SenceEnter()
	{
		// This block runs only on the frame the level name differs from the stored one. Level
		// names other than the three listed leave _currentsence unchanged, so going from
		// "playGame" to an unlisted level keeps the gameplaying state.
		if (previousSence != Application.loadedLevelName.ToString ()) {
			previousSence = Application.loadedLevelName.ToString();
			if(previousSence == "playGame")
			{
				_currentsence = CurrentSence.gameplaying;
				_player = GameObject.FindWithTag("Player");
			}
			else if(previousSence == "Cover")
			{
				_currentsence = CurrentSence.Cover;
			}
			else if(previousSence == "mainMenu")
			{
				_currentsence = CurrentSence.mainUI;
			}
            CommentAdd();
            
		}
	}

	void GameUpdate()
	{
		switch (_currentsence) {
		case CurrentSence.none:
			
			break;
		case CurrentSence.load:
			break;
		case CurrentSence.mainUI:
			break;
		case CurrentSence.gameplaying:
			// When the game is over or paused (timeScale 0), every object tagged musiceffect is
			// destroyed at once. Otherwise the four effect methods run in the order shown.
			if(gameMode.getInstance().isGameOver||Time.timeScale==0)
			{
				GameObject[] effects = GameObject.FindGameObjectsWithTag("musiceffect");
				foreach(GameObject effect in effects)
				{
					DestroyImmediate(effect);
				}
			}
			else
			{
			MusicforDriftting();
			MusicforEngine();
			MusicforN2O();
			MusicforImpact();
			}
			break;
		}
	}

	void MusicforBackgroud()
	{
		// Unity names an instance after its prefab with "(Clone)" appended, which is how later
		// frames find the instance created on the previous frame.
		if (GameObject.Find ("bmg_meun(Clone)") == null) 
		{
			Object channel = Resources.Load("bmg_meun");
			Object.Instantiate(channel);
		}
		else
		{
			AudioSource source = GameObject.Find("bmg_meun(Clone)").GetComponent<AudioSource>();
			source.volume = saveData.getInstance().getSoundVolume();
		}
	}
	
	void MusicforEngine()
	{
		if (GameObject.Find ("Engine_march(Clone)") == null) 
		{
			Object channel = Resources.Load("Engine_march");
			Object.Instantiate(channel);
		}
		else
		{
			AudioSource source = GameObject.Find("Engine_march(Clone)").GetComponent<AudioSource>();
			// SmoothStep clamps its third argument to 0..1, so volume rises from 0 at standstill
			// to full volume at half of _Maxspeed. For example, with _Maxspeed 200 and
			// currentspeed 50, t = 50/100 = 0.5, which gives half volume; any speed of 100 or more
			// gives full volume.
			source.volume = Mathf.SmoothStep(0,saveData.getInstance().getSoundVolume(), PowerEngine.getInstance().currentspeed / (PowerEngine._Maxspeed / 2f));
			source.loop = true;
		}
	}
	
	void MusicforDriftting()
	{
		// While the static drift flag holds, the screech is created on the first frame and kept
		// looping at the saved volume. When the flag clears, the instance is destroyed.
		if (PowerEngine.isDrifting)
		{
			if(GameObject.Find("tire_brake_concrete(Clone)") == null)
			{
				Object channel = Resources.Load("tire_brake_concrete");
				Object.Instantiate(channel);
			}
			else
			{
				AudioSource source = GameObject.Find("tire_brake_concrete(Clone)").GetComponent<AudioSource>();
				source.volume = saveData.getInstance().getSoundVolume();
				source.loop = true;
			}
		}
		else
		{
			GameObject sound = GameObject.Find("tire_brake_concrete(Clone)");
			DestroyImmediate(sound);
		}
	}
	
	void MusicforN2O()
	{
		// Either of the two boost stages in energyControl keeps this effect alive.
		if(energyControl.getInstance().energy_first ||energyControl.getInstance().energy_second)
		{
			if(GameObject.Find("speed_Danqi(Clone)") == null)
			{
				Object channel = Resources.Load("speed_Danqi");
				Object.Instantiate(channel);
			}
			else
			{
				AudioSource source = GameObject.Find("speed_Danqi(Clone)").GetComponent<AudioSource>();
				source.volume = saveData.getInstance().getSoundVolume();
				// Because the instance is not re-created while it exists, the non-looping clip
				// plays once per boost activation.
				source.loop = false;
			}
		}
		else
		{
			GameObject sound = GameObject.Find("speed_Danqi(Clone)");
			DestroyImmediate(sound);
		}
	}
	
	void MusicforImpact()
	{
		// Either collision flag in GlobalVariate keeps the crash clip alive. Clearing both flags
		// destroys it, so the next collision plays it again.
		if(GlobalVariate.iscollider || GlobalVariate.iscollider_car )
		{
			if(GameObject.Find("crash_impact(Clone)") == null)
			{
				Object channel = Resources.Load("crash_impact");
				Object.Instantiate(channel);
			}
			else
			{
				AudioSource source = GameObject.Find("crash_impact(Clone)").GetComponent<AudioSource>();
				source.volume = saveData.getInstance().getSoundVolume();
				source.loop = false;
			}
		}
		else
		{
			GameObject sound = GameObject.Find("crash_impact(Clone)");
			DestroyImmediate(sound);
		}
	}




	//coundow   

    float _time;
    /// <summary>
    /// _time accumulates across calls. Each two-second window (5–7, 7–9, 9–11 and 11–13 seconds)
    /// spawns its clip once, as long as no clone with that name exists yet. After 13 seconds
    /// nothing more is spawned.
    /// </summary>
    void Countdown()
    {
        _time += Time.deltaTime;
        if (_time >= 5f && _time < 7f)
        {
            if (GameObject.Find("countdown_3(Clone)") == null)
            {
                Object channel = Resources.Load("countdown_3");
                // Instantiate returns an Object, so it is cast to GameObject to reach the
                // AudioSource.
                AudioSource source = (Instantiate(channel) as GameObject).GetComponent<AudioSource>();
                source.volume = saveData.getInstance().getSoundVolume();
                source.loop = false;
            }
        }
        else if (_time >= 7f && _time < 9f)
        {
            if (GameObject.Find("countdown_2(Clone)") == null)
            {
                Object channel = Resources.Load("countdown_2");
                AudioSource source = (Instantiate(channel) as GameObject).GetComponent<AudioSource>();
                source.volume = saveData.getInstance().getSoundVolume();
                source.loop = false;
            }
        }
        else if (_time >= 9f && _time < 11f)
        {
            if (GameObject.Find("countdown_1(Clone)") == null)
            {
                Object channel = Resources.Load("countdown_1");
                AudioSource source = (Instantiate(channel) as GameObject).GetComponent<AudioSource>();
                source.volume = saveData.getInstance().getSoundVolume();
                source.loop = false;
            }
        }
        else if (_time >= 11f && _time < 13f)
        {
            if (GameObject.Find("countdown_go(Clone)") == null)
            {
                Object channel = Resources.Load("countdown_go");
                AudioSource source = (Instantiate(channel) as GameObject).GetComponent<AudioSource>();
                source.volume = saveData.getInstance().getSoundVolume();
                source.loop = false;
            }
        }
    }
}
