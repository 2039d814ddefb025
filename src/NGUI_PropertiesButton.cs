/*
 * Drives the map-screen buttons of an NGUI menu. Awake reads the button's GameObject name and
 * subscribes only the handlers that fit it, so one component serves back arrows, atlas-swapping
 * buttons, the six map-level buttons and four sub-level buttons. A map-level click stores its
 * one-based number in saveData and rebuilds the sub-level buttons from saveData's road tables. A
 * sub-level click reads that stored number back, so a map level has to be clicked before a
 * sub-level. The back handler picks which tween to reverse from the active toggle and the current
 * scale or position of shared scene objects.
 */
using UnityEngine;

public class NGUI_PropertiesButton : MonoBehaviour {

    /// <summary>
    /// The NGUI button whose GameObject name decides which handlers Awake subscribes;
    /// BigLevelClicked also uses it as the root for its child lookups.
    /// </summary>
    public UIButton _btn;

    /// <summary>
    /// When assigned, every click on the button swaps its sprite to this atlas.
    /// </summary>
    public  UIAtlas m_BrightAtlas;

    /// <summary>
    /// Holds the atlas the sprite had just before ButtonBright replaced it.
    /// </summary>
    private UIAtlas m_OriginalAtlas;

    /// <summary>
    /// Set in Awake from the name of a map-level button "1" to "6".
    /// </summary>
    private int m_BigLevelId;

    /// <summary>
    /// Filled by BigLevelClicked with one mode value per sub-level of the clicked map, indexed like
    /// the Level-N buttons.
    /// </summary>
    private int[] small_Modes;//小关卡code

    /// <summary>
    /// Zero-based index of the last clicked Level-N button; being static, it is shared by every
    /// instance.
    /// </summary>
    public static int smallNumber = 0;

    /// <summary>
    /// Track value looked up in saveData's road-level table for the chosen map and sub-level.
    /// </summary>
    private int smallLevelNumber;//小关卡number

    private void Awake()
    {
        // The checks are independent, so a button that matches several of them gets every matching
        // handler, run in the order added.
        if (_btn.name == "Sprite-Arrows")
        {
            EventDelegate.Add(_btn.onClick,BackToHall);
        }

        // Applies whatever the button's name is.
        if (m_BrightAtlas != null)
        {
            EventDelegate.Add(_btn.onClick, ButtonBright);
        }

        if (_btn.name == "1" || _btn.name == "2" || _btn.name == "3" || _btn.name == "4"
             || _btn.name == "5" || _btn.name == "6")
        {
            // The name is one of the six digits checked above, so the parse cannot fail here.
            m_BigLevelId = int.Parse(_btn.name);
        
            EventDelegate.Add(_btn.onClick, BigLevelClicked);
        }

        if (_btn.name == "Level-1" || _btn.name == "Level-2"
            || _btn.name == "Level-3" || _btn.name == "Level-4")
        {
            EventDelegate.Add(_btn.onClick, SmallLevelTransmit);
        }
    }
    
