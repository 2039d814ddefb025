/*
 * Tracks one car's race state: health lost in collisions, checkpoint and lap progress, lap times
 * and a running place among rival cars. Start reads mode and lap count, then after half a second
 * point fills target with checkpoints "Cpoint_1".."Cpoint_N" and getnpc gathers rivals. Once the
 * level has run GlobalVariate.delaytime, FixedUpdate calls waitStart each step, which times laps,
 * runs damage cooldowns and swaps mingCi with rivals. OnTriggerEnter advances _circleCount,
 * circleCount and mingci_count, which waitStart then reads on this and other cars. The static
 * instance and isEnding are shared by every car.
 */
using UnityEngine;
using System.Collections.Generic;

public class selfAttribute : MonoBehaviour {
    public List<GameObject> nextpoints = new List<GameObject>();
    public List<GameObject> npcTarget = new List<GameObject>();
    public GameObject[] target;
    public int bloodValue = 500;
    private float carbloodCD = 0f;
    private float wallbloodCD = 0f;
    private bool isCarblood = false;
    private bool isWallblood = false;
    public int mingci_count = 0;
    public int circleCount = 0;
    public int mingCi = 6;
    public int run_circle = 0;
    public int _circleCount = 0;
    public float circle_maxtime = 0f;
    /// <summary>
    /// Start allocates three slots; waitStart adds each step's time to the slot at circleCount
    /// while circleCount is below run_circle.
    /// </summary>
    public float[] circle_maxtime_linshi;  //总圈数个最大圈速存放处，默认与总圈数同标记；
    public static bool isEnding = false;
    public float gameRunTime = 0f;
    public bool car_AI_End_Game = false;//无人参赛且car_AI_zaichang控制终点车辆是否处于在场状态 true 无人参赛 false 当前所选的车型是否存在场上
    public int getGoldCount = 0;    //捡到的金币数
    public float m_distance;
    [HideInInspector]
    public float screenwidth = 800;
    [HideInInspector]
    public float screenheight = 480;

    private int lapCount = 0;
    private lapCircle lap;

    [HideInInspector]
    public float scalewidth = 0;
    [HideInInspector]
    public float scaleheight = 0;
    public List<GameObject> huohua = new List<GameObject>();

    public AudioClip goldClip;    //收集水晶球的音效
    public bool isBackwards = false;
    public float speed;
    public bool isRevive;
    public bool  isDestroy = false;

    private static selfAttribute m_selfAttribute = null;
    public int game_Mode = 0;    //游戏模式 0闯关模式 1追逐模式 2接力模式 3计时模式

    /// <summary>
    /// Returns the car whose Start ran last, or null before any Start has run.
    /// </summary>
    public static selfAttribute getInstance()
    {
        return m_selfAttribute;
    }

    // Use this for initialization
    void Start () {
        game_Mode = gameMode.game_Mode_num;
        circle_maxtime_linshi = new float[3];
        run_circle = saveData.getInstance().getGameCircle();
        m_selfAttribute = this;
        scalewidth = Screen.width / screenwidth;
        scaleheight = Screen.height / screenheight;
        isDestroy = false;
        carbloodCD = 0f;
        wallbloodCD = 0f;
        gameRunTime = 0f;
        isEnding = false;
        // Until point runs, target stays null, and waitStart indexes it, so timing relies on
        // GlobalVariate.delaytime covering this delay.
        Invoke("point", 0.5f);
        Invoke("getnpc", 0.5f);

        // Needs an object tagged "tishi" with a lapCircle; OnTriggerEnter passes it the lap number
        // for the player.
        lap = GameObject.FindGameObjectWithTag("tishi").GetComponent<lapCircle>();
	}
	void FixedUpdate () {
        if (Time.timeSinceLevelLoad >= GlobalVariate.delaytime)
            waitStart();
    }