    //关卡按钮点击事件
    private void BigLevelClicked()
    { 
        // QueueMode.PlayNow starts the clip at once, so a repeated click replays it instead of
        // queueing behind a running clip.
        _btn.transform.FindChild("Animation/mapLevelButtonAni").GetComponent<Animation>().enabled = true;
        _btn.transform.FindChild("Animation/mapLevelButtonAni").GetComponent<Animation>().PlayQueued("mapLevelButtonAni2", QueueMode.PlayNow);

        //添加选中的光圈
        _btn.transform.FindChild("RedCircleAni/Sprite5").gameObject.SetActive(true); 

        //播放红色光圈动画
        _btn.transform.FindChild("RedCircleAni").GetComponent<Animation>().PlayQueued("RedCircleAni2", QueueMode.PlayNow);
       
        //判断大关卡是哪个
        int roadNumber = int.Parse(_btn.name);

        Debug.Log("roadNumber----------->"+ roadNumber);

        //子关卡的个数
        int smallLevelCount = saveData.getInstance(). getRoadMode().GetLength(1);
       
        // Indexed by mode value minus one, so mode values must lie in 1 to 5; mode 1 picks the
        // first name and mode 5 the last.
        string[] smallBtnSprites = {

            "xiaoguanqia_9",
                "xiaoguanqia_13",
               "xiaoguanqia_10",
              "xiaoguanqia_12",
            "xiaoguanqia_11"
        };

        // Reused for each unlocked sub-level's rating badge.
        string levelEvaluated = string.Empty;

         // The second dimension of the road-mode table gives the sub-level count per map, and the
         // three arrays share that length.
         small_Modes = new int[smallLevelCount];

        string[] smallLevelModes = new string[smallLevelCount];

        GameObject[] smallEllipse = new GameObject[smallLevelCount];

        // The Level-N buttons are found by scene name on every click, and the loop indexes them
        // with the same i as the table columns.
        smallEllipse[0] = GameObject.Find("Level-1");
        smallEllipse[1] = GameObject.Find("Level-2");
        smallEllipse[2] = GameObject.Find("Level-3");
        smallEllipse[3] = GameObject.Find("Level-4");

        //背景图片是大关卡是哪个
        BigLevelTransmit();

        // Runs after BigLevelTransmit has stored this map as the selected one. Button names are
        // one-based and table rows zero-based, so for map 2 and sub-level 0 the tables are read at
        // [1, 0].
        for (int i = 0; i < smallLevelCount;i++) {

            small_Modes[i] = saveData.getInstance(). getRoadMode()[roadNumber - 1, i];

            // For example, a mode of 3 picks smallBtnSprites[2], "xiaoguanqia_10".
            smallLevelModes[i] = smallBtnSprites[small_Modes[i] - 1];


            // A 1 in the lock table marks the sub-level as playable: it gets its mode sprite, a
            // rating badge and working tweens. Any other value takes the locked branch below.
            if (saveData.getInstance(). getIsLevelLock()[roadNumber - 1, i] == 1)
            {
                smallEllipse[i].GetComponent<UIButton>().normalSprite = smallLevelModes[i];

                smallEllipse[i].transform.FindChild("Sprite-LevelABC").gameObject.SetActive(true);

                // Reset on each pass, so a rating outside 1 to 5 leaves the badge sprite name
                // empty instead of carrying over the previous sub-level's name.
                levelEvaluated = string.Empty;
                // Maps the stored rating, 1 to 5, onto a badge sprite name.
                switch (saveData.getInstance(). getMinMapShowLevel()[roadNumber-1 , i]) { 
                    case 1:
                        levelEvaluated = "nadu_D";
                        break;
                    case 2:
                        levelEvaluated = "nadu_C";
                        break;
                    case 3:
                        levelEvaluated = "nandu_B";
                        break;
                    case 4:
                        levelEvaluated = "nandu_A";
                        break;
                    case 5:
                        levelEvaluated = "nadu_S";
                        break;
                }


                smallEllipse[i].transform.FindChild("Sprite-LevelABC").GetComponent<UISprite>().spriteName = levelEvaluated;

                // Re-enables the button and every UIPlayTween on it, reversing the locked branch
                // left by an earlier click on another map.
                smallEllipse[i].GetComponent<UIButton>().enabled = true;


                for (int m = 0; m < smallEllipse[i].GetComponents<UIPlayTween>().GetLength(0); m++) {

                    smallEllipse[i].GetComponents<UIPlayTween>()[m].enabled = true;
                }
            }
            else {

                // Locked sub-levels share one sprite, hide their badge and disable the button
                // component together with all its tweens.
                smallEllipse[i].GetComponent<UIButton>().normalSprite = "xiaoguanqia_5";

                smallEllipse[i].transform.FindChild("Sprite-LevelABC").gameObject.SetActive(false);

                smallEllipse[i].GetComponent<UIButton>().enabled = false;

                for (int j = 0; j < smallEllipse[i].GetComponents<UIPlayTween>().GetLength(0); j++)
                {

                    smallEllipse[i].GetComponents<UIPlayTween>()[j].enabled = false;
                }
            }
        }
    }

  
    //点击大关卡 通知背景显示
    private void BigLevelTransmit() {

        // Parses the name again; both stored values equal the one-based map number, which
        // SmallLevelTransmit later reads through getSelectMapID.
        int roadNumber = int.Parse(_btn.name);

        saveData.getInstance().setApplyRoad(roadNumber);
        saveData.getInstance().setSelectMapID(roadNumber);

    }

    
    private void SmallLevelTransmit()
    {

        // One-based map number stored by the last BigLevelTransmit call.
        int bigLevelNumber = saveData.getInstance().getSelectMapID();

        int smallLevelCount = saveData.getInstance().getRoadMode().GetLength(1);

        // Maps Level-1 through Level-4 onto indexes 0 through 3; the reset means any other name
        // falls back to index 0.
        smallNumber = 0;

        if (_btn.name == "Level-1")
        {
            smallNumber = 0;
        }

        else if (_btn.name == "Level-2")
        {
            smallNumber = 1;
        }
        else if (_btn.name == "Level-3") {

            smallNumber = 2;
        
        }
        else if (_btn.name == "Level-4")
        {
            smallNumber = 3;
        }

        //根据选择的赛车 拿到对应的值
        int selectCarNumber = saveData.getInstance().getSelectCarID();

        // Copies the selected car into the applied car before the track data below is loaded.
        saveData.getInstance().setApplyCar(selectCarNumber);

        //用于播放小关卡的,选择第几跑道
        smallLevelNumber = saveData.getInstance().getRoadLevel()[bigLevelNumber - 1, smallNumber];

        // For example, map 2 with Level-3 reads getRoadLevel()[1, 2]. That value goes to the AI
        // car setting and to gameMode.readXml, and getRoadMode() at the same cell becomes
        // NGUI_DATA_BigMap.modeId.
        Debug.Log("smallLevelNumber---------->>>>" + smallLevelNumber);

        //把赛车值赋给ai
        saveData.getInstance().setAICarValue(smallLevelNumber);
        
        //播放小关卡里的第几跑道
        gameMode.getInstance().readXml(smallLevelNumber);

        //设置小关卡模式
        NGUI_DATA_BigMap.modeId = saveData.getInstance(). getRoadMode()[bigLevelNumber - 1, smallNumber];
    }