    /// <summary>  
    /// 播放音效完成后 自动销毁音效物体  
    /// </summary>  
    /// <param name="clip">音效剪辑</param>  
    /// <param name="position">位置</param>  
    AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        // The temporary object lives for clip.length seconds, which matches playback because pitch
        // is fixed at 1.
        GameObject go = new GameObject("One shot audio"); //创建GO  
        go.transform.position = position;
        AudioSource source = go.AddComponent<AudioSource>(); //添加音频源  
        source.clip = clip; //设置需要播放的音效剪辑  
        source.volume = volume;
        source.pitch = 1.0f; //设置播放速度  
        source.Play(); //播放   
        Destroy(go, clip.length); //销毁  
        return source;
    }

    void OnTriggerEnter(Collider other)
    {
        //检测收集水晶球
        if (other.collider.tag == "gold" && this.transform.tag != "AI")
        {
            PlayAudioClip(goldClip, this.transform.position, 0.25f);
            getGoldCount += 1;
            Destroy(other.collider.gameObject);
        }
        //检测圈数
        if (other.collider.tag == "jiedian")
        {
            string name = other.collider.name;
            // For the player a checkpoint only counts when it is the next one in order; with 4
            // checkpoints, reaching Cpoint_4 then Cpoint_1 sets _circleCount to 1 and adds a lap,
            // while jumping from Cpoint_2 to Cpoint_4 changes nothing.
            for (int i = 1; i <= target.Length; i++)
            {
                if (name == "Cpoint_" + i)
                {
                    if (this.transform.tag == "Player")
                    {
                        if (i - 1 == _circleCount)
                        {
                            _circleCount = i;
                        }
                        else
                        {
                            if (i == 1 && _circleCount == target.Length)
                            {
                                _circleCount = 1;
                                circleCount++;
                            }
                        }

                        // This runs on every Cpoint_1 hit, counted or not, and the timed mode (3)
                        // leaves the lap display alone.
                        if (i == 1  && game_Mode != 3)
                        {
                            lapCount = circleCount + 1;
                            lap.setMaterial(lapCount);
                        }
                    }
                    else
                    {
                        // AI cars take any checkpoint as their current one without an order check,
                        // only wrapping into a new lap at Cpoint_1 after the last.
                        if (i == 1 && _circleCount == target.Length)
                        {
                            _circleCount = 1;
                            circleCount++;
                        }
                        else
                        {
                            _circleCount = i;
                        }
                    }
                }

            }
        }
        if (other.gameObject.tag == "jiedian")
        {
            // mingci_count later indexes target, which has target.Length entries, so a value equal
            // to target.Length is stored as 0.
            int count = other.gameObject.GetComponent<count>().a;
            if (this.transform.tag == "AI")
            {
                if (count == target.Length)
                {
                    mingci_count = 0;
                }
                else {
                    mingci_count = count;
                }
            }
            else
            {
                // The player moves forward only one checkpoint at a time; crossing a checkpoint
                // whose value is not above mingci_count steps back to that value minus 1, e.g.
                // from 3 on a checkpoint with value 3 to 2.
                if (mingci_count < count)
                {
                    if (count == target.Length)
                    {
                        mingci_count = 0;
                    }
                    else {
                        if (count - mingci_count == 1)
                        {
                            mingci_count = count;
                        }
                    }
                }
                else
                {
                        mingci_count = count - 1;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
   
    }
    //碰撞扣血碰撞测速
    private void OnCollisionEnter(Collision collisionInfo)
    {
        // Damage applies only while the cooldown timer is 0; setting isCarblood starts the
        // 5-second cooldown counted in carCD.
        if (collisionInfo.collider.tag == "AIcollider" && carbloodCD == 0)
        {
            this.bloodValue -= 1;
            isCarblood = true;
        }
        if (collisionInfo.collider.tag == "leftSide" || collisionInfo.collider.tag == "rightSide")
        {
            if (wallbloodCD == 0)
            {
                this.bloodValue -= 5;
                isWallblood = true;
            }
            // Health at or below zero is only checked after a wall hit, and resets to 10 with
            // isRevive raised.
            if (this.bloodValue <=0)
            {
                isRevive = true;
                this.bloodValue = 10;
            }
            // Facing backwards swaps which spark object shows for each wall; huohua needs at least
            // two entries here and in OnCollisionExit.
            if (!gameMode.getInstance().isGameOver)
            {
                if (collisionInfo.collider.tag == "leftSide" && !isBackwards)
                {
                    huohua[0].SetActive(true);
                }
                else if (collisionInfo.collider.tag == "leftSide" && isBackwards)
                {
                    huohua[1].SetActive(true);
                }
                else if (collisionInfo.collider.tag == "rightSide" && !isBackwards)
                {
                    huohua[1].SetActive(true);
                }
                else if (collisionInfo.collider.tag == "rightSide" && isBackwards)
                {
                    huohua[0].SetActive(true);
                }


            }
           
        }
    }
    private void OnCollisionExit(Collision coll)
    {
        huohua[0].SetActive(false);
        huohua[1].SetActive(false);
    }

    /// <summary>
    /// target is sized by the number of "jiedian" objects but filled by name, so target[i] is
    /// always Cpoint_(i+1) in order, or null if that name is not found.
    /// </summary>
    void point()
    {
        nextpoints.Clear();
        GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("jiedian");
        foreach (GameObject i in checkpoints)
        {
            nextpoints.Add(i);
        }
        target = new GameObject[nextpoints.Count];
        for (int i = 0; i < nextpoints.Count; i++)
        {
            target[i] = GameObject.Find("Cpoint_" + (i + 1));
        }
    }
    void getnpc()
    {
        // The player compares itself with every AI car; an AI car skips every AI with its own
        // mingCi, itself included, and adds the player if one exists.
        if (this.transform.tag != "AI")
        {
            npcTarget.Clear();
            GameObject[] aiCars = GameObject.FindGameObjectsWithTag("AI");

            foreach (GameObject i in aiCars)
            {
                npcTarget.Add(i);
            }
        }
        else
        {
            npcTarget.Clear();
            GameObject[] aiCars = GameObject.FindGameObjectsWithTag("AI");
            GameObject player = GameObject.FindGameObjectWithTag("Player");

            foreach (GameObject i in aiCars)
            {
                selfAttribute selfR = (selfAttribute)i.GetComponent("selfAttribute");
                if (selfR.mingCi != this.mingCi)
                {
                    npcTarget.Add(i);
                }

            }
            if (player != null)
                npcTarget.Add(player);
        }
    }
    /// <summary>
    /// Once a hit sets the flag, time accumulates until it reaches 5 seconds, then the timer
    /// returns to 0 and damage is possible again.
    /// </summary>
    void wallCD()
    {
        if (isWallblood)
        {
            wallbloodCD += Time.deltaTime;
        }
        if (wallbloodCD >= 5f)
        {
            wallbloodCD = 0f;
            isWallblood = false;
        }
    }

    void carCD()
    {
        if (isCarblood)
        {
            carbloodCD += Time.deltaTime;
        }
        if (carbloodCD >= 5f)
        {
            carbloodCD = 0f;
            isCarblood = false;
        }
    }
    void waitStart()
    {
        
        if (!isEnding)
        {
            // Because isEnding is static, the player finishing stops race and lap timing for every
            // car.
            gameRunTime += Time.deltaTime;
            if (circleCount < run_circle)
            {
                circle_maxtime_linshi[circleCount] += Time.deltaTime;
            }

            if (this.circleCount == run_circle && this.transform.tag == "Player")
            {
                isEnding = true;
            }

        }
        // Deactivating the object also stops FixedUpdate, so this is the last step the car runs.
        if (isDestroy)
        {
            this.gameObject.SetActive(false);

        }
		// speed is the rigidbody's velocity magnitude scaled by 3.
		speed=rigidbody.velocity.magnitude*3.0f;
        wallCD();
        carCD();

        // Distance to the checkpoint at index mingci_count, which rivals read to break ties when
        // both head to the same checkpoint.
        m_distance=Vector3.Distance(transform.position,target[mingci_count].transform.position);
        // Places swap only between adjacent ranks, with lower mingCi ahead, and only while both
        // cars are on the same unfinished lap; e.g. this car at 4 and a rival at 3 heading to the
        // same checkpoint, with this car closer, become 3 and 4.
        for (int i = 0; i < npcTarget.Count; i++)
        {
            selfAttribute selfR = (selfAttribute)npcTarget[i].GetComponent("selfAttribute");
            if (circleCount == selfR.circleCount && circleCount < run_circle && selfR.circleCount != selfR.run_circle)
            {
                if (mingci_count == selfR.mingci_count)//通过判断剩下多少路程，来判断领先的过程（主要）
                {
                    if (m_distance<selfR.m_distance)
                    {
                            if (mingCi - selfR.mingCi == 1)
                            {
                                selfR.mingCi = mingCi;
                                mingCi = mingCi - 1;
                            }
                    }
                    else
                    {
                        if (selfR.mingCi - mingCi == 1)
                        {
                                selfR.mingCi = mingCi;
                                mingCi = mingCi + 1;
                        }
                    }
                }
                else if (mingci_count > selfR.mingci_count && selfR.mingci_count != 0)
                {
                        if (selfR.mingci_count != 0)
                        {
                            if (mingCi - selfR.mingCi == 1)
                            {
                                selfR.mingCi = mingCi;
                                mingCi = mingCi - 1;
                            }
                        }
                }
                else if (mingci_count != 0 && selfR.mingci_count != 0)
                {
                        if (selfR.mingCi - mingCi == 1)
                        {
                            selfR.mingCi = mingCi;
                            mingCi = mingCi + 1;
                        }
                }
            }

        }
        if (this.transform.tag == "Player")
        {
            LayerMask lay = 1 << LayerMask.NameToLayer("colliderside");
            Vector3 fwd = transform.TransformDirection(Vector3.right);
            RaycastHit hitRay;
            // Casts up to 80 units toward the car's local right, from half a unit up, against the
            // "colliderside" layer only; a left wall on that side means the car faces backwards.
            if (Physics.Raycast(transform.position + transform.TransformDirection(Vector3.up * 0.5f), transform.TransformDirection(Vector3.right), out hitRay, 80.0f, lay))
            {
                if (hitRay.collider.tag == "leftSide")
                {
                    isBackwards = true;
                }
                if (hitRay.collider.tag == "rightSide")
                {
                    isBackwards = false;
                }
                
            }
        }
    }
}