    private void SmallLevelHide()
    {
        // Only writes the button name to the log.
        Debug.Log("NGUI button name :" + _btn.name);
    }

    //点击返回事件
    private void BackToHall() {
        //点击map小圆点返回
        if (GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value)
        {
            // With the map tab on, the branches are tried in order: the sub-level panel at or
            // right of x = 0, then a fully scaled mission bar, then a fully scaled honor bar. Each
            // of these plays one tween and disables this button's tweens; only when none applies
            // are the tweens re-enabled and the map tab selected.
            Transform smalllevel = GameObject.Find("SmallLevel").transform;
            //播放大关卡移近动画，缩放背景和描述的动画
            if (smalllevel.localPosition.x >= 0)
            {
                smalllevel.GetComponent<TweenPosition>().ResetToBeginning();
                smalllevel.GetComponent<TweenPosition>().PlayForward();

                //使按钮失效
                for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0);i++ )
                {
                    _btn.GetComponents<UIPlayTween>()[i].enabled = false;
                }
            }
            //播放动画缩放小关卡背景至0 0 0

            else if (GameObject.Find("Sprite-WhiteBar").transform.localScale.x >= 1f)
            {
                Transform missionBar = GameObject.Find("Sprite-WhiteBar").transform;
                missionBar.GetComponent<TweenScale>().ResetToBeginning();
                missionBar.GetComponent<TweenScale>().PlayReverse();

                Transform missionInfo = GameObject.Find("MissionInfo").transform;
                missionInfo.GetComponent<TweenAlpha>().ResetToBeginning();
                missionInfo.GetComponent<TweenAlpha>().PlayReverse();

                // Indexes the second TweenPosition on SmallLevel, which is a different tween from
                // the one GetComponent returned in the first branch.
                smalllevel.GetComponents<TweenPosition>()[1].ResetToBeginning();
                smalllevel.GetComponents<TweenPosition>()[1].PlayForward();

                for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                {
                    _btn.GetComponents<UIPlayTween>()[i].enabled = false;
                }
            }
            else if (GameObject.Find("Sprite-WhiteBarForHonorMission").transform.localScale.x >= 1f)
            { 
                 Transform missionBar = GameObject.Find("Sprite-WhiteBarForHonorMission").transform;
                missionBar.GetComponent<TweenScale>().ResetToBeginning();
                missionBar.GetComponent<TweenScale>().PlayReverse();

                Transform missionInfo = GameObject.Find("HonorMisson").transform;
                // This alpha tween is reversed from its current state, without the
                // ResetToBeginning call used in the mission branch.
                missionInfo.GetComponent<TweenAlpha>().PlayReverse();

                for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                {
                    _btn.GetComponents<UIPlayTween>()[i].enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                {
                    _btn.GetComponents<UIPlayTween>()[i].enabled = true;
                }
                    GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value = true;
            }
        }
        //点击车厂小按钮返回
        else if (GameObject.Find("Toggle-Factory").GetComponent<UIToggle>().value)
        {
            // With the factory tab on, a conversion bar with positive y scale means the conversion
            // view is showing, so its label, sets, buttons and bar all tween back.
            if (GameObject.Find("Sprite-WhiteBarForConversion").transform.localScale.y > 0)
            {
                GameObject.Find("Label-TouchTheCar").transform.GetComponent<TweenAlpha>().ResetToBeginning();
                GameObject.Find("Label-TouchTheCar").transform.GetComponent<TweenAlpha>().PlayReverse();

                GameObject.Find("ConversionSet").GetComponent<TweenPosition>().PlayReverse();
                GameObject.Find("PropSet").GetComponent<TweenPosition>().PlayReverse();

                // Take In and BuyCar may be missing from the scene, hence the null checks.
                if (GameObject.Find("Button-Take In") != null)
                {
                    GameObject.Find("Button-Take In").GetComponent<TweenPosition>().PlayReverse();
                }

                if (GameObject.Find("Button-BuyCar") != null)
                {
                    GameObject.Find("Button-BuyCar").GetComponent<TweenPosition>().PlayReverse();
                    
                }

                GameObject.Find("Sprite-WhiteBarForConversion").GetComponent<TweenScale>().PlayReverse();

                for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                {
                    _btn.GetComponents<UIPlayTween>()[i].enabled = false;
                }

                // Restores both car arrow buttons to unit x and y scale.
                GameObject.Find("Button-LastCar").transform.localScale = new Vector3(1f, 1f, 0f);
                                GameObject.Find("Button-NextCar").transform.localScale = new Vector3(1f, 1f, 0f);

                
            }
            else
            {
                if (GameObject.Find("Button-Take In") != null)
                {
                    // A fully scaled Take In button leads to fading out the factory panel,
                    // selecting the map tab, fading the map panel in and replaying the white bar
                    // and toggle tweens.
                    if (GameObject.Find("Button-Take In").transform.localScale.x >= 1f)
                    {
                        Transform missionPanel = GameObject.Find("Panel-Factory").transform;
                        missionPanel.GetComponent<TweenAlpha>().ResetToBeginning();
                        missionPanel.GetComponent<TweenAlpha>().PlayReverse();

                        GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value = true;

                        Transform mapPanel = GameObject.Find("Panel-Map").transform;
                        mapPanel.GetComponent<TweenAlpha>().ResetToBeginning();
                        mapPanel.GetComponent<TweenAlpha>().PlayForward();

                        Transform whiteBar = GameObject.Find("Sprite-WhiteBar").transform;
                        whiteBar.GetComponent<TweenScale>().ResetToBeginning();
                        whiteBar.GetComponent<TweenScale>().PlayForward();


                        Transform toggle = GameObject.Find("Toggles").transform;

                        // Resets and plays every TweenPosition on Toggles, not just the first one.
                        for (int i = 0; i < toggle.GetComponents<TweenPosition>().GetLength(0); i++)
                        {
                            toggle.GetComponents<TweenPosition>()[i].ResetToBeginning();
                            toggle.GetComponents<TweenPosition>()[i].PlayForward();
                        }

                        for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                        {
                            _btn.GetComponents<UIPlayTween>()[i].enabled = false;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                        {
                            _btn.GetComponents<UIPlayTween>()[i].enabled = true;
                        }
                    GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value = true;
                    }
                }
                else
                {
                    for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
                    {
                        _btn.GetComponents<UIPlayTween>()[i].enabled = true;
                    }
                    GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value = true;
                }
            }

        }
        else
        {
            // When neither tab is on, this button's tweens are re-enabled and the map tab is
            // selected.
            for (int i = 0; i < _btn.GetComponents<UIPlayTween>().GetLength(0); i++)
            {
                _btn.GetComponents<UIPlayTween>()[i].enabled = true;
            }
            GameObject.Find("Toggle-Map").GetComponent<UIToggle>().value = true;
        }
    }

   

    //按钮变亮逻辑
    private void ButtonBright()
    {
        // The sprite name stays the same, so after the swap it is looked up in m_BrightAtlas.
        UISprite sprite = _btn.GetComponent<UISprite>();
        m_OriginalAtlas = sprite.atlas;
        sprite.atlas = m_BrightAtlas;
    }

    //恢复按钮拿到原始字符
    private void RcoverButton()
    {
    }
}
